/*
 * Describes one connection; IsConnectionValid is nullable, allowing a third, unset state.
 */
namespace Talnelia._360Sync.Platform {
    public interface IConnectionSettings {
        string ConnectionId { get; set; }
        bool? IsConnectionValid { get; set; }
        string DisplayName { get; set; }
    }
}

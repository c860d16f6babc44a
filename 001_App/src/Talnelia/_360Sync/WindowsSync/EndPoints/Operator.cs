/*
 * Three comparison operators, numbered implicitly so that Equals is 0.
 */
namespace Talnelia._360Sync.WindowsSync.EndPoints {
    public enum Operator {
        Equals,
        GreaterThan,
        LessThan,
    }
}

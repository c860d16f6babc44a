using Talnelia._360Sync.WindowsSync;

namespace Talnelia._360Sync.Integration
{
    /// <summary>
    /// The integration of the Integration.dll the start loads: File Sync itself.
    /// </summary>
    public class SyncIntegration : FileSync
    {
    }
}

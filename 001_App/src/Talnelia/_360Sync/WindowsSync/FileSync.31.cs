/*
 * Nests in FileSync an enum naming three issue sync actions: skip, create or update.
 */
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.Platform;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        public enum IssueSyncAction
        {
            Skip,
            Create,
            Update
        }
    }
}

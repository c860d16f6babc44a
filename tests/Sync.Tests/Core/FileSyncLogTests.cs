using Talnelia._360Sync.WindowsSync;
using Xunit;

namespace Sync.Tests.Core
{
    /// <summary>
    /// The run log a file sync writes under logs\&lt;config name&gt;, and the folder statuses it records.
    /// </summary>
    public class FileSyncLogTests
    {
        [Fact]
        public void ContractWithEveryFileUploadedSucceeds()
        {
            Assert.Equal(FileSyncFolderTerminalStatus.Success, new FileSync().DetermineContractStatus(new FileSync.ContractSyncCounts { Total = 3, Successful = 3 }));
        }
    }
}

using System;
using System.IO;
using Talnelia._360Sync.WindowsSync;
using WelvaVia.Logging;
using Xunit;

namespace Sync.Tests.Core
{
    /// <summary>
    /// The run log a file sync writes under logs\&lt;config name&gt;, and the folder statuses it records.
    /// </summary>
    public class FileSyncLogTests
    {
        [Fact]
        public void RunLogThatCannotBeWrittenLeavesTheRunGoing()
        {
            // A file stands where the run's log folder goes.
            string name = "job-" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory("logs");
            File.WriteAllText("logs\\" + name, "");

            using (var writer = new FileSyncLogWriter(name + ".json", false, false, new Logger()))
            using (writer.LogMapping("m1", "Folders"))
            {
            }
        }

        [Fact]
        public void ContractWithEveryFileUploadedSucceeds()
        {
            Assert.Equal(FileSyncFolderTerminalStatus.Success, new FileSync().DetermineContractStatus(new FileSync.ContractSyncCounts { Total = 3, Successful = 3 }));
        }
    }
}

using App;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
using WelvaVia.Logging;
using Xunit;

namespace Sync.Tests.Procore
{
    /// <summary>
    /// The RFI job's lookup of a folder for an RFI that needs no server.
    /// </summary>
    public class RfiTests
    {
        [Fact]
        public void ItemOutsideTheProjectIsADetachedFolderOfItsOwn()
        {
            var service = new RfiSyncService(null, Logger.INSTANCE, new ProcoreConfig { ProjectOrCompanyId = 9 });

            FolderItem item = service.GetOrCreateRfiItem(4, "RFI #4 Door hardware");

            Assert.Equal(4, item.id);
            Assert.Equal("RFI #4 Door hardware", item.name);
            // The path prefix is a hidden value and reads as empty.
            Assert.Equal("RFI #4 Door hardware", item.name_with_path);
            Assert.Empty(item.files);
            Assert.Empty(item.folders);
        }
    }
}

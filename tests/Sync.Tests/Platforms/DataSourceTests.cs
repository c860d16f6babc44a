using System.Collections.Generic;
using App;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.WindowsSync.DataSources;
using Xunit;

namespace Sync.Tests.Platforms
{
    public class DataSourceTests
    {
        [Fact]
        public void PackageWithoutABim360ConnectionHasNoMatch()
        {
            var settings = new ApplicationSettings { Bim360ConnectionSettings = [new Bim360ConnectionSettings { ConnectionId = "Site A", AccountIsOptional = true }] };
            DataSourceManager.LoadDataSourceNames(settings, new FeatureLockRegistry(), out List<string> names);

            Assert.True(DataSourceManager.HasMatchingConnection("Site A"));
            Assert.False(DataSourceManager.HasMatchingConnection("Site B"));
        }

        [Fact]
        public void ConnectionListsLeftOutOfTheSettingsCountAsEmpty()
        {
            var settings = new ApplicationSettings { ViewpointConnectionSettings = [new ViewpointConnectionSettings { ConnectionId = "Site A" }] };
            DataSourceManager.LoadDataSourceNames(settings, new FeatureLockRegistry(), out List<string> names);

            Assert.Equal(new[] { "Site A" }, names);
        }
    }
}

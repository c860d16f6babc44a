using System;
using App;
using Talnelia._360Sync.WindowsSync.EndPoints.TrimbleIntegration.Config;
using Xunit;

namespace Sync.Tests.Platforms
{
    public class TrimbleConfigTests
    {
        [Fact]
        public void LinkDataGivesServiceTypeAndAttachmentMerging()
        {
            var config = new TrimbleConfig("ServiceType~Documents|MergeAttachments~True|RfiFilterStatuses~Open, Closed", "p1", "f1", true);

            Assert.Equal(ServiceTypes.ServiceType.Documents, config.ServiceType);
            Assert.True(config.MergeAttachments);
            Assert.Equal("p1", config.ProjectId);
            Assert.Equal(30000000L, config.UnsupportedFileSize);
        }

        [Fact]
        public void EmptyPiecesAreSkippedAndMissingTypeMeansRfis()
        {
            var config = new TrimbleConfig("|MergeAttachments~false||", "p1", "f1", false);

            Assert.Equal(ServiceTypes.ServiceType.ProjectSightRFI, config.ServiceType);
            Assert.False(config.MergeAttachments);
        }

        [Fact]
        public void NoDataKeepsTheDefaultServiceType()
        {
            Assert.Equal(ServiceTypes.ServiceType.Documents, new TrimbleConfig(null, "p1", "f1", true).ServiceType);
        }

        [Fact]
        public void UnknownServiceTypeOrPairWithoutValueFails()
        {
            Assert.Throws<ArgumentException>(() => new TrimbleConfig("ServiceType~Drawings", "p1", "f1", true));
            Assert.Throws<IndexOutOfRangeException>(() => new TrimbleConfig("MergeAttachments", "p1", "f1", true));
        }

        [Fact]
        public void TokenWithoutALifetimeCountsAsExpired()
        {
            Assert.True(Newtonsoft.Json.JsonConvert.DeserializeObject<OAuthToken>("{\"access_token\":\"a\",\"token_type\":\"Bearer\"}").IsExpired());
        }

        [Fact]
        public void FileEntryOverTwoGigabytesKeepsItsSize()
        {
            Assert.Equal(3000000000L, Newtonsoft.Json.JsonConvert.DeserializeObject<FileItem3>("{\"id\":\"f1\",\"name\":\"site.ifc\",\"size\":3000000000}").Size);
        }
    }
}

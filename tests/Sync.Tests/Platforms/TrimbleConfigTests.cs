using System;
using App;
using Talnelia._360Sync.WindowsSync.EndPoints.TrimbleIntegration.Config;
using Xunit;

namespace Sync.Tests.Platforms
{
    public class TrimbleConfigTests
    {
        [Fact]
        public void SourceLinkReadsServiceTypeAndRfiFilters()
        {
            var config = new TrimbleConfig("ServiceType~ProjectSightRFI|MergeAttachments~True|RfiFilterStatuses~Open, Closed|RfiFilterResponsesOnly~TRUE|RfiFilterUpdatedAfter~2024-03-01", "p1", "f1", true);

            Assert.Equal(ServiceTypes.ServiceType.ProjectSightRFI, config.ServiceType);
            Assert.True(config.MergeAttachments);
            Assert.Equal(new[] { "Open", "Closed" }, config.RfiFilterStatuses);
            Assert.True(config.RfiFilterResponsesOnly);
            Assert.Equal(new DateTime(2024, 3, 1), config.RfiFilterUpdatedAfter);
            Assert.Equal(30000000L, config.UnsupportedFileSize);
        }

        [Fact]
        public void TargetLinkIgnoresRfiFiltersAndMissingTypeMeansRfis()
        {
            var config = new TrimbleConfig("|RfiFilterStatuses~Open||", "p1", "f1", false);

            Assert.Equal(ServiceTypes.ServiceType.ProjectSightRFI, config.ServiceType);
            Assert.Null(config.RfiFilterStatuses);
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
    }
}

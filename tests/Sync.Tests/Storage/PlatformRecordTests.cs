using System;
using App;
using Newtonsoft.Json;
using Xunit;

namespace Sync.Tests.Storage
{
    /// <summary>Mapping the storage platforms' replies into the program's records.</summary>
    public class PlatformRecordTests
    {
        [Fact]
        public void EgnyteFileEntry_ParsesLastModifiedOrGivesNull()
        {
            Assert.Equal(new DateTime(2024, 3, 1, 10, 0, 0), new FileEntry3 { LastModified = "2024-03-01 10:00:00" }.LastModifiedDate);
            Assert.Null(new FileEntry3 { LastModified = "yesterday" }.LastModifiedDate);
        }

        [Fact]
        public void BluebeamToken_ExpiresAfterItsLifetime()
        {
            Assert.False(new BluebeamConnection.TokenResponse { expires_in = 3600 }.IsExpired());
            Assert.True(new BluebeamConnection.TokenResponse { expires_in = 3600, created_at = DateTimeOffset.UtcNow.AddHours(-2).ToUnixTimeSeconds() }.IsExpired());
        }

        [Fact]
        public void ShareFileEntry_KindComesFromItsODataType()
        {
            Assert.Equal(ItemType.Folder, JsonConvert.DeserializeObject<FileEntry>("{\"odata.type\":\"ShareFile.Api.Models.Folder\",\"Id\":\"fo1\"}").GetItemType());
            Assert.Throws<NotSupportedException>(() => new FileEntry { OdataType = "ShareFile.Api.Models.Note" }.GetItemType());
        }
    }
}

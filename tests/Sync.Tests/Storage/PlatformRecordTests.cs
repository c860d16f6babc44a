using System;
using App;
using Xunit;

namespace Sync.Tests.Storage
{
    /// <summary>The storage platforms' replies mapped into the program's records, and their name rules.</summary>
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
            Assert.Equal(ItemType.Folder, new FileEntry { OdataType = "ShareFile.Api.Models.Folder" }.GetItemType());
            Assert.Throws<NotSupportedException>(() => new FileEntry { OdataType = "ShareFile.Api.Models.Note" }.GetItemType());
        }

        [Fact]
        public void AzureBlobConnector_ReplacesInvalidCharactersInNamesOnlyWhenSet()
        {
            var connector = new AzureBlobConnector();
            Assert.Equal("a#b", connector.EncodeName("a#b"));

            connector.CharsToReplace = new[] { '#' };
            Assert.Equal("a_b", connector.EncodeName("a#b"));
        }

        [Fact]
        public void AzureBlobDataSource_WithoutCredentialsGivesTheFallbackConnection()
        {
            var source = new AzureBlobDataSource(new Talnelia._360Sync.Platform.CloudStorageConnectionSettings());
            Assert.Same(ConnectionHolder.Connection, source.InitializeIntegrationConnection());
        }
    }
}

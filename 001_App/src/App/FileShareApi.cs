/*
 * Data classes for JSON returned by the ShareFile API, filled by Newtonsoft.Json. SyncResponse
 * holds token and endpoint values. DownloadBase carries the OData metadata and type fields and
 * turns the type string into an ItemType. ItemBase adds a Url to those fields.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Net.Http;
using System.Windows;
using Newtonsoft.Json;
using Talnelia.Citrix.Sharefile.Dto.BaseClass;
using FileInfo = Talnelia.Citrix.Sharefile.Dto.BaseClass.FileInfo;
using System.Security.Policy;

namespace App
{
    internal sealed class SyncResponse
    {
        /// <summary>
        /// Each property below wraps one of these private fields, so the deserializer fills them
        /// through the public setters.
        /// </summary>
        private string accessToken;
        private string refreshToken;
        private string tokenType;
        private string appcp;
        private string apicp;
        private string subdomain;
        private int expiresIn;

        public string AccessToken { get => accessToken; set => accessToken = value; }
        public string RefreshToken { get => refreshToken; set => refreshToken = value; }
        public string TokenType { get => tokenType; set => tokenType = value; }
        public string AppEndpoint { get => appcp; set => appcp = value; }
        public string Apicp { get => apicp; set => apicp = value; }
        public string Subdomain { get => subdomain; set => subdomain = value; }
        public int ExpiresIn { get => expiresIn; set => expiresIn = value; }
    }

    /// <summary>
    /// Inherits the OData fields, so a single deserialized item exposes both its Url and its
    /// ItemType.
    /// </summary>
    class ItemBase : DownloadBase
    {
        private string url;

        public string Url { get => url; set => url = value; }
    }
    class DownloadBase
    {
        /// <summary>
        /// The dotted JSON names cannot be C# identifiers, so JsonProperty binds them explicitly.
        /// </summary>
        [JsonProperty("odata.metadata")]
        public string OdataMetadata { get; set; }
        [JsonProperty("odata.type")]
        public string OdataType { get; set; }
        /// <summary>
        /// Matching is exact and case-sensitive, so only these three full type names are
        /// recognized.
        /// </summary>
        internal ItemType GetItemType()
        {
            switch (OdataType)
            {
                case "ShareFile.Api.Models.Folder":
                    return ItemType.Folder;
                case "ShareFile.Api.Models.File":
                    return ItemType.File;
                case "ShareFile.Api.Models.Symlink":
                    return ItemType.Symlink;
            }
            // Any other value, including null when the JSON lacks odata.type, throws
            // NotSupportedException, so callers must expect it for unknown item kinds.
            throw new NotSupportedException("Type " + OdataType + " is not implemented");
        }
    }
}

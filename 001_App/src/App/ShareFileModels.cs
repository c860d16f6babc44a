using System;
using Newtonsoft.Json;

namespace App
{
    /// <summary>Kind of a file-sharing item, from its odata.type.</summary>
    internal enum ItemType
    {
        Folder,
        File,
        Symlink
    }

    /// <summary>
    /// An item (folder) of the file-sharing service: its id, name and parent. Status is 0 for an
    /// item the service returned as asked.
    /// </summary>
    internal class FileItem : ItemBase
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public FolderReference Parent { get; set; }
        public FolderAccessInfo Info { get; set; }
        public int StatusCode { get; set; }

        /// <summary>The folder an item is in.</summary>
        internal sealed class FolderReference
        {
            public string Id { get; set; }
        }
    }

    /// <summary>What the signed-in user may do in a folder.</summary>
    internal sealed class FolderAccessInfo
    {
        public bool CanAddFolder { get; set; }
    }

    /// <summary>
    /// OAuth token of the file-sharing service; the account's API host is subdomain + apicp.
    /// It counts as expired from its creation plus its lifetime.
    /// </summary>
    internal sealed class AccessToken
    {
        [JsonProperty("access_token")]
        public string Token { get; set; }
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
        [JsonProperty("apicp")]
        public string ApiEndpoint { get; set; }
        [JsonProperty("subdomain")]
        public string Subdomain { get; set; }
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
        [JsonProperty("created_at")]
        public DateTime CreatedAt { get; set; } = DateTime.UtcNow;

        /// <summary>The account's API host, e.g. "acme.sf-api.com".</summary>
        [JsonIgnore]
        public string ApiHost => Subdomain + "." + ApiEndpoint;

        public bool IsExpired() => CreatedAt.AddSeconds(ExpiresIn) <= DateTime.UtcNow;
    }

    /// <summary>Success flag and the one item of a bridge call.</summary>
    internal sealed class ItemResult<T1, T2>
    {
        public ItemResult(T1 success, T2 data) { this.success = success; this.data = data; }
        public T1 success { get; }
        public T2 data { get; }
    }

}

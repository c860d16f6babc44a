using Newtonsoft.Json;

namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// Fields every connection of the settings file carries. PackageName is the name the data
    /// source lists filter by: the connection's id.
    /// </summary>
    public abstract class PlatformConnectionSettings : IConnectionSettings
    {
        #region Fields and Properties

        public string ConnectionId { get; set; } = "";

        public string DisplayName { get; set; } = "";

        public string UserName { get; set; }

        public System.Nullable<bool> IsConnectionValid { get; set; }

        [JsonIgnore]
        public string PackageName => ConnectionId;

        #endregion

        public string GetConnectionId() => ConnectionId;
    }

    public class SeldedexConnectionSettings : PlatformConnectionSettings
    {
        /// <summary>Stored encoded; decoded with Program.BuildConnectionUrl before use.</summary>
        public string Password { get; set; }
    }

    public class BluebeamConnectionSettings : PlatformConnectionSettings
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string CallbackUrl { get; set; }
        public string RefreshToken { get; set; }
        public bool UseCustomApplication { get; set; }
        [JsonIgnore]
        public string Username => UserName;
    }

    public class CitrixSharefileConnectionSettings : PlatformConnectionSettings
    {
        /// <summary>The account: its subdomain, or the full URL of the service.</summary>
        public string Subdomain { get; set; }
    }

    public class NewFormaConnectionSettings : PlatformConnectionSettings
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string Workspace { get; set; }
        public int ServerType { get; set; }
        [JsonIgnore]
        public string Username => UserName;

        public string GetConnectionKey() => ConnectionId;
    }

    public class PlangridConnectionSettings : PlatformConnectionSettings
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string CallbackUrl { get; set; }
        public bool HasBuiltInCredentials { get; set; }
        public bool DontReset { get; set; }
        [JsonIgnore]
        public string ConnectionName => DisplayName;

        public string ConnectionKey() => ConnectionId;
    }

    public class EgnyteConnectionSettings : PlatformConnectionSettings
    {
        public string Subdomain { get; set; }
        [JsonIgnore]
        public string ConnectionName => DisplayName;
    }

    public class TrimbleConnectionSettings : PlatformConnectionSettings
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string CallbackUrl { get; set; }
        public string ApplicationName { get; set; }
        public string RedirectUri { get; set; }
        public string ServerUrl { get; set; }
        public string SignedInUserId { get; set; }
    }
}

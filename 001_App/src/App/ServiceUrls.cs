/*
 * Holds fixed base addresses for the production and staging identity endpoints and the connect
 * API.
 */
namespace App
{
    internal static class ServiceUrls
    {
        public const string IdentityUrl = "https://id.trimble.com";
        public const string StageIdentityUrl = "https://stage.id.trimblecloud.com/";
        public const string ConnectApiUrl = "https://app.connect.trimble.com/tc/api/2.0";
    }
}

using System.Configuration;

namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// Address of the cloud syncer's integration API, from the app setting CLOUD_SYNCER_HOST.
    /// </summary>
    internal static class Cloud
    {
        internal static string CloudSyncerHost => ConfigurationManager.AppSettings["CLOUD_SYNCER_HOST"];
    }
}

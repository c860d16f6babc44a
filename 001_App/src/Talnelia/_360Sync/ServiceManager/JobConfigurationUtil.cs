using System.Collections.Specialized;
using System.Configuration;

namespace Talnelia._360Sync.ServiceManager
{
    /// <summary>
    /// The job's settings: the application settings of Sync.exe.config.
    /// </summary>
    internal static class JobConfigurationUtil
    {
        internal static NameValueCollection GetJobConfiguration()
        {
            return ConfigurationManager.AppSettings;
        }
    }
}

/*
 * Holds three settable strings for an integration (a file path, a plugin file and a plugin class)
 * behind IIntegrationConfig, with no checks or defaults.
 */
namespace Talnelia._360Sync.Platform.Extension
{
    public class IntegrationConfigBase : IIntegrationConfig
    {
        #region "Settings"
        private string m_filePath;
        private string m_pluginFile;
        private string m_pluginClass;
        public string FilePath { get => m_filePath; set => m_filePath = value; }
        public string PluginFile { get => m_pluginFile; set => m_pluginFile = value; }
        public string PluginClass { get => m_pluginClass; set => m_pluginClass = value; }
        #endregion
    }
}

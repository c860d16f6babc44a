namespace Talnelia._360Sync.Platform.Extension {
    //the object that is returned by the integration when it parses the config file
    public interface IIntegrationConfig {
        /// <summary>
        /// PluginFile and PluginClass identify which plug-in handles this configuration.
        /// </summary>
        string FilePath { get; set; }
        string PluginFile { get; set; }
        string PluginClass { get; set; }
    }
}

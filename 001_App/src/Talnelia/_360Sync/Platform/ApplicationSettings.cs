using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// The program's settings: Settings.ini (JSON) in the application folder, read at start and
    /// written back when a run stores its state.
    /// </summary>
    public class ApplicationSettings
    {
        internal const string SettingsFileName = "Settings.ini";

        internal static string SettingsFilePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SettingsFileName);

        public DeploymentSettings Deployment { get; set; } = new DeploymentSettings();
        public ConfigCleanupSettings ConfigCleanup { get; set; } = new ConfigCleanupSettings();
        public JobNotificationSettings JobNotifications { get; set; } = new JobNotificationSettings();
        public EmailOptionSettings EmailOptions { get; set; } = new EmailOptionSettings();
        public MailSettings Mail { get; set; } = new MailSettings();
        public UserDetails UserDetails { get; set; } = new UserDetails();
        public string VaultName { get; set; }
        /// <summary>
        /// Whether a BIM 360 browser (three-legged) connection is attempted next to an existing one.
        /// </summary>
        public bool AttemptThreeLeggedConnection { get; set; } = true;
        public List<string> SharePointRestIntegrations { get; set; } = new List<string>();
        public List<List<ConnectorSettings>> Connectors { get; set; } = new List<List<ConnectorSettings>>();

        /// <summary>
        /// Sign-in kinds (web UIs) the mappings' connections need.
        /// </summary>
        public List<IntegrationExtensions.Requirements> Requirements { get; set; } = new List<IntegrationExtensions.Requirements>();

        #region Single connections (settings without connection lists)
        public SeldedexConnectionSettings SeldedexSettings { get; set; }
        public Bim360ConnectionSettings Bim360Settings { get; set; }
        public BluebeamConnectionSettings BluebeamSettings { get; set; }
        public ProcoreConnectionSettings ProcoreSettings { get; set; }
        public SharePointConnectionSettings SharePointSettings { get; set; }
        public VaultConnectionSettings VaultSettings { get; set; }
        public ViewpointConnectionSettings ViewpointSettings { get; set; }
        public CitrixSharefileConnectionSettings CitrixSharefileSettings { get; set; }
        public PlangridConnectionSettings PlangridSettings { get; set; }
        public NewFormaConnectionSettings NewFormaSettings { get; set; }
        public EgnyteConnectionSettings EgnyteSettings { get; set; }
        public CloudStorageConnectionSettings CloudStorageSettings { get; set; }
        #endregion

        #region Connection lists
        public List<SeldedexConnectionSettings> SeldedexConnectionSettings { get; set; }
        public List<Bim360ConnectionSettings> Bim360ConnectionSettings { get; set; }
        public List<BluebeamConnectionSettings> BluebeamConnectionSettings { get; set; }
        public List<ProcoreConnectionSettings> ProcoreConnectionSettings { get; set; }
        public List<SharePointConnectionSettings> SharePointConnectionSettings { get; set; }
        public List<VaultConnectionSettings> VaultConnectionSettings { get; set; }
        public List<ViewpointConnectionSettings> ViewpointConnectionSettings { get; set; }
        public List<CitrixSharefileConnectionSettings> CitrixSharefileConnectionSettings { get; set; }
        public List<NewFormaConnectionSettings> NewFormaConnectionSettings { get; set; }
        public List<PlangridConnectionSettings> PlangridConnectionSettings { get; set; }
        public List<EgnyteConnectionSettings> EgnyteConnectionSettings { get; set; }
        public List<TrimbleConnectionSettings> TrimbleConnectionSettings { get; set; }
        public List<CloudStorageConnectionSettings> CloudStorageConnectionSettings { get; set; }
        /// <summary>
        /// The BimViewer connection group, searched by id after the BIM 360 list when projects are created.
        /// </summary>
        public List<Bim360ConnectionSettings> BimViewer { get; set; }
        #endregion

        /// <summary>
        /// True when the file holds connection lists; otherwise the single connections are used.
        /// </summary>
        [JsonIgnore]
        public bool HasConnectionSettings => AllConnectionLists().Any(list => list != null);

        private IEnumerable<IEnumerable<IConnectionSettings>> AllConnectionLists()
        {
            return new IEnumerable<IConnectionSettings>[]
            {
                SeldedexConnectionSettings, Bim360ConnectionSettings, BluebeamConnectionSettings, ProcoreConnectionSettings,
                SharePointConnectionSettings, VaultConnectionSettings, ViewpointConnectionSettings, CitrixSharefileConnectionSettings,
                NewFormaConnectionSettings, PlangridConnectionSettings, EgnyteConnectionSettings, TrimbleConnectionSettings,
                CloudStorageConnectionSettings
            };
        }

        /// <summary>
        /// Without connection lists every connection, whatever its name, is configured by the
        /// basic (single) settings.
        /// </summary>
        public bool HasBasicSettings(string connectionName)
        {
            return !HasConnectionSettings;
        }

        /// <summary>
        /// The settings' connections of one kind, from every list.
        /// </summary>
        public IEnumerable<T> GetConnection<T>() where T : IConnectionSettings
        {
            return AllConnectionLists().Where(list => list != null).SelectMany(list => list).OfType<T>();
        }

        public bool IsSharePointRestIntegration(object dataSourceType)
        {
            return SharePointRestIntegrations.Contains(Convert.ToString(dataSourceType));
        }

        public List<IntegrationExtensions.Requirements> GetRequirements()
        {
            return Requirements;
        }

        public string GetOrganization()
        {
            return EmailOptions.DefaultEmailTo;
        }

        public static ApplicationSettings Load()
        {
            if (!File.Exists(SettingsFilePath))
            {
                throw new FileNotFoundException("Settings file not found: " + SettingsFilePath, SettingsFilePath);
            }
            return JsonConvert.DeserializeObject<ApplicationSettings>(File.ReadAllText(SettingsFilePath)) ?? new ApplicationSettings();
        }

        public static ApplicationSettings ReadSettingsFile() => Load();
        public static ApplicationSettings Deserialize() => Load();
        public static ApplicationSettings Instance() => Load();

        public static void WriteAppSettings(ApplicationSettings settings)
        {
            File.WriteAllText(SettingsFilePath, JsonConvert.SerializeObject(settings, Formatting.Indented));
        }

        public static void saveSettings(ApplicationSettings settings) => WriteAppSettings(settings);
        public static void PopulateWorkerConfigurations(ApplicationSettings settings) => WriteAppSettings(settings);

        /// <summary>
        /// The first IPv4 address of this machine that is not a loopback address, or null.
        /// </summary>
        public static string GetExternalIPAddress()
        {
            return Dns.GetHostAddresses(Dns.GetHostName())
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a))?.ToString();
        }
    }

    public class DeploymentSettings
    {
        public string DataRoot { get; set; }
        public string ClientIdentifier { get; set; }

        /// <summary>
        /// Base address of the licence server the licence check asks.
        /// </summary>
        public string LicenseServer { get; set; }
    }

    public class ConfigCleanupSettings
    {
        public bool Enabled { get; set; }
        public int DaysToKeep { get; set; }
    }

    public class JobNotificationSettings
    {
        public bool NotifyOnError { get; set; }
        public bool NotifyOnWarning { get; set; }
    }

    public class EmailOptionSettings
    {
        public string DefaultEmailTo { get; set; }
    }

    public class MailSettings
    {
        public string TemplatesPath { get; set; }
    }

    public class ConnectorSettings
    {
        public string ConnectorName { get; set; }
        public bool IsUrlCorrect { get; set; }
    }
}

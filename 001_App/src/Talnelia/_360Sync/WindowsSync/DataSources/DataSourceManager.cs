using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using App;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.DataSources;
using WelvaVia.Logging;

namespace Talnelia._360Sync.WindowsSync.DataSources
{
    /// <summary>
    /// Provides a single centralized source for tracking data sources (as in connection settings) for 360 Sync.
    /// </summary>
    public static class DataSourceManager
    {

        private static bool _initialized;
        private static readonly object _initLock = new object();

        /// <summary>
        /// Logger instance for this class.
        /// </summary>
        private static readonly Logger _log = new Logger(typeof(DataSourceManager));
        
        /// <summary>
        /// Container for application settings
        /// </summary>
        private static ApplicationSettings ApplicationSettings { get; set; }
        
        /// <summary>
        /// List of data sources to use
        /// </summary>
        internal static IList<IIntegrationProvider> DataSources { get; private set; } = [];

        /// <summary>
        /// Id of the job run the data sources were loaded for.
        /// </summary>
        internal static string LatestJobRunId => Program.ExecutionId;

        /// <summary>
        /// Namespace that holds the program's connector (endpoint) classes.
        /// </summary>
        internal static string Instance(FeatureLockRegistry featureLocks) => typeof(IIntegrationSource).Namespace;

        /// <summary>
        /// Will find and return the data source that matches the given source, or null if it cannot be found
        /// </summary>
        /// <returns></returns>
        internal static IIntegrationProvider FindDataSource(IIntegrationSource integrationSource)
        {
            return DataSources.FirstOrDefault(dataSource => dataSource.DataSource.Equals(integrationSource.Requirements));
        }

        /// <summary>
        /// Determines whether the BIM 360 connection for the given package treats the account as optional;
        /// false when the settings hold no BIM 360 connection for the package.
        /// </summary>
        /// <param name="packageName"></param>
        /// <returns></returns>
        internal static bool HasMatchingConnection(string packageName)
        {
            if(ApplicationSettings.HasConnectionSettings)
            {
                return ApplicationSettings.Bim360ConnectionSettings?.FirstOrDefault(b => string.Equals(b.PackageName, packageName))?.AccountIsOptional ?? false;
            }

            return ApplicationSettings.Bim360Settings.AccountIsOptional;
        }

        /// <summary>
        /// Initializes the list of data sources based on the available connection settings, filtered by package name and the enabled source types.
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="packageNames"></param>
        /// <param name="featureLocks"></param>
        internal static void LoadFilteredDataSources(ApplicationSettings applicationSettings, List<string> packageNames, FeatureLockRegistry featureLocks)
        {
            if(_initialized)
                return;

            lock(_initLock)
            {
                ApplicationSettings = applicationSettings;
                try
                {
                    IEnumerable<IIntegrationProvider> dataSources;
                    if(applicationSettings.HasConnectionSettings)
                    {
                        dataSources = [
                            ..from connectionSettings in applicationSettings.SeldedexConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            select new SeldedexDataSource(connectionSettings),
                            ..from connectionSettings in applicationSettings.Bim360ConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            from dataSource in new List<IIntegrationProvider>
                            {
                                new BimDataSource(connectionSettings),
                                new Bim360LoginSource(connectionSettings),
                                new Bim360ForgeSource(connectionSettings),
                                new Bim360UserSource(connectionSettings)
                            }
                            select dataSource,
                            ..from connectionSettings in applicationSettings.BluebeamConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            select new BluebeamDataSource(connectionSettings),
                            ..from connectionSettings in applicationSettings.ProcoreConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            select new ProcoreIntegration2(connectionSettings),
                            ..from connectionSettings in applicationSettings.SharePointConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            select new SharePointIntegration(connectionSettings),
                            ..from connectionSettings in applicationSettings.VaultConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            select new VaultDataSource(connectionSettings),
                            ..from connectionSettings in applicationSettings.ViewpointConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            select new ViewpointDataSource(connectionSettings),
                            ..from connectionSettings in applicationSettings.CitrixSharefileConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            select new CitrixSharefileDataSource(connectionSettings),
                            ..from connectionSettings in applicationSettings.NewFormaConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            select new NewFormaDataSource(connectionSettings),
                            ..from connectionSettings in applicationSettings.PlangridConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            select new PlangridIntegration(connectionSettings),
                            ..from connectionSettings in applicationSettings.EgnyteConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            select new EgnyteIntegration(connectionSettings),
                            ..from connectionSettings in applicationSettings.TrimbleConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            select new TrimbleDataSource(connectionSettings),
                            ..from connectionSettings in applicationSettings.CloudStorageConnectionSettings ?? []
                            where packageNames.Contains(connectionSettings.PackageName)
                            select CreateCloudStorageDataSource(connectionSettings)
                        ];
                    }
                    else
                    {
                        List<IIntegrationProvider> dss = [];
                        dss.Add(new SeldedexDataSource(applicationSettings.SeldedexSettings));
                        dss.Add(new BimDataSource(applicationSettings.Bim360Settings));
                        dss.Add(new Bim360LoginSource(applicationSettings.Bim360Settings));
                        dss.Add(new Bim360ForgeSource(applicationSettings.Bim360Settings));
                        dss.Add(new Bim360UserSource(applicationSettings.Bim360Settings));
                        dss.Add(new BluebeamDataSource(applicationSettings.BluebeamSettings));
                        dss.Add(new ProcoreIntegration2(applicationSettings.ProcoreSettings));
                        dss.Add(new SharePointIntegration(applicationSettings.SharePointSettings));
                        dss.Add(new VaultDataSource(applicationSettings.VaultSettings));
                        dss.Add(new ViewpointDataSource(applicationSettings.ViewpointSettings));
                        dss.Add(new CitrixSharefileDataSource(applicationSettings.CitrixSharefileSettings));
                        dss.Add(new PlangridIntegration(applicationSettings.PlangridSettings));
                        dss.Add(new NewFormaDataSource(applicationSettings.NewFormaSettings));
                        dss.Add(new EgnyteIntegration(applicationSettings.EgnyteSettings));
                        dss.Add(new AwsS3DataSource(applicationSettings.CloudStorageSettings));
                        dss.Add(new AzureBlobDataSource(applicationSettings.CloudStorageSettings));

                        dataSources = dss;
                    }

                    DataSources = dataSources.Where(ds => !featureLocks.LockedRequirements.Contains(ds.DataSource)).OrderBy(ds => ds.Priority).ToList();
                    _initialized = true;
                }
                catch (Exception ex)
                {
                    #if DEBUG
                    Trace.WriteLine(ex.ToString());
                    #endif
                }
            }
        }
        /// <summary>
        /// Helper method to determine the correct type of data source to use based on the configuration settings (path configuration value).
        /// </summary>
        /// <param name="connectionSettings"></param>
        /// <returns></returns>
        private static IIntegrationProvider CreateCloudStorageDataSource(CloudStorageConnectionSettings connectionSettings)
        {
            if (string.Equals(connectionSettings.PathConfiguration, "azure", StringComparison.InvariantCultureIgnoreCase))
            {
                return new AzureBlobDataSource(connectionSettings);
            }

            return new AwsS3DataSource(connectionSettings);
        }

        /// <summary>
        /// Loads the list of data sources from all available connection settings and returns the package names of those settings.
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="featureLocks"></param>
        /// <param name="packageNames"></param>
        internal static void LoadDataSourceNames(ApplicationSettings applicationSettings, FeatureLockRegistry featureLocks, out List<string> packageNames)
        {
            List<string> names = [];
            lock(_initLock)
            {
                ApplicationSettings = applicationSettings;
                try
                {
                    IEnumerable<IIntegrationProvider> dataSources;
                    if(applicationSettings.HasConnectionSettings)
                    {
                        dataSources = [
                            ..(applicationSettings.SeldedexConnectionSettings ?? []).Select(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                return new SeldedexDataSource(connectionSettings);
                            }),
                            ..(applicationSettings.Bim360ConnectionSettings ?? []).SelectMany(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                List<IIntegrationProvider> bim360DataSources = [];
                                bim360DataSources.Add(new BimDataSource(connectionSettings));
                                bim360DataSources.Add(new Bim360LoginSource(connectionSettings));
                                bim360DataSources.Add(new Bim360ForgeSource(connectionSettings));
                                bim360DataSources.Add(new Bim360UserSource(connectionSettings));
                                return bim360DataSources;
                            }),
                            ..(applicationSettings.BluebeamConnectionSettings ?? []).Select(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                return new BluebeamDataSource(connectionSettings);
                            }),
                            ..(applicationSettings.ProcoreConnectionSettings ?? []).Select(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                return new ProcoreIntegration2(connectionSettings);
                            }),
                            ..(applicationSettings.SharePointConnectionSettings ?? []).Select(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                return new SharePointIntegration(connectionSettings);
                            }),
                            ..(applicationSettings.VaultConnectionSettings ?? []).Select(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                return new VaultDataSource(connectionSettings);
                            }),
                            ..(applicationSettings.ViewpointConnectionSettings ?? []).Select(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                return new ViewpointDataSource(connectionSettings);
                            }),
                            ..(applicationSettings.CitrixSharefileConnectionSettings ?? []).Select(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                return new CitrixSharefileDataSource(connectionSettings);
                            }),
                            ..(applicationSettings.NewFormaConnectionSettings ?? []).Select(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                return new NewFormaDataSource(connectionSettings);
                            }),
                            ..(applicationSettings.EgnyteConnectionSettings ?? []).Select(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                return new EgnyteIntegration(connectionSettings);
                            }),
                            ..(applicationSettings.TrimbleConnectionSettings ?? []).Select(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                return new TrimbleDataSource(connectionSettings);
                            }),
                            ..(applicationSettings.PlangridConnectionSettings ?? []).Select(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                return new PlangridIntegration(connectionSettings);
                            }),
                            ..(applicationSettings.CloudStorageConnectionSettings ?? []).Select(connectionSettings =>
                            {
                                names.Add(connectionSettings.PackageName);
                                return CreateCloudStorageDataSource(connectionSettings);
                            })
                        ];
                    }
                    else
                    {
                        List<IIntegrationProvider> dss = [];
                        dss.Add(new SeldedexDataSource(applicationSettings.SeldedexSettings));
                        dss.Add(new BimDataSource(applicationSettings.Bim360Settings));
                        dss.Add(new Bim360LoginSource(applicationSettings.Bim360Settings));
                        dss.Add(new Bim360ForgeSource(applicationSettings.Bim360Settings));
                        dss.Add(new Bim360UserSource(applicationSettings.Bim360Settings));
                        dss.Add(new BluebeamDataSource(applicationSettings.BluebeamSettings));
                        dss.Add(new ProcoreIntegration2(applicationSettings.ProcoreSettings));
                        dss.Add(new SharePointIntegration(applicationSettings.SharePointSettings));
                        dss.Add(new VaultDataSource(applicationSettings.VaultSettings));
                        dss.Add(new ViewpointDataSource(applicationSettings.ViewpointSettings));
                        dss.Add(new CitrixSharefileDataSource(applicationSettings.CitrixSharefileSettings));
                        dss.Add(new PlangridIntegration(applicationSettings.PlangridSettings));
                        dss.Add(new EgnyteIntegration(applicationSettings.EgnyteSettings));
                        dss.Add(new NewFormaDataSource(applicationSettings.NewFormaSettings));
                        dss.Add(new AzureBlobDataSource(applicationSettings.CloudStorageSettings));
                        dss.Add(new AwsS3DataSource(applicationSettings.CloudStorageSettings));
                        dataSources = dss;
                    }

                    DataSources = dataSources.Where(ds => !featureLocks.LockedRequirements.Contains(ds.DataSource)).OrderBy(ds => ds.Priority).ToList();
                }
                catch(Exception ex)
                {
                    #if DEBUG
                    Trace.WriteLine(ex.ToString());
                    #endif
                }
            }

            packageNames = names;
        }
    }
}

/*
 * Opens vault connections through isolated application domains, one per key derived from an
 * integration name. Two static caches map that key to its created AppDomain and to a runner object
 * unwrapped from it. GetDomainRunner creates both on first use, ReleaseDomainRunner drops the
 * runner and unloads its domain, and SendToRunner forwards a connection removal to an existing
 * runner. InitializeIntegrationConnection uses the configured version as the name, tests the
 * connection through that runner and wraps the result, throwing when the test fails.
 */
using Talnelia._360Sync.Platform.Extension;
using System;
using System.IO;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.DataSources;
using System.Collections.Generic;
using Talnelia._360Sync.WindowsSync.DataSources;

namespace App
{
    internal sealed class VaultDataSource : DataSourceBase, IIntegrationProvider
    {
        VaultConnectionSettings connectionSettings;

        public VaultDataSource(VaultConnectionSettings connectionSettings)
        {
            this.connectionSettings = connectionSettings;
        }

        /// <summary>
        /// Shared by every instance and keyed by the value from smallKeyToSearch; GetDomainRunner
        /// fills both dictionaries together.
        /// </summary>
        static readonly Dictionary<string, AppDomain> appDomains = new Dictionary<string, AppDomain>();
        static readonly Dictionary<string, VaultDomainRunner> domainRunners = new Dictionary<string, VaultDomainRunner>();
        /// <summary>
        /// Removes every occurrence of a fixed table string, so names differing only by that
        /// substring map to the same runner and domain.
        /// </summary>
        static string smallKeyToSearch(string integrationName)
        {
            return integrationName.Replace(StringTable2.Get(120761), "");
        }

        public static VaultDomainRunner GetDomainRunner(string integrationName)
        {
            var runnerKey = smallKeyToSearch(integrationName);
            VaultDomainRunner vaultDomainRunner;
            if (!domainRunners.TryGetValue(runnerKey, out vaultDomainRunner))
            {
                var setup = new AppDomainSetup();
                setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
                // Each domain probes a private subdirectory built from the key, so assemblies for
                // different keys load separately.
                setup.PrivateBinPath = Path.Combine(StringTable2.Get(120772), StringTable2.Get(120761) + runnerKey);

                var domain = AppDomain.CreateDomain(StringTable2.Get(120799) + runnerKey, null, setup);
                // The returned object is a proxy; its methods run inside the new domain.
                vaultDomainRunner = (VaultDomainRunner)domain.CreateInstanceFromAndUnwrap(typeof(VaultDomainRunner).Assembly.Location, typeof(VaultDomainRunner).FullName);

                // Entries are added only after creation succeeds, so a failed creation leaves
                // nothing cached.
                appDomains.Add(runnerKey, domain);
                domainRunners.Add(runnerKey, vaultDomainRunner);
            }

            return vaultDomainRunner;
        }

        public static void ReleaseDomainRunner(string integrationName)
        {
            integrationName = smallKeyToSearch(integrationName);
            // An unknown key does nothing; the domain is unloaded only when a runner entry
            // existed.
            if (domainRunners.ContainsKey(integrationName))
            {
                domainRunners.Remove(integrationName);
                if (appDomains.ContainsKey(integrationName))
                {
                    // Runners already handed out for this key lose their domain, and later calls
                    // through them fail.
                    AppDomain.Unload(appDomains[integrationName]);
                    appDomains.Remove(integrationName);
                }
            }
        }

        public static void SendToRunner(string integrationName, string connectionId)
        {
            var runnerKey = smallKeyToSearch(integrationName);
            VaultDomainRunner vaultDomainRunner;

            // If no runner exists for the key, the connection id is ignored without an error.
            if (domainRunners.TryGetValue(runnerKey, out vaultDomainRunner))
            {
                vaultDomainRunner.RemoveConnection(connectionId);
            }
        }

        public Type EndPointType => Type.GetTypeFromHandle(ProviderTypeHandle2.GetTypeHandle());

        public IntegrationExtensions.Requirements DataSource { get { return (IntegrationExtensions.Requirements)FeatureFlags.Get(22872); } }

        public int Priority { get { return FeatureFlags.Get(22876); } }

        public string UserName { get { return connectionSettings.UserName; } }
        

        public bool ShouldAttemptConnection(IIntegration integration, IEnumerable<IIntegrationConnection> integrationConnections, out string doNotAttemptReason)
        {
            doNotAttemptReason = null;

            // A nonzero flag allows the attempt; the reason is always null.
            return FeatureFlags.Get(22880) != 0;

        }

        public IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
        {
            IIntegrationConnection integrationConnection = null;

            // The built URL goes only to the connection wrapper, while the runner receives the raw
            // settings.
            var server = Program.BuildConnectionUrl(connectionSettings.Server, FeatureFlags.Get(22884) != 0, FeatureFlags.Get(22888) != 0);

            var vaultVersion = connectionSettings.Version;
        
            // The version string serves as the integration name, so each distinct version gets one
            // domain that is reused across calls.
            var vaultDomainRunner = GetDomainRunner(vaultVersion.ToString());
            if (vaultDomainRunner.TestVaultConnection(connectionSettings))
            {
                var connectionWithSync = vaultDomainRunner.GetVaultConnection(connectionSettings);
                integrationConnection = new IntegrationConnection(connectionWithSync, server, connectionSettings.VaultName, connectionSettings.Version.ToString());
               
            }
            else
            {
                // A failed test throws, so a successful call never returns null.
                throw new Exception(StringTable2.Get(120824));
            }

            return integrationConnection;
        }
    }
}

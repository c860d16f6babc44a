using System;
using System.IO;
using Talnelia._360Sync.Platform;
using Xunit;

namespace Sync.Tests.Core
{
    public class BridgeListenerTests
    {
        /// <summary>
        /// The listener loads the settings, creates every platform's bridge and builds its route
        /// table. Most route names are hidden texts (empty), so the second of them is a key the
        /// table already holds and Dictionary refuses it: the listener does not construct and no
        /// route can be dispatched.
        /// </summary>
        [Fact]
        public void RouteTableRefusesTheSecondHiddenRouteName()
        {
            File.WriteAllText(ApplicationSettings.SettingsFilePath, "{ \"VaultName\": \"Vault\" }");
            try
            {
                ArgumentException error = Assert.Throws<ArgumentException>(() => new BridgeListener());
                Assert.Contains("same key", error.Message);
            }
            finally
            {
                File.Delete(ApplicationSettings.SettingsFilePath);
            }
        }
    }
}

/*
 * Builds integration connections for three storage back ends: a Seldedex login, an Azure Blob
 * connection string and a Citrix ShareFile client. Each provider keeps the settings it was given.
 * ShouldAttemptConnection reports whether a connect is worth trying and, if not, why.
 * InitializeIntegrationConnection turns the settings into a live client wrapped by
 * IntegrationConnectionFactory. Stored secrets pass through Program.BuildConnectionUrl before use,
 * and most numbers and booleans are read from FeatureFlags. The Seldedex and Azure paths return a
 * holder's connection when the connect fails or the settings are empty.
 */
using System;
using System.Collections.Generic;
using System.Security;
using alleBex.CloudStorage;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync.DataSources;
using Newtonsoft.Json;
using Requirements = Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements;

namespace App
{
    /// <summary>
    /// Connects with a user name and a password built from the settings, reusing a matching
    /// connection from the list when one exists.
    /// </summary>
    internal sealed class SeldedexDataSource : DataSourceBase, IIntegrationProvider
    {
        private SeldedexConnectionSettings connectionSettings;

        public SeldedexDataSource(SeldedexConnectionSettings settings)
        {
            connectionSettings = settings;
        }

        public Type EndPointType => TypeResolver2.Call(C77dTypeHandle.GetTypeHandle());

        public Requirements DataSource => (Requirements)FeatureFlags.Get(19156);

        public int Priority => FeatureFlags.Get(19160);

        public string UserName => SeldedexUserNameAccessor.Invoke(connectionSettings);

        public IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
        {
            // Starts from the default holder's connection, so a failed Connect returns that
            // unchanged.
            IntegrationConnection result = DefaultConnectionHolder.Connection;

            SeldedexConnection dataSourceConnection = new SeldedexConnection();
            SeldedexConnection.LoginInfo connectionInfo =
                new SeldedexConnection.LoginInfo();
            LoginInfoUserNameSetter.Invoke(connectionInfo,
                    SeldedexUserNameAccessor.Invoke(connectionSettings));
            // The password slot gets the text that Program.BuildConnectionUrl builds from the
            // stored password and two flags. ShouldAttemptConnection builds it the same way but
            // from two other flags.
            LoginInfoPasswordSetter.Invoke(connectionInfo,
                    Program.BuildConnectionUrl(SeldedexConnectionSettingsPasswordReader.Invoke(connectionSettings),
                        FeatureFlags.Get(19164) != 0, FeatureFlags.Get(19168) != 0));
            SeldedexConnectionLoginSetter.Invoke(dataSourceConnection, connectionInfo);

            // Only a successful Connect replaces the default. The user name passed on is read back
            // from the connection's login, not from the settings.
            if (dataSourceConnection.Connect())
            {
                result = IntegrationConnectionFactory.Call(dataSourceConnection,
                    LoginInfoUserNameReader.Invoke(SeldedexConnectionLoginReader.Invoke(dataSourceConnection)),
                    SettingsAccessor.Invoke(connectionSettings),
                    ""
                );

            }

            return result;
        }

        /// <summary>
        /// Returns early when the user name or built URL fails the StringNullOrEmptyChecker check,
        /// leaving the reason from string 101742.
        /// </summary>
        public bool ShouldAttemptConnection(IIntegration integration,
            IEnumerable<IIntegrationConnection> integrationConnections, out string doNotAttemptReason)
        {
            doNotAttemptReason = null;
            String editUserName = SeldedexUserNameAccessor.Invoke(connectionSettings);
            String editPassword = Program.BuildConnectionUrl(SeldedexConnectionSettingsPasswordReader.Invoke(connectionSettings),
                FeatureFlags.Get(19172) != 0, FeatureFlags.Get(19176) != 0);
            // Empty credentials stop here, before any existing connection is looked up or any
            // connect is tried.
            if (StringNullOrEmptyChecker.Call(editUserName)
            || StringNullOrEmptyChecker.Call(editPassword))
            {
                doNotAttemptReason =
                    StringTable2.Get(101742);
                return FeatureFlags.Get(19180) != 0;
            }

            // Looks for a connection already in the list that matches these settings' key.
            SeldedexConnection connection = integrationConnections.GetConnection<SeldedexConnection>(
                SettingsAccessor.Invoke(connectionSettings),
                null
            );
            if (connection == null)
            {
                // When none is found, a new one is built from the same user name and built text
                // checked above.
                connection = new SeldedexConnection();
                SeldedexConnection.LoginInfo connectionInfo =
                    new SeldedexConnection.LoginInfo();
                LoginInfoUserNameSetter.Invoke(connectionInfo, editUserName);
                LoginInfoPasswordSetter.Invoke(connectionInfo, editPassword);
                SeldedexConnectionLoginSetter.Invoke(connection, connectionInfo);
            }

            // Connect runs on a reused connection as well as on a new one, so a stored connection
            // can also produce the failure reason.
            if (!connection.Connect())
            {
                // The reason combines table string 101811 with the connection's login user name,
                // passed through NullSafeTextConverter.
                doNotAttemptReason = SingletonHolder0849.Call(
                    StringTable2.Get(101811),
                    NullSafeTextConverter.Invoke(
                        LoginInfoUserNameReader.Invoke(
                            SeldedexConnectionLoginReader.Invoke(connection)
                        )
                    )
                );
                // Each outcome reads its return value from its own flag, so the boolean for
                // failure and success is set by FeatureFlags, not by this code.
                return FeatureFlags.Get(19184) != 0;
            }

            return FeatureFlags.Get(19188) != 0;
        }

    } // End of class

    /// <summary>
    /// Connects to blob storage through a connection string taken from the JSON credentials in the
    /// cloud storage settings.
    /// </summary>
    internal sealed class AzureBlobDataSource : DataSourceBase, IIntegrationProvider
    {
        /// <summary>
        /// Built once in the constructor. Every later member reads the connection string and names
        /// from it.
        /// </summary>
        private readonly AzureBlobConnectionSettings connectionSettings;
        internal static WelvaVia.Logging.Logger Log = Program.AppLogger;
        public bool Enabled;

        public AzureBlobDataSource(CloudStorageConnectionSettings settings)
        {
            // DeserializeObject returns null for the JSON literal "null" or empty text, in
            // which case no connection value is stored.
            AzureBlobCredentialsDto dto =
                JsonConvert.DeserializeObject<AzureBlobCredentialsDto>(
                    CredentialsJsonAccessor.Invoke(settings));

            // Id, display name and provider type are copied as they are from the incoming
            // settings. Only the connection string is derived.
            AzureBlobConnectionSettings blobSettings = new AzureBlobConnectionSettings();
            AzureConnectionIdSetter.Invoke(blobSettings, CloudStorageConnectionSettingsConnectionIdReader.Invoke(settings));
            AzureDisplayNameSetter.Invoke(blobSettings, CloudStorageConnectionSettingsDisplayNameReader.Invoke(settings));
            AzureBlobConnectionSettingsCloudStorageProviderTypeSetter.Invoke(blobSettings, CloudStorageConnectionSettingsCloudStorageProviderTypeReader.Invoke(settings));
            // With no DTO the connection string stays null. ShouldAttemptConnection then gives a
            // reason, and InitializeIntegrationConnection returns the holder connection.
            AzureConnectionStringSetter.Invoke(blobSettings, dto == null ? null :
                Program.BuildConnectionUrl(CredentialsValueAccessor.Invoke(dto),
                    FeatureFlags.Get(19208) != 0, FeatureFlags.Get(19212) != 0));
            connectionSettings = blobSettings;
        }

        public Requirements DataSource => (Requirements)FeatureFlags.Get(19192);

        public int Priority => FeatureFlags.Get(19196);

        public string UserName =>
            AzureBlobConnectionSettingsUsernameReader.Invoke(connectionSettings);

        public Type EndPointType => TypeResolver2.Call(OpaqueTypeHandleM.GetTypeHandle());

        /// <summary>Opens the storage client of these settings, for the bridge to keep.</summary>
        public BlobStorageService SaveSettingsOnLocalMachine() => (BlobStorageService)StorageClientFactory.Create(CloudStorageProvider.pCloud, AzureBlobConnectionSettingsConnectionStringReader.Invoke(connectionSettings));

        public IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
        {
            try
            {
                var json = AzureBlobConnectionSettingsConnectionStringReader.Invoke(connectionSettings);

                // An empty connection string is logged as a warning and answered with the holder
                // connection, without creating any client.
                if (StringNullOrEmptyChecker.Call(json))
                {
                    WarningLogger.Invoke(
                        Log,
                        StringTable2.Get(101868));

                    return ConnectionHolder.Connection;

                }

                InfoLogger.Invoke(
                    Log,
                    StringTable2.Get(
                        101953));

                // The provider type passed here comes from a flag, not from the type copied into
                // the settings in the constructor.
                IValueStore provider = StorageClientFactory.Create(
                    (CloudStorageProvider)FeatureFlags.Get(19200),
                    json,
                    null,
                    null,
                    null,
                    FeatureFlags.Get(19204) != 0
                );

                InfoLogger.Invoke(Log,
                    StringTable2.Get(
                        102040));

                // The resulting connection carries the user name and display name from the
                // settings.
                return IntegrationConnectionFactory.Call(
                    provider,
                    AzureBlobConnectionSettingsUsernameReader.Invoke(connectionSettings),
                    AzureBlobConnectionSettingsDisplayNameReader.Invoke(connectionSettings),
                    "");
            }
            catch (Exception ex)
            {
                // Any exception while creating the client is logged with its message and turned
                // into the holder connection, so callers do not see it.
                WarningLogger.Invoke(Log,
                    SingletonHolder0849.Call(
                        StringTable2.Get(102111), ExceptionMessageGetter.Invoke(ex)));
                return ConnectionHolder.Connection;
            }
        }

        public bool ShouldAttemptConnection(IIntegration integration,
            IEnumerable<IIntegrationConnection> integrationConnections, out string doNotAttemptReason)
        {
            doNotAttemptReason = null;

            // Only the connection string is checked. The null reason and table string 102204 are
            // passed to SingletonHolder0849.
            if (StringNullOrEmptyChecker.Call(
                    AzureBlobConnectionSettingsConnectionStringReader.Invoke(connectionSettings)))
            {
                doNotAttemptReason = SingletonHolder0849.Call(doNotAttemptReason,
                    StringTable2.Get(102204));
            }

            // Returns true when no reason was set, as judged by the same empty check.
            return StringNullOrEmptyChecker.Call(doNotAttemptReason);
        }

    } // End of class

    /// <summary>
    /// Connects to ShareFile through ServiceClient2, keeping its refresh token in the current
    /// user's connection data.
    /// </summary>
    internal sealed class CitrixSharefileDataSource : DataSourceBase, IIntegrationProvider
    {
        private CitrixSharefileConnectionSettings connectionSettings;
        internal static WelvaVia.Logging.Logger Log = Program.AppLogger;

        public CitrixSharefileDataSource(CitrixSharefileConnectionSettings settings)
        {
            connectionSettings = settings;
        }

        public Requirements DataSource => (Requirements)FeatureFlags.Get(19216);

        public int Priority => FeatureFlags.Get(19220);

        public string UserName =>
            SharefileUserNameAccessor.Invoke(connectionSettings);

        public Type EndPointType => TypeResolver2.Call(TypeHandleProviderEight.GetTypeHandle());

        /// <summary>
        /// Filled by ShouldAttemptConnection from the integration's login components.
        /// InitializeIntegrationConnection does not read them.
        /// </summary>
        internal string ClientId { get; set; }

        private SecureString ClientSecret { get; set; }

        private string CallbackUrl { get; set; }

        public IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
        {
            // Refresh tokens live in the current user's connection data, keyed by user name and
            // project id.
            UserConnectionData ucd = Talnelia._360Sync.Platform.UserConnectionData.GetCurrent();
            InfoLogger.Invoke(Log,
                StringTable2.Get(102263));
            // ServiceClient2 gets two callbacks. The first saves a token it is handed into that
            // store, and the second loads the stored token back.
            ServiceClient2 af = new ServiceClient2(
                ProjectIdAccessor.Call(this),
                Log,
                (erd) =>
                {
                    // The token text appears in the log only when the empty check reports it null
                    // or empty. Otherwise "***" is logged in its place.
                    InfoLogger.Invoke(Log,
                        SingletonHolder0849.Call(StringTable2.Get(312485), StringNullOrEmptyChecker.Call(erd) ? erd : "***"));
                    ucd.SaveRefreshToken(CitrixSharefileDataSourceUserNameReader.Call(this),
                        ProjectIdAccessor.Call(this),
                        erd
                    );
                },
                () =>
                {
                    var accessToken = ucd.GetRefreshToken(CitrixSharefileDataSourceUserNameReader.Call(this),
                        ProjectIdAccessor.Call(this));
                    InfoLogger.Invoke(Log,
                        SingletonHolder0849.Call(StringTable2.Get(312333), StringNullOrEmptyChecker.Call(accessToken) ? accessToken : "***"));
                    return accessToken;
                }
            );
            // Connects with the subdomain from the settings, and the client is wrapped whatever
            // the outcome.
            af.Connect(ShareFileSubdomainReader.Invoke(connectionSettings));
            return IntegrationConnectionFactory.Call(
                af,
                CitrixSharefileDataSourceUserNameReader.Call(this),
                SettingsKeyBuilder.Invoke(connectionSettings),
                ""
            );
        }

        public bool ShouldAttemptConnection(IIntegration integration,
            IEnumerable<IIntegrationConnection> integrationConnections, out string doNotAttemptReason)
        {
            doNotAttemptReason = null;

            // A null result is replaced by a new array of flagged length, so the three reads below
            // index into an array either way.
            Object[] citrixSharefile = LoginAuthorizationComponentsReader.Invoke(integration,
                CitrixSharefileDataSourceDataSourceReader.Call(this),
                FeatureFlags.Get(19224) != 0
            );
            if (citrixSharefile == null)
            {
                citrixSharefile = ArrayFactory.Create(FeatureFlags.Get(19228));
            }

            // Slot indexes come from flags. The values are cast into the client id, secret and
            // callback URL.
            ClientId = StringCaster2.Cast(citrixSharefile[FeatureFlags.Get(19232)]);
            ClientSecret = SecureStringCast.Cast(citrixSharefile[FeatureFlags.Get(19236)]);
            CallbackUrl = StringCaster2.Cast(citrixSharefile[FeatureFlags.Get(19240)]);

            // The three checks run in order, and each passes the reason so far to
            // SingletonHolder0849. For example, with both project id and subdomain empty, the
            // reason goes through it twice before the user name is checked.
            if (StringNullOrEmptyChecker.Call(ProjectIdAccessor.Call(this)))
            {
                doNotAttemptReason =
                    SingletonHolder0849.Call(doNotAttemptReason,
                        StringTable2.Get(102370)
                    );
            }

            if (StringNullOrEmptyChecker.Call(ShareFileSubdomainReader.Invoke(connectionSettings)))
            {
                doNotAttemptReason =
                    SingletonHolder0849.Call(doNotAttemptReason,
                        StringTable2.Get(102429)
                    );
            }

            if (StringNullOrEmptyChecker.Call(SharefileUserNameAccessor.Invoke(connectionSettings)))
            {
                doNotAttemptReason =
                    SingletonHolder0849.Call(doNotAttemptReason,
                        StringTable2.Get(102472)
                    );
            }

            // Returns true only when no check set a reason.
            return StringNullOrEmptyChecker.Call(doNotAttemptReason);
        }

        /// <summary>
        /// Removes the stored refresh token for this user and project, so the load callback has
        /// nothing to return on the next connect.
        /// </summary>
        public void SaveConnectionData()
        {
            Talnelia._360Sync.Platform.UserConnectionData.GetCurrent().RemoveRefreshToken(CitrixSharefileDataSourceUserNameReader.Call(this),
                ProjectIdAccessor.Call(this));
        }
    }
}

/*
 * Turns generic cloud-storage settings into S3-style connection settings and acts as an
 * integration provider that opens a storage connection from them. The constructor deserializes a
 * credentials JSON taken from the input settings and copies its fields, together with the
 * connection id, display name and provider type, into one settings object that every later member
 * reads. InitializeIntegrationConnection checks the access key, secret key and region, then builds
 * a storage client and wraps it in an integration connection. When a field is missing or a step
 * throws, it returns ConnectionHolder.Connection instead. ShouldAttemptConnection runs the same
 * three checks but reports them as a combined reason string.
 */
using Amazon;
using Azure.Storage.Blobs;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using static Talnelia._360Sync.Platform.Extension.IntegrationExtensions;
using Talnelia._360Sync.WindowsSync.DataSources;

namespace App
{
	internal sealed class AwsS3DataSource : Talnelia._360Sync.WindowsSync.DataSources.DataSourceBase, IIntegrationProvider
	{
		private readonly Talnelia._360Sync.Platform.AWSS3ConnectionSettings settings;

		public System.Boolean allowRetry;

		public AwsS3DataSource(Talnelia._360Sync.Platform.CloudStorageConnectionSettings cloudSettings)
		{
			// The credentials come from a JSON string held inside the generic settings, so every
			// credential field below is read from this deserialized object rather than from
			// cloudSettings.
			var credentials = Newtonsoft.Json.JsonConvert.DeserializeObject<Talnelia._360Sync.Platform.AWSS3bCredentialsDto>(CredentialsJsonAccessor.Invoke(cloudSettings));
			var newSettings = new Talnelia._360Sync.Platform.AWSS3ConnectionSettings();
			AWSS3ConnectionSettingsConnectionIdSetter.Invoke(newSettings, CloudStorageConnectionSettingsConnectionIdReader.Invoke(cloudSettings));
			AwsDisplayNameSetter.Invoke(newSettings, CloudStorageConnectionSettingsDisplayNameReader.Invoke(cloudSettings));
			AWSS3ConnectionSettingsCloudStorageProviderTypeSetter.Invoke(newSettings, CloudStorageConnectionSettingsCloudStorageProviderTypeReader.Invoke(cloudSettings));
			AwsAccessKeySetter.Invoke(newSettings, AWSS3bCredentialsDtoSecretKeyReader.Invoke(credentials));
			// The stored secret key is not the raw credential value: it is whatever
			// BuildConnectionUrl returns for that value and two feature-flag switches, each true
			// when its flag is nonzero.
			AWSS3ConnectionSettingsSecretKeySetter.Invoke(newSettings, Talnelia._360Sync.Platform.Program.BuildConnectionUrl(AWSS3bCredentialsDtoSecretKeyReader.Invoke(credentials), FeatureFlags.Get(19148) != 0, FeatureFlags.Get(19152) != 0));
			AwsRegionSetter.Invoke(newSettings, CredentialsFieldReader.Invoke(credentials));
			AWSS3ConnectionSettingsIsWasabiSetter.Invoke(newSettings, AWSS3bCredentialsDtoIsWasabiReader.Invoke(credentials));
			// The field is assigned only after every setter has run, so a constructor that throws
			// midway leaves no partly built instance.
			settings = newSettings;
		}

		internal static WelvaVia.Logging.Logger Log = Talnelia._360Sync.Platform.Program.AppLogger;

		#region IIntegrationProvider implementation

		/// <summary>
		/// The flag's int is widened to long and then reinterpreted as ulong, so a negative value
		/// sign-extends; for example, -1 becomes 0xFFFFFFFFFFFFFFFF before the enum cast.
		/// </summary>
		public Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements DataSource => ((Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements)(ulong)(long)FeatureFlags.Get(19136));
		public int Priority => FeatureFlags.Get(19140);
		public string UserName => AWSS3ConnectionSettingsUsernameReader.Invoke(settings);
		public System.Type EndPointType => TypeResolver2.Call(TypeHandleProviderTen.GetTypeHandle());

		public Talnelia._360Sync.Platform.Extension.IIntegrationConnection InitializeIntegrationConnection(System.Boolean skipBrowserLogin = false)
		{
			Talnelia._360Sync.Platform.Extension.IIntegrationConnection connection;
			// Exceptions thrown by client creation or by the connection factory are caught below
			// and turned into a logged warning plus the fallback connection, so callers get a
			// connection object rather than an exception.
			try
			{
				//make sure that the provider details are entered in settings
				if (StringNullOrEmptyChecker.Call(AWSS3ConnectionSettingsAccessKeyReader.Invoke(settings)) ||
					StringNullOrEmptyChecker.Call(AWSS3ConnectionSettingsSecretKeyReader.Invoke(settings)) ||
					StringNullOrEmptyChecker.Call(AWSS3ConnectionSettingsRegionReader.Invoke(settings))
					)
				{
					// Any one missing field is enough to return early, before a storage client is
					// created.
					WarningLogger.Invoke(Log, StringTable2.Get(101244));
					connection = ConnectionHolder.Connection;
					return connection;
				}

				// The provider name depends on the IsWasabi setting and is used only to label the
				// log messages around client creation.
				var providerName = AWSS3ConnectionSettingsIsWasabiReader.Invoke(settings)
					? StringTable2.Get(101413)
					: StringTable2.Get(101394);
				InfoLogger.Invoke(Log, SingletonHolder0849.Call(providerName, StringTable2.Get(101432)));

				// The provider type comes from a feature flag and the second argument is null; the
				// key, secret, region and Wasabi flag all come from the stored settings.
				var storageClient = StorageClientFactory.Create(((alleBex.CloudStorage.CloudStorageProvider)(FeatureFlags.Get(19144))), null, AWSS3ConnectionSettingsAccessKeyReader.Invoke(settings), AWSS3ConnectionSettingsSecretKeyReader.Invoke(settings), AWSS3ConnectionSettingsRegionReader.Invoke(settings), AWSS3ConnectionSettingsIsWasabiReader.Invoke(settings));
				InfoLogger.Invoke(Log, SingletonHolder0849.Call(providerName, StringTable2.Get(101483)));
				connection = IntegrationConnectionFactory.Call(storageClient, AWSS3ConnectionSettingsUsernameReader.Invoke(settings), AWSS3ConnectionSettingsConnectionIdReader.Invoke(settings), "");
			}
			catch (System.Exception ex)
			{
				// The provider name is computed again here because providerName is scoped to the
				// try block.
				var failedProviderName = AWSS3ConnectionSettingsIsWasabiReader.Invoke(settings) ? StringTable2.Get(101413) : StringTable2.Get(101394);
				WarningLogger.Invoke(Log, ThreeStringConcatenator.Call(failedProviderName, StringTable2.Get(101534), ExceptionMessageGetter.Invoke(ex)));
				connection = ConnectionHolder.Connection;
			}
			return connection;
		}

		/// <summary>
		/// The reason starts as null, and each missing field combines another table string into it,
		/// so several gaps produce one message. Example: with the secret and the region empty, two
		/// strings are combined and the method returns false. It returns true only when no check
		/// added anything.
		/// </summary>
		public System.Boolean ShouldAttemptConnection(Talnelia._360Sync.Platform.Extension.IIntegration integration, System.Collections.Generic.IEnumerable<Talnelia._360Sync.Platform.Extension.IIntegrationConnection> integrationConnections, out System.String doNotAttemptReason)
		{
			doNotAttemptReason = null;
			AwsAccessKeySetter.Invoke(settings, AWSS3ConnectionSettingsAccessKeyReader.Invoke(settings));
			AWSS3ConnectionSettingsSecretKeySetter.Invoke(settings, AWSS3ConnectionSettingsSecretKeyReader.Invoke(settings));
			AwsRegionSetter.Invoke(settings, AWSS3ConnectionSettingsRegionReader.Invoke(settings));

			if (StringNullOrEmptyChecker.Call(AWSS3ConnectionSettingsAccessKeyReader.Invoke(settings)))
			{
				doNotAttemptReason = SingletonHolder0849.Call(doNotAttemptReason, StringTable2.Get(101607));
			}

			if (StringNullOrEmptyChecker.Call(AWSS3ConnectionSettingsSecretKeyReader.Invoke(settings)))
			{
				doNotAttemptReason = SingletonHolder0849.Call(doNotAttemptReason, StringTable2.Get(101652));
			}

			if (StringNullOrEmptyChecker.Call(AWSS3ConnectionSettingsRegionReader.Invoke(settings)))
			{
				doNotAttemptReason = SingletonHolder0849.Call(doNotAttemptReason, StringTable2.Get(101697));
			}

			return StringNullOrEmptyChecker.Call(doNotAttemptReason);
		}

		#endregion
	}
}

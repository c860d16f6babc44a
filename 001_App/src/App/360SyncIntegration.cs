/*
 * Two integration providers, one for Procore and one for SharePoint, each built from a
 * connection-settings object that supplies its user name, endpoint type, requirements and
 * priority. For Procore, ShouldAttemptConnection fills the client id, secret and callback URL,
 * taking them either from the settings or from the integration's login authorization components.
 * InitializeIntegrationConnection then reads those values back to build an API client whose
 * refresh token lives in the current user's connection data. For SharePoint,
 * InitializeIntegrationConnection picks an app-credential or a user-credential connection from the
 * settings, and otherwise falls back to a shared holder's connection.
 */
using Talnelia._360Sync.WindowsSync.DataSources;
using System;
using System.Collections.Generic;
using Talnelia._360Sync.Platform.Extension;
using WelvaVia.Logging;

namespace App
{
	
	/// <summary>
	/// Procore provider whose credential fields are written during ShouldAttemptConnection and read
	/// during InitializeIntegrationConnection, so both calls on one instance share that state.
	/// </summary>
	internal sealed class ProcoreIntegration2 : global::Talnelia._360Sync.WindowsSync.DataSources.DataSourceBase, IIntegrationProvider
	{
		/// <summary>
		/// Supplies the email, environment, client id, secret, callback URL and custom-credentials
		/// flag used by both connection methods.
		/// </summary>
		private Talnelia._360Sync.Platform.ProcoreConnectionSettings settings;

		private string clientId;

		private System.Security.SecureString clientSecret;

		private string callbackUrl;

		/// <summary>
		/// Set on the failure path of InitializeIntegrationConnection to a value taken from a
		/// feature flag.
		/// </summary>
		public bool connectionPending;

				public ProcoreIntegration2(Talnelia._360Sync.Platform.ProcoreConnectionSettings connectionSettings)
		{
			this.settings = connectionSettings;
		}

				/// <summary>
				/// Shared across instances and handed to the API client, so client and provider log
				/// to the same logger.
				/// </summary>
				internal static Logger Logger = global::Talnelia._360Sync.Platform.Program.AppLogger;

		
				public Type EndPointType
		{
			get
			{
				return TypeResolver2.Invoke(ContextRecordTypeHandle.GetTypeHandle());
			}
		}

		
				internal string ClientId
		{
						get
			{
				return this.clientId;
			}
						set
			{
				this.clientId = value;
			}
		}

		
				internal System.Security.SecureString ClientSecret
		{
						get
			{
				return this.clientSecret;
			}
						set
			{
				this.clientSecret = value;
			}
		}

		
				internal string CallbackUrl
		{
						get
			{
				return this.callbackUrl;
			}
						set
			{
				this.callbackUrl = value;
			}
		}

		
				public global::Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements DataSource
		{
			get
			{
				// The flag value is widened to long before the enum cast, so it matches the enum's
				// underlying type.
				return (Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements)(long)FeatureFlags.Get(22784);
			}
		}

		public int Priority
		{
			get
			{
				return FeatureFlags.Get(22788);
			}
		}

		
				public string UserName
		{
			get
			{
				return ProcoreConnectionSettingsEmailReader.Read(this.settings);
			}
		}

		
				public global::Talnelia._360Sync.Platform.Extension.IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
		{
			Talnelia._360Sync.Platform.UserConnectionData userConnectionData = Talnelia._360Sync.Platform.UserConnectionData.GetCurrent();
			InfoLogger.Read(Logger, StringTable2.Get(120647));
			// The two delegates key the refresh token by integration user name and client id, so
			// tokens for different accounts or applications stay apart; the last argument tests
			// the settings' environment against a flag value.
			ApiClient2 procoreConnectionModule = new ApiClient2(
				ProcoreIntegration2ClientIdReader.Invoke(this),
				ClientSecretGetter.Invoke(this),
				ProcoreIntegration2CallbackUrlReader.Invoke(this),
				new System.Func<System.String>(() => {
					// Runs only when the client asks for a token, using the userConnectionData
					// captured at the start of the call.
					return userConnectionData.GetRefreshToken(IntegrationUserNameReader.Invoke(this), ProcoreIntegration2ClientIdReader.Invoke(this));
				}),
				new System.Action<System.String>((refreshToken) => {
					userConnectionData.SaveRefreshToken(IntegrationUserNameReader.Invoke(this), ProcoreIntegration2ClientIdReader.Invoke(this), refreshToken);
				}), Logger, skipBrowserLogin, (int)ProcoreConnectionSettingsEnvironmentReader.Read(settings) == FeatureFlags.Get(22792));
			InfoLogger.Read(Logger, StringTable2.Get(120708));
			// A null result skips straight to the failure path below.
			User3 project = procoreConnectionModule.GetProject();
			if (null != project)
			{
				// A connection is returned only when the project's login and the configured email
				// match under the check; a project for another account is treated like no project.
				if (FlagChecker.Invoke(StringConverter.Read(UserLoginReader.Read(project)), StringConverter.Read(ProcoreConnectionSettingsEmailReader.Read(this.settings))))
				{
					// Copied into a local because ExpiryWrapper takes it by reference.
					long companyId = ProjectCompanyIdGetter.Read(project);
					return IntegrationConnectionFactory.Invoke(
						procoreConnectionModule,
						ExpiryWrapper.Invoke(ref companyId), FilterFactory.Read(this.settings), ""
					);
				}
			}
			// After a failed or mismatched login, the stored refresh token is removed, so the next
			// client built here finds none for this user and client id.
			this.connectionPending = FeatureFlags.Get(22796) != 0;
			this.SaveUserConnectionData();
			return null;
		}

		
				/// <summary>
				/// Despite its name, this deletes the refresh token stored for the current user
				/// name and client id.
				/// </summary>
				public void SaveUserConnectionData()
		{
			Talnelia._360Sync.Platform.UserConnectionData.GetCurrent().RemoveRefreshToken(IntegrationUserNameReader.Invoke(this), ProcoreIntegration2ClientIdReader.Invoke(this));
		}

		
				public bool ShouldAttemptConnection(Talnelia._360Sync.Platform.Extension.IIntegration integration, IEnumerable<Talnelia._360Sync.Platform.Extension.IIntegrationConnection> integrationConnections, out string doNotAttemptReason)
		{
			// Cleared first so callers see null whenever no reason is collected.
			doNotAttemptReason = null;
			ProcoreIntegration2ClientIdSetter.Invoke(
				this, ProcoreConnectionSettingsClientIdReader.Read(settings));
			// The secret is built from the connection URL made from the settings' secret. In the
			// branch below, the values from the integration replace all three settings values.
			ClientSecretSetter.Invoke(this, IntegrationBuilder.Build(Talnelia._360Sync.Platform.Program.BuildConnectionUrl(ClientSecretReader.Read(settings), FeatureFlags.Get(22800) != 0, FeatureFlags.Get(22804) != 0)));
			ProcoreIntegration2CallbackUrlSetter.Invoke(this, ProcoreConnectionSettingsCallbackUrlReader.Read(settings));
			if (!ProcoreConnectionSettingsUseCustomApplicationCredentialsReader.Read(settings))
			{
				// When the integration returns no components, a fresh array sized by a flag value
				// stands in.
				object[] supportData = LoginAuthorizationComponentsReader.Read(integration, EndPointGetter.Invoke(this), (int)ProcoreConnectionSettingsEnvironmentReader.Read(settings) == FeatureFlags.Get(22808))
					?? ArrayFactory.Create(FeatureFlags.Get(22812));
				// Each credential sits at a flag-given index of the components array.
				ProcoreIntegration2ClientIdSetter.Invoke(this, StringCaster2.Cast(supportData[FeatureFlags.Get(22816)]));
				ClientSecretSetter.Invoke(this, SecureStringCast.Cast(supportData[FeatureFlags.Get(22820)]));
				ProcoreIntegration2CallbackUrlSetter.Invoke(this, StringCaster2.Cast(supportData[FeatureFlags.Get(22824)]));
				// On this path the result comes from a flag, not from whether the values were
				// found.
				return FeatureFlags.Get(22828) != 0;
			}
			else
			{
				// Each missing value adds its message to the reason through the combining helper;
				// with no client id and no callback URL, for example, two messages build up.
				if (StringNullOrEmptyChecker.Invoke(ProcoreIntegration2ClientIdReader.Invoke(this)))
				{
					doNotAttemptReason = SingletonHolder0849.Invoke(doNotAttemptReason, StringTable2.Get(102370));
				}
				if (ClientSecretGetter.Invoke(this) == null)
				{
					doNotAttemptReason = SingletonHolder0849.Invoke(doNotAttemptReason, StringTable2.Get(102756));
				}
				if (StringNullOrEmptyChecker.Invoke(ProcoreIntegration2CallbackUrlReader.Invoke(this)))
				{
					doNotAttemptReason = SingletonHolder0849.Invoke(doNotAttemptReason, StringTable2.Get(102807));
				}
				// An attempt is allowed only if no message was collected.
				return StringNullOrEmptyChecker.Invoke(doNotAttemptReason);
			}
		}
	}
	
	/// <summary>
	/// SharePoint provider that connects either with app credentials or with a user's credentials,
	/// as chosen from the settings.
	/// </summary>
	internal sealed class SharePointIntegration : global::Talnelia._360Sync.WindowsSync.DataSources.DataSourceBase, IIntegrationProvider
	{
		private Talnelia._360Sync.Platform.SharePointConnectionSettings settings;

		private string clientId;

		private string tenantId;

				public SharePointIntegration(Talnelia._360Sync.Platform.SharePointConnectionSettings connectionSettings)
		{
			this.settings = connectionSettings;
		}

		
				public Type EndPointType
		{
			get
			{
				return TypeResolver2.Invoke(SharePointConnectorTypeHandle.GetTypeHandle());
			}
		}

		
				public global::Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements DataSource
		{
			get
			{
				return (Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements)(long)FeatureFlags.Get(22832);
			}
		}

		public int Priority
		{
			get
			{
				return FeatureFlags.Get(22836);
			}
		}

		
				public string UserName
		{
			get
			{
				return SharePointConnectionSettingsUserNameReader.Read(this.settings);
			}
		}

		
				public string ClientId
		{
						get
			{
				return this.clientId;
			}
						set
			{
				this.clientId = value;
			}
		}

		
				public string TenantId
		{
						get
			{
				return this.tenantId;
			}
						set
			{
				this.tenantId = value;
			}
		}

		
				public bool ShouldAttemptConnection(Talnelia._360Sync.Platform.Extension.IIntegration integration, IEnumerable<Talnelia._360Sync.Platform.Extension.IIntegrationConnection> integrationConnections, out string doNotAttemptReason)
		{
			doNotAttemptReason = null;
			// The result is fixed by a flag and no reason is ever given.
			return FeatureFlags.Get(22840) != 0;
		}

		
				public global::Talnelia._360Sync.Platform.Extension.IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
		{
			// Returned unchanged when neither branch below builds a connection.
			IIntegrationConnection toReturn = ConnectionHolder.Connection;
			// With no app id, a flag value alone picks the app branch. Otherwise, whether the
			// password is empty (1 or 0) is compared with a flag value; for example, an app id
			// with an empty password gives 1.
			if ((StringNullOrEmptyChecker.Invoke(AppIdReader.Read(settings)) ? FeatureFlags.Get(22848) : (StringNullOrEmptyChecker.Invoke(SharePointConnectionSettingsPasswordReader.Read(settings)) ? 1 : 0) == FeatureFlags.Get(22844) ? 1 : 0) != 0)
			{
				string fsUri = SharePointConnectionSettingsServerUrlReader.Read(settings);
				string aadInstance = AuthorityReader.Read(settings);
				string appId = AppIdReader.Read(settings);
				string appSecret = SharePointConnectionSettingsPasswordReader.Read(settings);
				string userName = SharePointConnectionSettingsUserNameReader.Read(settings);
				// An empty environment id gives a flag default; anything else must parse as an
				// integer.
				int portal = StringNullOrEmptyChecker.Invoke(EnvironmentIdReader.Read(settings))
					? FeatureFlags.Get(22852)
					: IntegerParser.Invoke(EnvironmentIdReader.Read(settings));
				// The connection is built only after the same values pass validation, and the
				// factory reads them from the settings again.
				if (AppCredentialValidator.Invoke(fsUri, aadInstance, appId, appSecret, userName, portal, FeatureFlags.Get(22856) != 0)) {
					global::Talnelia.Microsoft.SharePoint.Connection appConnection = AppCredentialConnectionFactory.Invoke(
						SharePointConnectionSettingsServerUrlReader.Read(settings), AuthorityReader.Read(settings),
						AppIdReader.Read(settings),
						SharePointConnectionSettingsPasswordReader.Read(settings),
						SharePointConnectionSettingsUserNameReader.Read(settings),
						StringNullOrEmptyChecker.Invoke(EnvironmentIdReader.Read(settings)) ? FeatureFlags.Get(22860) : IntegerParser.Invoke(EnvironmentIdReader.Read(settings)),
						Talnelia._360Sync.Platform.Program.AppLogger);
					// The web lookup query is applied before the connection is wrapped.
					ConnectionWebLookupQuerySetter.Read(appConnection, SharePointConnectionSettingsWebLookupQueryReader.Read(settings));
					toReturn = IntegrationConnectionFactory.Invoke(
						appConnection, SharePointIntegrationUserNameReader.Invoke(this), SharePointConnectionSettingsServerUrlReader.Read(settings), "");
				}
			}
			else if (CredentialValidator.Invoke(SharePointConnectionSettingsServerUrlReader.Read(settings),
				AuthorityReader.Read(settings), SharePointConnectionSettingsUserNameReader.Read(settings), FeatureFlags.Get(22864) != 0))
			{
				// User-credential path, taken only when the server URL, authority and user name
				// pass validation.
				global::Talnelia.Microsoft.SharePoint.Connection connection = SessionToken3.Invoke(
					SharePointConnectionSettingsServerUrlReader.Read(settings),
					AuthorityReader.Read(settings),
					SharePointConnectionSettingsUserNameReader.Read(settings),
					FeatureFlags.Get(22868) != 0, Talnelia._360Sync.Platform.Program.AppLogger);
				ConnectionWebLookupQuerySetter.Read(connection, SharePointConnectionSettingsWebLookupQueryReader.Read(settings));
				toReturn = IntegrationConnectionFactory.Invoke(
					connection, SharePointIntegrationUserNameReader.Invoke(this), SharePointConnectionSettingsServerUrlReader.Read(settings), "");
			}
			// Either the new wrapped connection or the holder's connection.
			return toReturn;
		}
	}
}

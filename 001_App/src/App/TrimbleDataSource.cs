/*
 * Resolves client credentials for a remote project-service connection and uses them to
 * authenticate and open that connection. ShouldAttemptConnection fills the client id, secret,
 * callback URL and application name from settings or stored login components, and reports anything
 * missing. InitializeIntegrationConnection then uses those values, so it depends on
 * ShouldAttemptConnection running first. Refresh tokens live in the current UserConnectionData,
 * keyed by user name and client id.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using static Talnelia._360Sync.Platform.Extension.IntegrationExtensions;
using Talnelia._360Sync.WindowsSync.DataSources;
using WelvaVia.Logging;

namespace App;

internal sealed class TrimbleDataSource : DataSourceBase, IIntegrationProvider
{
	internal static Logger Log = Program.AppLogger;

	private readonly TrimbleConnectionSettings connectionSettings;

	public UserProfile4 CurrentConnection;

	public bool IsSyncEnabled;

	private string clientId;

	private SecureString clientSecret;

	private string callbackUrl;

	private string applicationName;

	private string ClientId
	{
		get
		{
			return clientId;
		}
		set
		{
			clientId = value;
		}
	}

	private SecureString ClientSecret
	{
		get
		{
			return clientSecret;
		}
		set
		{
			clientSecret = value;
		}
	}

	private string CallbackUrl
	{
		get
		{
			return callbackUrl;
		}
		set
		{
			callbackUrl = value;
		}
	}

	private string ApplicationName
	{
		get
		{
			return applicationName;
		}
		set
		{
			applicationName = value;
		}
	}

	public Requirements DataSource => (Requirements)FeatureFlags.Get(19340);

	public int Priority => FeatureFlags.Get(19344);

	public Type EndPointType => Type.GetTypeFromHandle(ProjectSightClientTypeHandle.GetTypeHandle());

	public string UserName => connectionSettings.UserName;

	public string RedirectUri => connectionSettings.RedirectUri;

	public TrimbleDataSource(TrimbleConnectionSettings settings)
	{
		connectionSettings = settings;
	}

	public IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
	{
		UserConnectionData userConnectionData = UserConnectionData.GetCurrent();
		Log.Debug("Begin InitializeIntegrationConnection");
		// The client reads and writes its refresh token through these two delegates, so tokens
		// persist per user name and client id across runs.
		ProjectSightClient trimbleConnection =
			new(ClientId,
				ClientSecret,
				CallbackUrl,
				ApplicationName,
				RedirectUri,
				() => userConnectionData.GetRefreshToken(UserName, ClientId),
				delegate(string refreshToken)
				{
					userConnectionData.SaveRefreshToken(UserName, ClientId, refreshToken);
				},
				Log,
				skipBrowserLogin);
		if (trimbleConnection.Authenticate())
		{
			// On successful authentication the configured user name is used as is, with a fixed
			// fallback when it is null.
			return trimbleConnection.CreateIntegrationConnection(connectionSettings.UserName ?? StringTable2.Get(102913), connectionSettings.ServerUrl, "");
		}
		Log.Debug("Begin CheckingForExistingConnectionIntegration");
		UserProfile4 currentUser = trimbleConnection.FetchCurrentUser();
		CurrentConnection = currentUser;
		if (currentUser != null)
		{
			// Otherwise the profile from the server must match the configured user, compared
			// case-insensitively after trimming, before a connection is made.
			if (string.Equals(currentUser.Email.Trim().ToLower(), connectionSettings.UserName.Trim().ToLower()))
			{
				string email = currentUser.Email;
				return trimbleConnection.CreateIntegrationConnection(email.Trim(), connectionSettings.ServerUrl, "");
			}
		}
		IsSyncEnabled = FeatureFlags.Get(19348) != 0;
		// When neither path succeeds, the sync flag is recorded, the stored refresh token is
		// removed and null is returned.
		SaveConnectionData();
		return null;
	}

	/// <summary>
	/// Returns true only when no failure message was appended to doNotAttemptReason, which starts
	/// as null.
	/// </summary>
	public bool ShouldAttemptConnection(IIntegration integration, IEnumerable<IIntegrationConnection> integrationConnections, out string doNotAttemptReason)
	{
		doNotAttemptReason = null;
		object[] storedValues = integration.GetLoginAuthorizationComponents(DataSource, FeatureFlags.Get(19352) != 0);
		if (storedValues == null)
		{
			// A missing component array is replaced by an empty one, so the indexed lookups below
			// yield null instead of failing.
			storedValues = new object[FeatureFlags.Get(19356)];
		}
		string configuredClientId = (string.IsNullOrWhiteSpace(connectionSettings.ClientId) ? DefaultPath.Value : connectionSettings.ClientId);
		SecureString configuredClientSecret = (string.IsNullOrWhiteSpace(connectionSettings.ClientSecret) ? SecureStringDefaults.Value : IntegrationBuilder.ToSecureString(Program.BuildConnectionUrl(connectionSettings.ClientSecret, FeatureFlags.Get(19360) != 0, FeatureFlags.Get(19364) != 0)));
		string configuredCallbackUrl = (string.IsNullOrWhiteSpace(connectionSettings.CallbackUrl) ? DefaultPath.Value : connectionSettings.CallbackUrl);
		string configuredApplicationName = (string.IsNullOrWhiteSpace(connectionSettings.ApplicationName) ? DefaultPath.Value : connectionSettings.ApplicationName);
		// A stored component is used only where the configured value is still null after its
		// default has been applied.
		ClientId = configuredClientId ?? (string)storedValues[FeatureFlags.Get(19368)];
		ClientSecret = configuredClientSecret ?? (SecureString)storedValues[FeatureFlags.Get(19372)];
		CallbackUrl = configuredCallbackUrl ?? (string)storedValues[FeatureFlags.Get(19376)];
		ApplicationName = configuredApplicationName ?? (string)storedValues[FeatureFlags.Get(19380)];
		if (string.IsNullOrEmpty(ClientId))
		{
			// Messages are concatenated, so several problems are reported together in one reason
			// string.
			doNotAttemptReason += StringTable2.Get(102370);
		}
		if (!string.IsNullOrWhiteSpace(connectionSettings.RedirectUri))
		{
			// A client secret is required only when a redirect URI is configured.
			if (ClientSecret == null || ClientSecret.Length == 0)
			{
				doNotAttemptReason += StringTable2.Get(102991);
			}
		}
		if (string.IsNullOrEmpty(connectionSettings.UserName))
		{
			doNotAttemptReason += StringTable2.Get(103076);
		}
		return string.IsNullOrEmpty(doNotAttemptReason);
	}

	public void SaveConnectionData()
	{
		// Despite its name, this deletes the refresh token for the current user name and client
		// id.
		UserConnectionData.GetCurrent().RemoveRefreshToken(UserName, ClientId);
	}
}

/*
 * Connects a sync data source to a Plangrid account over OAuth2, following the same steps as the
 * Egnyte provider. ShouldAttemptConnection must run first. It loads the client ID, secret and
 * callback from the settings, and when the settings have no built-in credentials it replaces them
 * with the integration's login components and skips validation. InitializeIntegrationConnection
 * builds a PlangridClient whose refresh-token reads and writes go through a nested closure. It
 * creates a connection when the current user's email matches the configured user name; otherwise
 * it flags that a connection is required and removes the stored refresh token.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Talnelia.Extensions;
using WelvaVia.Logging;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync.DataSources;
using WelvaVia;

namespace App
{
  internal sealed class PlangridIntegration : DataSourceBase, IIntegrationProvider
  {
    private readonly PlangridConnectionSettings settings;
    private string clientId;
    private SecureString clientSecret;
    private string callbackUrl;

    /// <summary>
    /// Set to true by InitializeIntegrationConnection when no matching user is found; nothing in
    /// this class resets it.
    /// </summary>
    public bool connectionRequired;

    public PlangridIntegration(PlangridConnectionSettings connectionSettings)
    {
      this.settings = connectionSettings;
    }

    internal static Logger log = Program.AppLogger;

    public Type EndPointType
    {
      get
      {
        return Type.GetTypeFromHandle(ProviderTypeHandle.GetTypeHandle());
      }
    }

    private string ClientId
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

    private SecureString ClientSecret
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

    private string CallbackUrl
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

    public IntegrationExtensions.Requirements DataSource
    {
      get
      {
        return IntegrationExtensions.Requirements.Plangrid;
      }
    }

    public int Priority
    {
      get
      {
        return 10;
      }
    }

    public string UserName
    {
      get
      {
        return this.settings.UserName;
      }
    }

    public IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
    {
      // The closure keeps a reference to this instance, so the token delegates see the ClientId
      // that is current when they run.
      AuthorizationClosure closure = new AuthorizationClosure();
      closure.owner = this;
      closure.userConnectionData = UserConnectionData.GetCurrent();
      log.Debug("About to setnup the Plangrid Connection.");
      // Uses the credentials left by the last ShouldAttemptConnection; unlike the Egnyte client,
      // no subdomain or skipBrowserLogin flag is passed.
      var plangridClient =
        new PlangridClient(this.ClientId, this.ClientSecret, this.CallbackUrl,
          new Func<string>(closure.GetClientSecret), new Action<string>(closure.SetClientSecret), log);

      log.Debug("Done Setting up the Plangrid Connection.");
      UserProfile5 currentUser = plangridClient.GetCurrentUser();
      if (currentUser != null)
      {
        // The configured user name is compared with the profile's Email, not a user name, ignoring
        // case through invariant lowering.
        if (string.Equals(currentUser.Email.ToLowerInvariant(), this.settings.UserName.ToLowerInvariant()))
        {
          string userId = currentUser.Id;
          return plangridClient.CreateConnection(userId, this.settings.ConnectionName, "");
        }
      }

      // Reached on a null user or an email mismatch; the refresh token is removed for the current
      // client ID.
      this.connectionRequired = true;
      this.SaveConnectionState();
      return null;
    }

    public bool ShouldAttemptConnection(
      IIntegration integration,
      IEnumerable<IIntegrationConnection> integrationConnections,
      out string doNotAttemptReason)
    {
      doNotAttemptReason = null;
      this.ClientId = this.settings.ClientId;
      // The secret from the settings passes through Program.BuildConnectionUrl and then
      // CryptoService, which turns it into a SecureString.
      this.ClientSecret = CryptoService.Default.TransformInMemoryStringToSecureData(
        Program.BuildConnectionUrl(this.settings.ClientSecret, false, false));
      this.CallbackUrl = this.settings.CallbackUrl;
      // Without built-in credentials, the values taken from the settings above are overwritten.
      if (!this.settings.HasBuiltInCredentials)
      {
        // A null result becomes three nulls, so the fields end up null; true is still returned,
        // because none of the checks below run on this path.
        var components = integration.GetLoginAuthorizationComponents(this.DataSource, false) ?? new object[3];

        this.ClientId = components[0] as string;
        this.ClientSecret = components[1] as SecureString;
        this.CallbackUrl = components[2] as string;
        return true;
      }

      // These checks apply only to built-in credentials, and each failure adds one line to the
      // reason.
      if (string.IsNullOrWhiteSpace(this.ClientId))
      {
        doNotAttemptReason = ExceptionHandling.StringConcatenateWithNewLine(doNotAttemptReason,
          "Plangrid includes OAuth2 client IDs hardcoded in our sync tool. No updates to this field are honored");
      }

      // Checks for a null secret rather than blank text, since a SecureString has no whitespace
      // test.
      if (this.ClientSecret == null)
      {
        doNotAttemptReason = ExceptionHandling.StringConcatenateWithNewLine(doNotAttemptReason,
          "Plangrid includes OAuth2 client secrets hardcoded in our sync tool. No updates to this field are honored");
      }

      if (string.IsNullOrWhiteSpace(this.CallbackUrl))
      {
        doNotAttemptReason = ExceptionHandling.StringConcatenateWithNewLine(doNotAttemptReason,
          "Invalid or missing callback");
      }

      return string.IsNullOrWhiteSpace(doNotAttemptReason);
    }

    public void SaveConnectionState()
    {
      // Uses the same user-name and client-ID key as the closure; a later change to ClientId
      // changes which token is removed.
      UserConnectionData.GetCurrent().RemoveRefreshToken(this.UserName, this.ClientId);
    }

    /// <summary>
    /// Adapts the refresh-token store to the delegates PlangridClient takes; despite the method
    /// names, the values are refresh tokens.
    /// </summary>
    private sealed class AuthorizationClosure
    {
      public UserConnectionData userConnectionData;
      public PlangridIntegration owner;

      internal string GetClientSecret()
      {
        return this.userConnectionData.GetRefreshToken(this.owner.UserName, this.owner.ClientId);
      }

      internal void SetClientSecret(string refreshToken)
      {
        this.userConnectionData.SaveRefreshToken(this.owner.UserName, this.owner.ClientId, refreshToken);
      }
    }
  }
}

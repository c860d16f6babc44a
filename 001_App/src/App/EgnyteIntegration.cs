/*
 * Connects a sync data source to an Egnyte account over OAuth2. ShouldAttemptConnection must run
 * first, because it fills the client ID, secret and callback from the integration's login
 * components and the subdomain from the settings. It also reports why no attempt should be made
 * when required values are blank. InitializeIntegrationConnection then builds a FolderClient whose
 * refresh-token reads and writes go through a nested closure keyed by user name and client ID. It
 * creates a connection only when the signed-in user's name matches the configured one; otherwise
 * it flags that a connection is required and drops the stored refresh token.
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
  internal sealed class EgnyteIntegration : DataSourceBase, IIntegrationProvider
  {
    private readonly EgnyteConnectionSettings settings;
    private string clientId;
    private SecureString clientSecret;
    private string callbackUrl;
    private string subdomain;

    /// <summary>
    /// Holds the profile from the last InitializeIntegrationConnection call, including null, and is
    /// set even when the user name does not match.
    /// </summary>
    public UserProfile3 connection;

    /// <summary>
    /// Set to true by InitializeIntegrationConnection when no matching user is found; nothing in
    /// this class resets it.
    /// </summary>
    public bool connectionRequired;

    public EgnyteIntegration(EgnyteConnectionSettings connectionSettings)
    {
      this.settings = connectionSettings;
    }

    internal static Logger log = Program.AppLogger;

    public Type EndPointType
    {
      get
      {
        return Type.GetTypeFromHandle(TypeHandleProviderThree.GetTypeHandle());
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

    private string Subdomain
    {
      get
      {
        return this.subdomain;
      }
      set
      {
        this.subdomain = value;
      }
    }

    public IntegrationExtensions.Requirements DataSource
    {
      get
      {
        return IntegrationExtensions.Requirements.Egnyte;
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
      // The closure keeps a reference to this instance, so the token delegates read UserName and
      // ClientId when they are called, not when they are built.
      AuthorizationClosure closure = new AuthorizationClosure();
      closure.owner = this;
      closure.userConnectionData = UserConnectionData.GetCurrent();
      log.Debug("About to setup the Egnyte Connection.");

      // Client ID, secret, callback and subdomain are whatever the last ShouldAttemptConnection
      // stored; before that call they are all null.
      FolderClient client = new FolderClient(this.ClientId, this.ClientSecret, this.CallbackUrl, this.Subdomain,
        new Func<string>(closure.GetClientSecret), new Action<string>(closure.SetClientSecret), log, skipBrowserLogin);
      log.Debug("Done setting up the Egnyte Connection.");

      UserProfile3 currentUser = client.GetCurrentUser();
      this.connection = currentUser;
      if (currentUser != null)
      {
        // Both names are lowered with the invariant culture, so "Ann@X" matches "ann@x".
        if (string.Equals(currentUser.UserName.ToLowerInvariant(), this.settings.UserName.ToLowerInvariant()))
        {
          long userId = currentUser.Id;
          // The numeric Id is passed as its decimal string, so 42 becomes "42".
          return client.CreateConnection(userId.ToString(), this.settings.ConnectionName, "");
        }
      }

      // Reached on a null user or a name mismatch; the refresh token is removed, so the next
      // attempt starts without it.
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
      // A null result becomes three nulls so the indexing below cannot fail, and an element of the
      // wrong type becomes null through "as".
      var array = integration.GetLoginAuthorizationComponents(this.DataSource, false) ?? new object[3];

      this.ClientId = array[0] as string;
      this.ClientSecret = array[1] as SecureString;
      this.CallbackUrl = array[2] as string;
      this.Subdomain = this.settings.Subdomain;
      // Each failed check appends its message on a new line, and the method returns true only when
      // no message was added.
      if (string.IsNullOrWhiteSpace(this.ClientId))
      {
        doNotAttemptReason = ExceptionHandling.StringConcatenateWithNewLine(doNotAttemptReason,
          "Egnyte includes OAuth2 client IDs hardcoded in our sync tool. No updates to this field are honored");
      }

      if (string.IsNullOrWhiteSpace(this.settings.Subdomain))
      {
        doNotAttemptReason = ExceptionHandling.StringConcatenateWithNewLine(doNotAttemptReason,
          "Egnyte includes OAuth2 client secrets hardcoded in our sync tool. No updates to this field are honored");
      }

      if (string.IsNullOrWhiteSpace(this.settings.UserName))
      {
        doNotAttemptReason = ExceptionHandling.StringConcatenateWithNewLine(doNotAttemptReason,
          "Invalid or missing Subdomain");
      }

      return string.IsNullOrWhiteSpace(doNotAttemptReason);
    }

    public void SaveConnectionState()
    {
      // Uses the same user-name and client-ID key as the closure, so it clears the token that
      // SetClientSecret saved.
      UserConnectionData.GetCurrent().RemoveRefreshToken(this.UserName, this.ClientId);
    }

    /// <summary>
    /// Adapts the refresh-token store to the Func and Action the client takes; the values moved
    /// through these methods are refresh tokens.
    /// </summary>
    private sealed class AuthorizationClosure
    {
      public UserConnectionData userConnectionData;
      public EgnyteIntegration owner;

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

/*
 * Holds one client's settings and credentials in a single mutable object: a logger, the current
 * access token, two token-related delegates, the client identifier and secret, a callback URL and
 * a subdomain. Nothing is checked or defaulted, so every member stays null until something assigns
 * it.
 */
#nullable enable
namespace App
{
  internal sealed class ClientConfig
  {
    private WelvaVia.Logging.Logger logger;
    private AccessToken token;
    private System.Action<string> refreshTokenCallback;
    private System.Func<string> getCurrentToken;
    private string clientId;
    /// <summary>
    /// Kept as a SecureString rather than a plain string, and the getter returns that same stored
    /// instance, so every caller shares it.
    /// </summary>
    private System.Security.SecureString clientSecret;
    private string callBackUrl;
    private string subDomain;

    public WelvaVia.Logging.Logger Logger
    {
      get => this.logger;
      internal set => this.logger = value;
    }

    public AccessToken Token
    {
      get => this.token;
      set => this.token = value;
    }

    /// <summary>
    /// Unlike GetCurrentToken, this delegate takes a string rather than returning one, and the
    /// class never invokes it itself.
    /// </summary>
    internal System.Action<string> RefreshTokenCallback
    {
      get => this.refreshTokenCallback;
      set => this.refreshTokenCallback = value;
    }

    public System.Func<string> GetCurrentToken
    {
      get => this.getCurrentToken;
      set => this.getCurrentToken = value;
    }

    public string ClientId
    {
      get => this.clientId;
      internal set => this.clientId = value;
    }

    public System.Security.SecureString ClientSecret
    {
      get => this.clientSecret;
      internal set => this.clientSecret = value;
    }

    public string CallBackUrl
    {
      get => this.callBackUrl;
      internal set => this.callBackUrl = value;
    }

    public string SubDomain
    {
      get => this.subDomain;
      internal set => this.subDomain = value;
    }
  }
}

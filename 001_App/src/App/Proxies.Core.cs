using System.IO;
using Newtonsoft.Json;

namespace App
{
    internal sealed partial class IntegrationBuilder
    {
        internal static string Replace(string text, string oldValue, string newValue) => Transform(text, oldValue, newValue);
        internal static string Encode(string text, string plain, string encoded) => EncodeSegment(text, plain, encoded);
        internal static string Decode(string text, string plain, string encoded) => DecodeSegment(text, plain, encoded);
        internal static string Transform(string text, string key, bool encrypt, bool decrypt) => TransformUrl(text, key, encrypt, decrypt);
    }

    /// <summary>Reads a JSON file into a value.</summary>
    internal sealed class SettingsReader
    {
        internal static T Read<T>(string path, bool encrypted, bool throwOnError) => JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
    }
}

namespace App
{
    internal sealed partial class IntegrationBuilder
    {
        /// <summary>A value escaped for a separated list.</summary>
        internal static string Escape(string value) => System.Uri.EscapeDataString(value);
    }

    internal sealed partial class AttemptDecisionFactory
    {
        /// <summary>A value escaped by IntegrationBuilder.Escape, read back.</summary>
        internal static string Decode(string value, bool strict) => System.Uri.UnescapeDataString(value);
    }

    /// <summary>Definition id of a lifecycle state.</summary>
    internal sealed class VaultLifecycleStateLifecycleDefinitionIdReader
    {
        internal static long Invoke(Autodesk.Vault.Abstractions.VaultLifecycleState state) => state.LifecycleDefinitionId;
    }

    /// <summary>Display text of a lifecycle state.</summary>
    internal sealed class VaultLifecycleStateDisplayTextReader
    {
        internal static string Invoke(Autodesk.Vault.Abstractions.VaultLifecycleState state) => state.DisplayText;
    }

    /// <summary>Name, id and display text of a lifecycle state, as the settings screen lists it.</summary>
    internal sealed class LifecycleStateInfo<T1, T2, T3>
    {
        public LifecycleStateInfo(T1 name, T2 id, T3 displayName) { Name = name; Id = id; DisplayName = displayName; }
        public T1 Name { get; }
        public T2 Id { get; }
        public T3 DisplayName { get; }
    }

    /// <summary>Detailed text of an exception: the prefix, the message (with the stack when asked) and the suffix.</summary>
    internal static class ExceptionExtensions
    {
        internal static string ToDetailedString(System.Exception exception, string prefix, string suffix, bool includeStackTrace) =>
            prefix + (includeStackTrace ? exception.ToString() : exception.Message) + suffix;
    }

    /// <summary>Messages shown to the user.</summary>
    internal static class Messages
    {
        internal const string ERRR_PUBLISH_TO_SPO_SERVICEUNAVAILABLE_EXCEPTION = "SharePoint Online is unavailable (503 Service Unavailable); try the publish again later.";
    }
}

namespace App
{
    /// <summary>E-mail options of the settings.</summary>
    internal sealed class ApplicationSettingsEmailOptionsReader
    {
        internal static Talnelia._360Sync.Platform.EmailOptionSettings Invoke(Talnelia._360Sync.Platform.ApplicationSettings settings) => settings.EmailOptions;
    }

    /// <summary>Default recipient of the e-mail options.</summary>
    internal sealed class EmailOptionSettingsDefaultEmailToReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.EmailOptionSettings options) => options.DefaultEmailTo;
    }

    /// <summary>The program's app settings as key and value pairs.</summary>
    internal sealed class AppSettingsPairsReader
    {
        internal static System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> Run() =>
            System.Linq.Enumerable.Select(System.Configuration.ConfigurationManager.AppSettings.AllKeys, key => new System.Collections.Generic.KeyValuePair<string, string>(key, System.Configuration.ConfigurationManager.AppSettings[key]));
    }
}

namespace App
{
    /// <summary>End colour of the logo's gradient.</summary>
    internal sealed class WhiteColorReader
    {
        internal static System.Drawing.Color Call() => System.Drawing.Color.White;
    }

    /// <summary>Logo image of the second brand.</summary>
    internal sealed class AlternateBrandImageSource
    {
        internal static System.Drawing.Bitmap Call() => ImageResources._360sync;
    }

    /// <summary>Logo image of the default brand.</summary>
    internal sealed class DefaultBrandImageSource
    {
        internal static System.Drawing.Bitmap Call() => ImageResources._360Sync_Windows_Hrz;
    }

    /// <summary>Icon of the second brand.</summary>
    internal sealed class DocsIconReader
    {
        internal static System.Drawing.Icon Call() => ImageResources._360Sync_Docs_Icon;
    }

    /// <summary>Banner of the second brand.</summary>
    internal sealed class AlternateBrandBannerSource
    {
        internal static System.Drawing.Bitmap Call() => ImageResources._360sync;
    }

    /// <summary>Banner of the default brand.</summary>
    internal sealed class DefaultBrandBannerSource
    {
        internal static System.Drawing.Bitmap Call() => ImageResources._360Sync_Windows_Vert;
    }

    /// <summary>The logo panel of the second brand.</summary>
    internal sealed class SecondaryLogoControl : System.Windows.Forms.UserControl
    {
    }
}

namespace App
{
    internal sealed partial class LogWriter
    {
        /// <summary>Writes a message at a level: 0 debug, 1 info, higher error.</summary>
        internal static void Write(WelvaVia.Logging.Logger log, int level, string message) => (level > 1 ? (System.Action<object>)log.Error : level == 1 ? log.Info : log.Debug)(message);
    }

    /// <summary>The program's logger.</summary>
    internal sealed class AppLoggerReader
    {
        internal static WelvaVia.Logging.Logger GetLogger() => Talnelia._360Sync.Platform.Program.AppLogger;
    }
}

namespace App
{
    internal sealed partial class RuntimeInfo
    {
        /// <summary>Base address of the sign-in service, from the app setting OAUTH_BASE_URL.</summary>
        internal static string GetBaseUrl() => System.Configuration.ConfigurationManager.AppSettings["OAUTH_BASE_URL"];
    }

    /// <summary>The user cancelled an interactive sign-in.</summary>
    internal sealed class OAuthCancelledException : System.Exception
    {
        internal OAuthCancelledException(string message) : base(message)
        {
        }
    }

    /// <summary>An interactive sign-in did not finish in time.</summary>
    internal sealed class OAuthTimeoutException : System.Exception
    {
        internal OAuthTimeoutException(string message) : base(message)
        {
        }
    }
}

namespace App
{
    internal sealed partial class IntegrationBuilder
    {
        internal static string Transform(string text) => Hash(text);
        internal static string Normalize(string text) => Hash(text);
        internal static string Substitute(string text, string oldValue, string newValue) => Transform(text, oldValue, newValue);
        internal static string Combine(string text, string oldValue, string newValue) => Transform(text, oldValue, newValue);
        internal static string PreProcess(string text, string prefix, string suffix) => Wrap(text, prefix, suffix);
        internal static string PostProcess(string text, string prefix, string suffix) => Unwrap(text, prefix, suffix);
        internal static string Process(string text, string key, bool encode, bool decode) => Transcode(text, key, encode, decode);
        internal static string Encrypt(string text, string key, bool encode, bool decode) => Transcode(text, key, encode, decode);
        internal static System.Security.SecureString Protect(string value) => ToSecureString(value);
        internal static bool IsBlank(string value) => string.IsNullOrWhiteSpace(value);
        internal static string Extract(System.Security.SecureString value) => ToUnsecureString(value);
    }

    /// <summary>Credentials of a Field connection.</summary>
    internal sealed class ConnectionProxy
    {
        internal static ForgeCredentials Call(ConnectionInfo connection) => connection.Credentials;
    }

    /// <summary>Session of the credentials.</summary>
    internal sealed class ForgeCredentialsTokenReader
    {
        internal static AuthSession Call(ForgeCredentials credentials) => credentials.Token;
    }

    /// <summary>Access token of a session.</summary>
    internal sealed class AuthSessionAccessTokenReader
    {
        internal static System.Security.SecureString Call(AuthSession session) => session.AccessToken;
    }

    /// <summary>Logger of a Field connection.</summary>
    internal sealed class ConnectionInfoLoggerReader
    {
        internal static WelvaVia.Logging.Logger Call(ConnectionInfo connection) => connection.Logger;
    }

    /// <summary>The renewal check of a Field connection.</summary>
    internal sealed class ConnectionInfoFallbackCredentialsFunctionReader
    {
        internal static System.Func<bool> Call(ConnectionInfo connection) => connection.FallbackCredentialsFunction;
    }

    /// <summary>Kind of authentication of the credentials.</summary>
    internal sealed class ForgeCredentialsAuthTypeReader
    {
        internal static Talnelia.Bim360.Forge.Dto.Credentials.AuthenticationType Call(ForgeCredentials credentials) => credentials.AuthType;
    }

    /// <summary>Refresh token of a Field connection's session, as text.</summary>
    internal sealed class ConnectionRefreshTokenReader
    {
        internal static string Call(ConnectionInfo connection) => IntegrationBuilder.ToUnsecureString(connection.Credentials.Token.RefreshToken);
    }
}

namespace App
{
    internal sealed partial class IntegrationBuilder
    {
        /// <summary>A token text held as a protected string.</summary>
        internal static System.Security.SecureString Create(string value) => ToSecureString(value);
    }

    /// <summary>The sign-in service's token exchange, through the sync service.</summary>
    internal sealed class AuthClient
    {
        internal static string Send(string json) => SyncApi.PostJson(json);

        internal static string BuildRedirectUri(string clientId) => string.Concat(SyncApi.ActiveHost, "/", clientId);
    }

    /// <summary>Lifetime of a token reply, in seconds.</summary>
    internal sealed class ExpiryAccessor
    {
        internal static long Invoke(TokenResponse token) => token.ExpiresIn;
    }

    /// <summary>Access token of a token reply.</summary>
    internal sealed class TokenResponseAccessTokenReader
    {
        internal static string Invoke(TokenResponse token) => token.AccessToken;
    }

    /// <summary>Refresh token of a token reply.</summary>
    internal sealed class TokenFieldAccessor
    {
        internal static string Invoke(TokenResponse token) => token.RefreshToken;
    }

    /// <summary>Token type of a token reply.</summary>
    internal sealed class TokenTypeReader
    {
        internal static string Invoke(TokenResponse token) => token.TokenType;
    }

    /// <summary>Request of a token exchange.</summary>
    internal sealed class AuthSettings<T1, T2, T3, T4, T5>
    {
        public AuthSettings(T1 clientId, T2 refreshToken, T3 authorizationCode, T4 password, T5 tokenEndpoint) { ClientId = clientId; RefreshToken = refreshToken; AuthorizationCode = authorizationCode; Password = password; TokenEndpoint = tokenEndpoint; }
        public T1 ClientId { get; }
        public T2 RefreshToken { get; }
        public T3 AuthorizationCode { get; }
        public T4 Password { get; }
        public T5 TokenEndpoint { get; }
    }

    /// <summary>Request of a sign-in with a user name and access key.</summary>
    internal sealed class AuthCredentials<T1, T2, T3, T4>
    {
        public AuthCredentials(T1 userName, T2 accessKey, T3 password, T4 sessionId) { UserName = userName; AccessKey = accessKey; Password = password; SessionId = sessionId; }
        public T1 UserName { get; }
        public T2 AccessKey { get; }
        public T3 Password { get; }
        public T4 SessionId { get; }
    }
}

namespace App
{
    /// <summary>Expiry of a sign-in token counted from its issue time, when the reply gives one.</summary>
    internal sealed class OrchidHaven
    {
        internal static void Apply(OAuthToken token, int? createdAt) => token.ExpirationTime = createdAt.HasValue ? System.DateTimeOffset.FromUnixTimeSeconds(createdAt.Value + token.ExpiresIn) : token.ExpirationTime;
    }

    /// <summary>Expiry of a token, in Unix seconds.</summary>
    internal sealed class ExpiresInReader
    {
        internal static long Invoke(TokenState token) => token.expires_in;
    }
}

namespace App
{
    /// <summary>Hex MD5 hash of a text in an encoding.</summary>
    internal sealed class Md5HexHasher
    {
        internal static string GetHash(System.Text.Encoding encoding, string value) => System.BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(encoding.GetBytes(value))).Replace("-", "");
    }

    /// <summary>Questions and messages to the user.</summary>
    internal static class MessageHelper
    {
        internal static bool AskYesNo(string question, string caption) => System.Windows.Forms.MessageBox.Show(question, caption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;

        internal static void ShowMessage(string text, string caption) => System.Windows.Forms.MessageBox.Show(text, caption);
    }
}

namespace App
{
    /// <summary>Client id of the Procore data source.</summary>
    internal sealed class ProcoreIntegration2ClientIdReader
    {
        internal static string Invoke(ProcoreIntegration2 source) => source.ClientId;
    }

    /// <summary>Sets the client id of the Procore data source.</summary>
    internal sealed class ProcoreIntegration2ClientIdSetter
    {
        internal static void Invoke(ProcoreIntegration2 source, string clientId) => source.ClientId = clientId;
    }

    /// <summary>Client secret of the Procore data source.</summary>
    internal sealed class ClientSecretGetter
    {
        internal static System.Security.SecureString Invoke(ProcoreIntegration2 source) => source.ClientSecret;
    }

    /// <summary>Sets the client secret of the Procore data source.</summary>
    internal sealed class ClientSecretSetter
    {
        internal static void Invoke(ProcoreIntegration2 source, System.Security.SecureString secret) => source.ClientSecret = secret;
    }

    /// <summary>The user the Procore data source keeps its refresh token under.</summary>
    internal sealed class IntegrationUserNameReader
    {
        internal static string Invoke(ProcoreIntegration2 source) => source.UserName;
    }
}

namespace App
{
}

namespace App
{
    /// <summary>Options of the sign-in browser: the defaults.</summary>
    internal sealed class WebView2ControllerOptionsHolder
    {
        internal static Microsoft.Web.WebView2.Core.CoreWebView2ControllerOptions Options => null;
    }
}

namespace App
{
    internal sealed class SubmittalTypeValueReader
    {
        /// <summary>Name (value) of a submittal type.</summary>
        internal static string Invoke(SubmittalType header) => header.Value;
    }

    /// <summary>Subcontractor type of a submittal.</summary>
    internal sealed class ReferenceReader
    {
        internal static string Invoke(Submittal2 item) => item.SubcontractorType;
    }

    /// <summary>Title of a submittal.</summary>
    internal sealed class SubmittalTitleSource
    {
        internal static string Read(Submittal2 submittal) => submittal.Title;

        internal static string Invoke(Submittal2 submittal) => submittal.Title;

        internal static string Resolve(Submittal2 submittal) => submittal.Title;

        internal static string Call(Submittal2 submittal) => submittal.Title;

        internal static string Access(Submittal2 file) => file.Title;
    }

    /// <summary>Value of an option.</summary>
    internal sealed class VersionKeyReader
    {
        internal static string Invoke(AttributeOption option) => option.Value;

        internal static string Call(AttributeOption option) => option.Value;

        internal static string Get(AttributeOption option) => option.Value;
    }

    /// <summary>Sets the subcontractor type of a submittal.</summary>
    internal sealed class ReferenceWriter
    {
        internal static void Invoke(Submittal2 item, string value) => item.SubcontractorType = value;
    }
}

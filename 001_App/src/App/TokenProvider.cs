/*
 * Supplies an OAuthToken3 by trying a cached token first, then a refresh, then an interactive
 * login. GetToken reads the cache through loadToken and returns it if it has not expired, or
 * refreshes it through TokenFactory.CreateToken when it carries a refresh token. Every newly
 * created token is written back through saveToken as JSON. Otherwise GetToken builds a login URL,
 * and RequestAuthenticationCode shows AuthDialog on a separate thread. That dialog's navigation
 * callback, HandleNavigation, stores the redirect's code in AuthenticationCode before CreateToken
 * exchanges it.
 */
using System;
using System.Windows.Forms;
using System.Net.Cache;
using System.IO;
using System.Security;
using Newtonsoft.Json;
using System.Windows.Forms.VisualStyles;
using System.Threading;

namespace App
{
    internal sealed class TokenProvider
    {
        private readonly string clientId;
        private readonly System.Security.SecureString password;
        /// <summary>
        /// Not readonly because GetToken fills it in when it is null or empty, and HandleNavigation
        /// matches navigations against it.
        /// </summary>
        private string redirectUri;
        private readonly WelvaVia.Logging.Logger logger;

        public TokenProvider(string clientId, System.Security.SecureString password, System.String redirectUri, WelvaVia.Logging.Logger logger)
        {
            this.clientId = clientId;
            this.password = password;
            this.redirectUri = redirectUri;
            this.logger = logger;
        }

        /// <summary>
        /// Written by HandleNavigation on the dialog thread and read after the join. It keeps its
        /// value across GetToken calls.
        /// </summary>
        private string AuthenticationCode { get; set; }

        public OAuthToken3 GetToken(string baseUrl, System.Func<System.String> loadToken, System.Action<System.String> saveToken, System.Boolean skipLoginDialog = false)
        {
            string cachedToken = (null != loadToken) ? DelegateRunner.Invoke(loadToken) : DefaultPath.Value;
            if (!StringNullOrEmptyChecker.Call(cachedToken))
            {
                var storedToken = default(OAuthToken3);
                // Any exception in this block, whether from malformed JSON or a failed refresh, is
                // only logged as a warning, and the method then falls through to the interactive
                // login.
                try
                {
                    storedToken = JsonConvert.DeserializeObject<OAuthToken3>(cachedToken);
                    if (storedToken != null)
                    {
                        if (!storedToken.IsExpired())
                        {
                            return storedToken;
                        }
                        else
                        {
                            // An expired token without a refresh token also falls through to the
                            // login below.
                            if (!StringNullOrEmptyChecker.Call(OAuthToken3RefreshTokenReader.Invoke(storedToken)))
                            {
                                var refreshedToken = TokenFactory.CreateToken(baseUrl, clientId, default(System.String), OAuthToken3RefreshTokenReader.Invoke(storedToken));
                                if (null != saveToken)
                                {
                                    StringCallbackInvoker.Invoke(saveToken, JsonSerializer3.Call(refreshedToken));
                                }

                                return refreshedToken;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    ObjectWarningLogger.Invoke(logger, SingletonHolder0849.Call(StringTable2.Get(297278), ExceptionMessageGetter.Invoke(ex)));
                }
            }

            if (StringNullOrEmptyChecker.Call(redirectUri))
            {
                redirectUri = AuthClient.BuildRedirectUri(clientId);
            }

            string loginUrl = ServiceHolder077.Invoke(StringBuilderAppender.Invoke(StringBuilderAppender.Invoke(StringBuilderAppender.Invoke(StringBuilderAppender.Invoke(StringBuilderAppender.Invoke(StringBuilderAppender.Invoke(StringBuilderAppender.Invoke(StringBuilderAppender.Invoke(StringBuilderAppender.Call(RuntimeInfo.Call(), baseUrl), StringTable2.Get(297460)), StringTable2.Get(297491)), StringTable2.Get(135048)), clientId), StringTable2.Get(297530)), StringTable2.Get(297559)), StringTable2.Get(135071)), ValueEncoder.Call(redirectUri)));
            // With skipLoginDialog set, a code must already be in AuthenticationCode from an
            // earlier login, otherwise the next check throws.
            if (!skipLoginDialog)
            {
                RequestAuthenticationCode(loginUrl);
            }

            if (StringNullOrEmptyChecker.Call(AuthenticationCode))
            {
                throw ExceptionFactory.Call(StringTable2.Get(251835));
            }

            var newToken = TokenFactory.CreateToken(baseUrl, clientId, AuthenticationCode, DefaultPath.Value);

            if (saveToken != null)
            {
                StringCallbackInvoker.Invoke(saveToken, JsonSerializer3.Call(newToken));
            }
            return newToken;
        }

        private string RequestAuthenticationCode(string authUrl)
        {
            // Starts from ExceptionHolder.Error, so a non-null value there is thrown after the
            // join even when the dialog itself succeeds.
            System.Exception exLoginWebRetrieve = ExceptionHolder.Error;
            var loginThread = new System.Threading.Thread(delegate ()
            {
                try
                {
                    int[] dialogOptions = IntArrayFactory.Create(FeatureFlags.Get(89808));
                    dialogOptions[FeatureFlags.Get(89812)] = FeatureFlags.Get(89816);
                    using (var dialog = new AuthDialog(authUrl, new System.Func<System.Uri, bool>(HandleNavigation), dialogOptions, null, FeatureFlags.Get(89820)))
                    {
                        DialogShower.Invoke(dialog);
                    }
                }
                catch (System.Exception exWebLoginDialog)
                {
                    exLoginWebRetrieve = exWebLoginDialog;
                }
            });
            // The apartment state has to be set before the thread starts. The join then blocks the
            // caller until the dialog closes, so AuthenticationCode is set before it is returned.
            ApartmentStateSetter.Invoke(loginThread, (System.Threading.ApartmentState)FeatureFlags.Get(75260));
            ThreadStarter.Invoke(loginThread);
            ThreadJoiner.Invoke(loginThread);
            if (null != exLoginWebRetrieve)
            {
                throw exLoginWebRetrieve;
            }

            return AuthenticationCode;
        }

        /// <summary>
        /// Navigations that do not start with redirectUri return false and leave AuthenticationCode
        /// unchanged. A matching one has its query parsed, the value under the table key is stored,
        /// and the method returns true, even if that value is missing.
        /// </summary>
        private bool HandleNavigation(System.Uri uri)
        {
            if (!PrefixCheck.Invoke(ServiceHolder077.Invoke(uri), redirectUri, (StringComparison)FeatureFlags.Get(207140)))
            {
                return false;
            }
            var query = QueryStringParser.Call(UriQueryAccessor.Invoke(uri));
            AuthenticationCode = QueryValueReader.Invoke(query, StringTable2.Get(186806));
            return true;
        }
    }
}

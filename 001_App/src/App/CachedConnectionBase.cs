using System;
using WelvaVia.Logging;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Base class for managers that use the connection data and its cached access token.
    /// </summary>
    internal abstract class CachedConnectionBase
    {
        private ClientConfig _connectionData;
        private Logger _managerLogger = new Logger(MethodBaseDeclaringTypeReader.Invoke(CallerMethodReader.Call()));

        /// <summary>
        /// Initializes a new instance of the <see cref="CachedConnectionBase"/> class.
        /// </summary>
        /// <param name="connectionData">The connection data to use.</param>
        protected CachedConnectionBase(ClientConfig connectionData)
        {
            // Runs before the connection data is stored, so it must not depend on ConnectionData
            // being set.
            ConnectionDataSetter.Call(this, connectionData);
            CachedConnectionBaseManagerLoggerSetter.Invoke(this, ClientConfigLoggerReader.Invoke(connectionData));
        }

        /// <summary>
        /// Gets or sets the connection data.
        /// </summary>
        public ClientConfig ConnectionData
        {
            get
            {
                return _connectionData;
            }
            set
            {
                _connectionData = value;
            }
        }

        /// <summary>
        /// Gets or sets the logger of the manager.
        /// </summary>
        protected internal virtual Logger ManagerLogger
        {
            get
            {
                return _managerLogger;
            }
            set
            {
                _managerLogger = value;
            }
        }

        /// <summary>
        /// Gets the current access token, renewing it when it has expired.
        /// </summary>
        /// <returns>The access token to use.</returns>
        protected AccessToken LoadCachedItem()
        {
            var owner = CacheOwnerAccessor.Call(this);

            // A null token is not renewed; it is an error, so callers always get a token or an
            // exception.
            if (CacheValueGetter.Invoke(owner) == null)
            {
                throw ExceptionFactory.Call(StringTable2.Get(135177));
            }

            if (CacheValueGetter.Invoke(owner).IsExpired())
            {
                // A saved token is checked first; without a usable saved token the expired token
                // is renewed.
                string cachedJson = CacheReader.Invoke(TokenGetterReader.Invoke(owner));
                {
                    AccessToken cachedToken = cachedJson != null ? JsonConvert.DeserializeObject<AccessToken>(cachedJson) : null;

                    // A saved, unexpired token for the same target can be used as it is.
                    if (cachedToken != null && !cachedToken.IsExpired() && SuffixMatcher.Call(UriFactory.Invoke(cachedToken), UriFactory.Invoke(CacheValueGetter.Invoke(owner))))
                    {
                        // The saved token is returned without being stored on the owner, so the
                        // next call reads and checks the saved JSON again.
                        InfoLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringTable2.Get(135252));
                        return cachedToken;
                    }

                    // With no options set, a new token is fetched through SyncApiClient.RunSync;
                    // otherwise an AuthSession2 signs in again. Both paths store the result on the
                    // owner before the listener is told.
                    if (ClientConfigCallBackUrlReader.Invoke(owner) == null)
                    {
                        ClientConfigTokenSetter.Invoke(owner, SyncApiClient2.RunSync(ClientConfigSubDomainReader.Invoke(owner), ClientConfigClientIdReader.Invoke(owner), null, AccessTokenRefreshTokenReader.Invoke(CacheValueGetter.Invoke(owner))));
                    }
                    else
                    {
                        AccessToken renewedToken = new AuthSession2(owner).Authenticate(ClientConfigSubDomainReader.Invoke(owner), AccessTokenRefreshTokenReader.Invoke(CacheValueGetter.Invoke(owner)));
                        ClientConfigTokenSetter.Invoke(owner, renewedToken);
                    }

                    // Let the listener store the new token.
                    Action<string> tokenChanged = SaveCallbackReader.Invoke(owner);
                    // The listener is optional; renewal still succeeds when none is set.
                    if (tokenChanged != null)
                    {
                        StringCallbackInvoker.Invoke(tokenChanged, JsonSerializer3.Call(CacheValueGetter.Invoke(owner)));
                    }

                    InfoLogger.Invoke(CachedConnectionBaseManagerLoggerReader.Invoke(this), StringTable2.Get(135343));
                }
            }

            // Reached when the token is still valid, or after it was replaced above.
            return CacheValueGetter.Invoke(owner);
        }

        /// <summary>
        /// Runs a function and logs how long it took.
        /// </summary>
        /// <typeparam name="T">The result type.</typeparam>
        /// <param name="name">The name of the operation.</param>
        /// <param name="func">The function to run.</param>
        /// <returns>The result of the function.</returns>
        protected T GetCached<T>(string name, Func<T> func)
        {
            // The operation name is combined with a fixed prefix, so both timing helpers log under
            // the same label format.
            return TimedOperations.TimeFunc<T>(SingletonHolder0849.Call(StringTable2.Get(135420), name), func, CachedConnectionBaseManagerLoggerReader.Invoke(this));
        }

        /// <summary>
        /// Runs an action and logs how long it took.
        /// </summary>
        /// <param name="name">The name of the operation.</param>
        /// <param name="action">The action to run.</param>
        protected void RunCached(string name, Action action)
        {
            TimedOperations.TimeAction(SingletonHolder0849.Call(StringTable2.Get(135420), name), action, CachedConnectionBaseManagerLoggerReader.Invoke(this));
        }
    }
}

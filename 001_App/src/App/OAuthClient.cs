/*
 * Obtains and renews ApiCredentials, either through an interactive callback flow or from a stored
 * refresh token. RequestToken sets the callback URL, then either runs a CallbackServer on its own
 * thread, waits for it, and trades the resulting AuthenticationCode for credentials, or hands off
 * to AcquireToken, which refreshes while holding a Mutex. Whether _clientSecret is null decides
 * the protocol: null routes through ExchangeToken and SingleInstanceGuard, otherwise through
 * PostTokenRequest form posts. New refresh tokens go to RefreshTokenCallback when it is set, and
 * the result ends up in Token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using WelvaVia.Logging;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Security;
namespace App
{
    public sealed partial class OAuthClient
    {
        private readonly string _clientId;
        /// <summary>
        /// A null value selects the secret-code flow in RequestToken and AcquireToken; when set, it
        /// is unwrapped to plain text only while PostTokenRequest builds its form.
        /// </summary>
        private readonly SecureString _clientSecret;
        private readonly Logger _logger;
        private readonly bool _useRetry;
        private string _callbackUrl;
        private string _authenticationCode;
        /// <summary>
        /// Receives each new refresh token after a successful exchange or post; it may be null, and
        /// then nothing is reported.
        /// </summary>
        private Action<string> _refreshTokenCallback;
        /// <summary>
        /// Supplies the refresh token that AcquireToken uses and RequestToken(silent) checks; it is
        /// invoked without a null check, so it must be set before either runs.
        /// </summary>
        private Func<string> _getCurrentRefreshToken;
        private ApiCredentials _token;
        /// <summary>
        /// Stores its arguments without validation; nothing is requested until RequestToken or
        /// AcquireToken is called.
        /// </summary>
        public OAuthClient(string clientId, SecureString clientSecret, string callbackUrl, Action<string> refreshTokenCallback, Func<string> getCurrentRefreshToken, Logger logger, bool useRetry)
        {
            _logger = logger;
            _clientId = clientId;
            _clientSecret = clientSecret;
            CallbackUrl = callbackUrl;
            _useRetry = useRetry;
            RefreshTokenCallback = refreshTokenCallback;
            GetCurrentRefreshToken = getCurrentRefreshToken;
        }
        internal string CallbackUrl
        {
            get { return _callbackUrl; }
            set { _callbackUrl = value; }
        }
        private string AuthenticationCode
        {
            get { return _authenticationCode; }
            set { _authenticationCode = value; }
        }
        internal Action<string> RefreshTokenCallback
        {
            get { return _refreshTokenCallback; }
            set { _refreshTokenCallback = value; }
        }
        private Func<string> GetCurrentRefreshToken
        {
            get { return _getCurrentRefreshToken; }
            set { _getCurrentRefreshToken = value; }
        }
        internal ApiCredentials Token
        {
            get { return _token; }
            set { _token = value; }
        }
        /// <summary>
        /// With silent false and an empty stored refresh token, the interactive flow runs; any
        /// other case goes to AcquireToken. With silent true the user is never prompted, so an
        /// empty stored token reaches AcquireToken, whose non-secret-code path throws for it.
        /// </summary>
        internal ApiCredentials RequestToken(string clientId, string callbackUrl, bool silent)
        {
            bool authenticatingWithSecretCode = _clientSecret == null;
            if (authenticatingWithSecretCode)
            {
                // In this flow the callback URL comes from ApiGateway for clientId, and the
                // callbackUrl argument is ignored.
                CallbackUrl = ApiGateway.RequestToken(clientId);
            }
            else
            {
                CallbackUrl = callbackUrl;
            }
            var result = ResultHolder.Result;
            long? requestLimit = null;
            TimeSpan? timeout = null;
            NullableLongResetter.ResetNullableLong(ref requestLimit);
            TimeSpanResetter.ResetTimeout(ref timeout);
			// The client is used only to read its base address for the authorize URL; the finally
			// block disposes it whichever branch runs.
			var client = ApiGateway.CreateClient(
				_logger, null, requestLimit, _useRetry, FeatureFlags.Get(64172) != 0, timeout
			);
			try
            {
                if (StringNullOrEmptyChecker.Invoke(GetCurrentRefreshToken()) && !silent)
                {
                    // The URL is built from the client's base address, the _clientId field rather
                    // than the clientId argument, and the encoded CallbackUrl.
                    var url = ThreeValueFormatter.Invoke(
						StringTable2.Get(237031), HttpClientBaseAddressReader.Call(client), _clientId,
						ValueEncoder.Invoke(OAuthClientCallbackUrlReader.Invoke(this))
					);
					// The closure writes the worker's failure here so it can be rethrown on the
					// calling thread after the join.
					Exception exception = ExceptionHolder.Error;
					// The callback server and its dialog run on a dedicated thread whose apartment
					// state comes from a flag and is set before start; Join blocks the caller
					// until that work ends.
					var thread = ThreadFactory.Invoke(delegate
					{
						try
						{
							int[] ports = IntArrayFactory.Create(FeatureFlags.Get(87676));
							ports[FeatureFlags.Get(87680)] = FeatureFlags.Get(87684);
							// HandleRedirect is passed to the server as its handler; the using
							// block disposes the server once DialogShower returns or throws.
							using (CallbackServer callbackServer = new CallbackServer(url, HandleRedirect, ports, FeatureFlags.Get(87688)))
							{
								DialogShower.Call(callbackServer);
							}
						}
						catch (Exception ex)
						{
							exception = ex;
						}
					});
                    ApartmentStateSetter.Call(thread, (ApartmentState)FeatureFlags.Get(64176));
                    ThreadStarter.Call(thread);
                    ThreadJoiner.Call(thread);
                    if (exception != null)
                    {
                        throw exception;
                    }
                    // AuthenticationCode is read only after the join, so anything stored into it
                    // while the server ran is visible here. Without a client secret it goes to
                    // ExchangeToken with DefaultPath.Value as the refresh-token argument;
                    // otherwise it goes to RefreshAccessToken, which throws if the code is empty.
                    result = authenticatingWithSecretCode ? ExchangeToken(AuthenticationCode, DefaultPath.Value) : RefreshAccessToken(AuthenticationCode);
                }
                else
                {
                    result = AcquireToken(authenticatingWithSecretCode, silent);
                }
            }
            finally
            {
                if (client != null)
                {
                    EnumeratorDisposer.Call(client);
                }
            }
            // When no exception escapes, Token is set to this call's result; on the AcquireToken
            // path this repeats the StoreToken done there.
            OAuthClientTokenSetter.Invoke(this, result);
            return result;
        }
		/// <summary>
		/// Works like the other overload, except that the refreshToken argument alone decides
		/// whether to prompt, and the silent value passed to AcquireToken comes from a flag.
		/// AcquireToken still reads GetCurrentRefreshToken, so this argument only picks the branch
		/// and is never sent.
		/// </summary>
		internal ApiCredentials RequestToken(string clientId, string callbackUrl, string refreshToken)
        {
            bool authenticatingWithSecretCode = _clientSecret == null;
            if (authenticatingWithSecretCode)
            {
                CallbackUrl = ApiGateway.RequestToken(clientId);
            }
            else
            {
                CallbackUrl = callbackUrl;
            }
            var token = ResultHolder.Result;
            long? requestLimit = null;
            TimeSpan? timeout = null;
            NullableLongResetter.ResetNullableLong(ref requestLimit);
            TimeSpanResetter.ResetTimeout(ref timeout);
			var client = ApiGateway.CreateClient(
				_logger, null, requestLimit, _useRetry, FeatureFlags.Get(64180) != 0, timeout
			);
			try
            {
                if (StringNullOrEmptyChecker.Invoke(refreshToken))
                {
                    var url = ThreeValueFormatter.Invoke(
						StringTable2.Get(237031), HttpClientBaseAddressReader.Call(client), _clientId,
						ValueEncoder.Invoke(OAuthClientCallbackUrlReader.Invoke(this))
					);
					Exception exception = ExceptionHolder.Error;
					var thread = ThreadFactory.Invoke(delegate
					{
						try
						{
							int[] ports = IntArrayFactory.Create(FeatureFlags.Get(87692));
							ports[FeatureFlags.Get(87696)] = FeatureFlags.Get(87700);
							using (CallbackServer callbackServer = new CallbackServer(url, HandleRedirect, ports, FeatureFlags.Get(87704)))
							{
								DialogShower.Call(callbackServer);
							}
						}
						catch (Exception ex)
						{
							exception = ex;
						}
					});
                    ApartmentStateSetter.Call(thread, (ApartmentState)FeatureFlags.Get(64184));
                    ThreadStarter.Call(thread);
                    ThreadJoiner.Call(thread);
                    if (exception != null)
                    {
                        throw exception;
                    }
                    token = authenticatingWithSecretCode ? ExchangeToken(AuthenticationCode, DefaultPath.Value) : RefreshAccessToken(AuthenticationCode);
                }
                else
                {
                    token = AcquireToken(authenticatingWithSecretCode, FeatureFlags.Get(64188) != 0);
                }
            }
            finally
            {
                if (client != null)
                {
                    EnumeratorDisposer.Call(client);
                }
            }
            OAuthClientTokenSetter.Invoke(this, token);
            return token;
        }
        /// <summary>
        /// Exchanges either an authorization code or a refresh token through SingleInstanceGuard; a
        /// non-empty code wins. For example, code "abc" calls DeserializeToken with the code and no
        /// refresh token, while a null or empty code sends the refresh token instead.
        /// </summary>
        private ApiCredentials ExchangeToken(string code, string refreshToken)
        {
            try
            {
                // This Guid string is passed to every Transform and to DeserializeToken in the
                // call, so the inputs and the returned tokens are transformed with one shared
                // value.
                Guid codeVerifierGuid = InstanceHolder1053.Invoke();
				string CodeVerifierString = codeVerifierGuid.ToString();
				ServiceContext context = ServiceHolder.Current;
				string text = SingleInstanceGuard.Transform(_clientId, CodeVerifierString, FeatureFlags.Get(64192) != 0, FeatureFlags.Get(64196) != 0);
				code = SingleInstanceGuard.Transform(code, CodeVerifierString, FeatureFlags.Get(64200) != 0, FeatureFlags.Get(64204) != 0);
				refreshToken = SingleInstanceGuard.Transform(refreshToken, CodeVerifierString, FeatureFlags.Get(64208) != 0, FeatureFlags.Get(64212) != 0);
				if (!StringNullOrEmptyChecker.Invoke(code))
                {
                    context = SingleInstanceGuard.DeserializeToken(text, null, code, CodeVerifierString, _useRetry);
                }
                else
                {
                    context = SingleInstanceGuard.DeserializeToken(text, refreshToken, null, CodeVerifierString, _useRetry);
                }
				// Fields are copied one by one from the context; the access and refresh tokens
				// pass back through Transform with the same Guid string.
				ApiCredentials credentials = new ApiCredentials();
				ApiCredentialsAccessTokenSetter.Call(credentials, SingleInstanceGuard.Transform(ServiceContextAccessTokenReader.Call(context), CodeVerifierString, FeatureFlags.Get(64216) != 0, FeatureFlags.Get(64220) != 0));
				CredentialWriter.Call(credentials, SingleInstanceGuard.Transform(ServiceRefreshTokenReader.Call(context), CodeVerifierString, FeatureFlags.Get(64224) != 0, FeatureFlags.Get(64228) != 0));
				int? optionalValue = ServiceContextExpiresInReader.Call(context);
				ApiCredentialsExpiresInSetter.Call(credentials, NullableIntValueReader.Invoke(ref optionalValue));
				CredentialsTokenTypeSetter.Call(credentials, ServiceContextTokenTypeReader.Call(context));
				ApiCredentialsCreatedAtSetter.Call(credentials, ServiceContextCreatedAtReader.Call(context));
				ApiCredentials result = credentials;
                // The callback is read once into a local, so a change to RefreshTokenCallback
                // between the check and the call cannot turn it null.
                Action<string> action = OAuthClientRefreshTokenCallbackReader.Invoke(this);
                if (action != null)
                {
                    StringCallbackInvoker.Call(action, ApiCredentialsRefreshTokenReader.Call(result));
                }
                return result;
            }
            catch (Exception ex)
            {
                // Logs the serialized exception, then rethrows with throw; so callers still
                // receive the original exception.
                InfoLogger.Call(_logger, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(237169), JsonSerializer3.Invoke(ex)));
                throw;
            }
        }
        /// <summary>
        /// Sends a form-encoded token request: grant type, client id and unwrapped client secret
        /// first, then the caller's parameters. The result is returned but not stored in Token;
        /// callers store it.
        /// </summary>
        private ApiCredentials PostTokenRequest(string grantType, Dictionary<string, string> parameters)
        {
            try
            {
                var result = ResultHolder.Result;
                var dictionary = StringMapFactory.Invoke();
                DictionaryWriter2.Call(dictionary, StringTable2.Get(220445), grantType);
                DictionaryWriter2.Call(dictionary, StringTable2.Get(220098), _clientId);
                DictionaryWriter2.Call(dictionary, StringTable2.Get(220466), IntegrationBuilder.ToUnsecureString(_clientSecret));
                // An entry is copied only when its empty check, taken as 0 or 1, equals the
                // configured flag value.
                IEnumerator<KeyValuePair<string, string>> enumerator = SequenceEnumeratorSource.Call(parameters.Where(
					(KeyValuePair<string, string> entry) =>
						(StringNullOrEmptyChecker.Invoke(KeyValuePairValueReader.Invoke(ref entry)) ? 1 : 0) == FeatureFlags.Get(87672)
				));
                // The enumerator is walked by hand and disposed in finally, even if a write
                // throws.
                try
                {
                    while (EnumeratorMoveNext2.Call(enumerator))
                    {
                        KeyValuePair<string, string> current = EnumeratorCurrentItemReader.Invoke(enumerator);
                        DictionaryWriter2.Call(dictionary, PairKeyReader.Invoke(ref current), KeyValuePairValueReader.Invoke(ref current));
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        EnumeratorDisposer.Call(enumerator);
                    }
                }
				FormUrlEncodedContent content = FormContentFactory.Invoke(dictionary);
				InfoFormatWriter.Call(_logger, StringTable2.Get(237208), grantType);
                long? requestLimit = null;
                TimeSpan? timeout = null;
                NullableLongResetter.ResetNullableLong(ref requestLimit);
                TimeSpanResetter.ResetTimeout(ref timeout);
                // The client is built with this instance's current token. SendWithRetry receives
                // IsSuccessResponse to judge responses and OnRequestFailed, which always throws,
                // so if it is invoked the failure ends in the catch below instead of reaching
                // Deserialize.
                string responseJson = ApiGateway.SendWithRetry(ApiGateway.CreateClient(_logger, ClientTokenReader.Invoke(this), requestLimit, _useRetry, FeatureFlags.Get(64232) != 0, timeout), _logger, StringTable2.Get(133338), StringTable2.Get(131460), content, IsSuccessResponse, OnRequestFailed);
				result = JavaScriptSerializerFactory.Invoke().Deserialize<ApiCredentials>(responseJson);
                Action<string> action = OAuthClientRefreshTokenCallbackReader.Invoke(this);
                if (action != null)
                {
                    StringCallbackInvoker.Call(action, ApiCredentialsRefreshTokenReader.Call(result));
                }
                return result;
            }
            catch (Exception ex)
            {
                InfoLogger.Call(_logger, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(237315), JsonSerializer3.Invoke(ex)));
                throw;
            }
        }
        /// <summary>
        /// Trades an authorization code for credentials through PostTokenRequest, sending the
        /// callback URL with the code. A null or empty code throws before any request is built.
        /// </summary>
        internal ApiCredentials RefreshAccessToken(string code)
        {
            try
            {
                if (StringNullOrEmptyChecker.Invoke(code))
                {
                    throw ExceptionFactory.Invoke(StringTable2.Get(220587));
                }
                // Despite its name, this local holds the grant type string passed as
                // PostTokenRequest's first argument.
                string clientSecret = StringTable2.Get(220648);
                Dictionary<string, string> dictionary = StringMapFactory.Invoke();
                DictionaryWriter2.Call(dictionary, StringTable2.Get(134899), code);
                DictionaryWriter2.Call(dictionary, StringTable2.Get(220685), OAuthClientCallbackUrlReader.Invoke(this));
                return PostTokenRequest(clientSecret, dictionary);
            }
            catch (Exception ex)
            {
                InfoLogger.Call(_logger, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(237340), JsonSerializer3.Invoke(ex)));
                throw;
            }
        }
        /// <summary>
        /// Refreshes credentials while holding a Mutex, so callers sharing the mutex wait for one
        /// another. When silent is false and the failure message matches one of two table strings,
        /// it falls back to the interactive flow; any other failure is logged and rethrown. The
        /// defaults make a bare call a non-silent refresh-token refresh.
        /// </summary>
        internal ApiCredentials AcquireToken(bool authenticatingWithSecretCode = false, bool silent = false)
        {
            try
            {
                var result = ResultHolder.Result;
                // The using block disposes the mutex after StoreToken and return, so the release
                // in the inner finally comes first.
                using (Mutex mutex = MutexFactory.Invoke(FeatureFlags.Get(64236) != 0, StringTable2.Get(237363)))
                {
                    try
                    {
						bool lockTaken = FeatureFlags.Get(64240) != 0;
						try
						{
							// The wait has a timeout. If it expires, lockTaken is false, nothing is
							// refreshed, and the token stays at its initial value.
							lockTaken = MutexWaiter.Call(mutex, SecondsToTimeSpanConverter.Invoke(FeatureFlags.GetValue(64244)));
						}
						catch (AbandonedMutexException)
						{
							// An abandoned mutex is logged, and lockTaken then comes from a flag
							// rather than from the wait.
							InfoLogger.Call(_logger, StringTable2.Get(237412));
							lockTaken = FeatureFlags.Get(64252) != 0;
						}
						if (lockTaken)
						{
							InfoLogger.Call(_logger, StringTable2.Get(237461));
							try
							{
								// Read once inside the lock, so every branch below uses the same
								// value.
								string currentRefreshToken = GetCurrentRefreshToken();
								if (authenticatingWithSecretCode)
								{
									// No code is passed, so ExchangeToken sends this refresh
									// token; it is not checked for emptiness on this path.
									result = ExchangeToken(null, currentRefreshToken);
								}
								else
								{
									// Logs only whether a token exists, masking it as *** instead
									// of writing it out.
									InfoLogger.Call(_logger, SingletonHolder0849.Invoke(StringTable2.Get(237490), string.IsNullOrEmpty(currentRefreshToken) ? string.Empty : "***"));
									if (StringNullOrEmptyChecker.Invoke(currentRefreshToken))
									{
										throw ExceptionFactory.Invoke(StringTable2.Get(220710));
									}
									if (_clientSecret == null)
									{
										// The fallback on the right of ?? is used only when currentRefreshToken
										// is null.
										result = ExchangeToken(null, currentRefreshToken ?? ApiCredentialsRefreshTokenReader.Call(ClientTokenReader.Invoke(this)));
									}
									else
									{
										// The same table entry serves as both the grant type and
										// the parameter key.
										string grantType = StringTable2.Get(136197);
										Dictionary<string, string> dictionary = StringMapFactory.Invoke();
										DictionaryWriter2.Call(dictionary, StringTable2.Get(136197), currentRefreshToken ?? ApiCredentialsRefreshTokenReader.Call(ClientTokenReader.Invoke(this)));
										result = PostTokenRequest(grantType, dictionary);
									}
								}
							}
							catch (Exception ex)
							{
								// Recovery runs while the mutex is still held, so other callers
								// waiting on it stay blocked until this finishes or their own wait
								// times out.
								if (!silent)
								{
									long? requestLimit = null;
									TimeSpan? timeout = null;
									NullableLongResetter.ResetNullableLong(ref requestLimit);
									TimeSpanResetter.ResetTimeout(ref timeout);
									HttpClient httpClient = ApiGateway.CreateClient(
										_logger, null, requestLimit, _useRetry, FeatureFlags.Get(64256) != 0, timeout
									);
									try
									{
										// Only a message matching one of the two table strings
										// starts the interactive flow; any other message reaches
										// the bare throw, which rethrows the original exception to
										// the outer handlers.
										if (ErrorCodeComparer.Call(ExceptionMessageGetter.Call(ex), StringTable2.Get(237535)) || ErrorCodeComparer.Call(ExceptionMessageGetter.Call(ex), StringTable2.Get(237562)))
										{
											string url = ThreeValueFormatter.Invoke(
												StringTable2.Get(237031), HttpClientBaseAddressReader.Call(httpClient),
												_clientId, ValueEncoder.Invoke(OAuthClientCallbackUrlReader.Invoke(this))
											);
											Exception exception = ExceptionHolder.Error;
											var thread = ThreadFactory.Invoke(delegate
											{
												try
												{
													int[] ports = IntArrayFactory.Create(FeatureFlags.Get(87708));
													ports[FeatureFlags.Get(87712)] = FeatureFlags.Get(87716);
													using (CallbackServer callbackServer = new CallbackServer(url, HandleRedirect, ports, FeatureFlags.Get(87720)))
													{
														DialogShower.Call(callbackServer);
													}
												}
												catch (Exception threadException)
												{
													exception = threadException;
												}
											});
											ApartmentStateSetter.Call(thread, (ApartmentState)FeatureFlags.Get(64260));
											ThreadStarter.Call(thread);
											ThreadJoiner.Call(thread);
											if (exception != null)
											{
												throw exception;
											}
											// Same exchange as in RequestToken: the code goes to
											// ExchangeToken without a client secret and to
											// RefreshAccessToken otherwise.
											result = (authenticatingWithSecretCode ? ExchangeToken(AuthenticationCode, DefaultPath.Value) : RefreshAccessToken(AuthenticationCode));
										}
										else
										{
											throw;
										}
									}
									finally
									{
										if (httpClient != null)
										{
											EnumeratorDisposer.Call(httpClient);
										}
									}
								}
								else
								{
									throw;
								}
							}
							finally
							{
								// Runs only when lockTaken is true, whether the refresh succeeded
								// or threw, so the release always pairs with a held lock.
								InfoLogger.Call(_logger, StringTable2.Get(237704));
								MutexReleaser.Call(mutex);
							}
						}
						else
						{
							InfoLogger.Call(_logger, StringTable2.Get(237753));
						}
                    }
                    catch (Exception ex)
                    {
                        // Logs only the message here; the outer catch logs the same exception
                        // again in serialized form before it reaches the caller.
                        InfoLogger.Call(_logger, ExceptionMessageGetter.Call(ex));
                        throw;
                    }
                    // Only reached when no exception escaped, including after a timeout.
                    StoreToken(result);
                    return result;
                }
            }
            catch (Exception ex)
            {
                InfoLogger.Call(_logger, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(237854), JsonSerializer3.Invoke(ex)));
                throw;
            }
        }
        /// <summary>
        /// Sets Token through OAuthClientTokenSetter, the same setter RequestToken uses.
        /// </summary>
        internal void StoreToken(ApiCredentials token)
        {
            OAuthClientTokenSetter.Invoke(this, token);
        }
        /// <summary>
        /// Success predicate handed to SendWithRetry; it returns the response's success-status
        /// reading unchanged.
        /// </summary>
        internal static bool IsSuccessResponse(HttpResponseMessage response)
        {
            return HttpResponseMessageIsSuccessStatusCodeReader.Call(response);
        }
        /// <summary>
        /// Failure hook for SendWithRetry: logs the status code, then throws with the response body
        /// in the message. That message is the text AcquireToken compares against its two known
        /// errors when the exception reaches it.
        /// </summary>
        private void OnRequestFailed(HttpResponseMessage response, string body)
        {
            InfoLogger.Call(_logger, SingletonHolder0849.Invoke(StringTable2.Get(237906), HttpResponseStatusCodeReader.Call(response).ToString()));
            throw ExceptionFactory.Invoke(SingletonHolder0849.Invoke(StringTable2.Get(238062), body));
        }
    }
}

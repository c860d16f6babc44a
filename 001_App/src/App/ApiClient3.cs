using WelvaVia.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace App
{
    /// <summary>
    /// Client for the web service that keeps an access token current and rebuilds its http client
    /// when the token changes.
    /// </summary>
    public sealed class ApiClient3
    {
        /// <summary>
        /// Logger.
        /// </summary>
        private readonly WelvaVia.Logging.Logger logger;

        private readonly string url;

        /// <summary>
        /// Flag passed on to every created http client.
        /// </summary>
        private readonly bool UseRetry;

        /// <summary>
        /// Action that is performed on every token refresh.
        /// </summary>
        private Action<string> refreshTokenCallback;

        /// <summary>
        /// Access token.
        /// </summary>
        private ApiCredentials token;

        /// <summary>
        /// Service that is responsible for authentication.
        /// </summary>
        private OAuthClient authenticationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiClient3"/> class.
        /// </summary>
        /// <param name="authenticationService">The authentication service.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="useRetry">The flag passed on to every created http client.</param>
        /// <param name="refreshTokenCallback">The action that is performed on token refresh.</param>
        public ApiClient3(OAuthClient authenticationService, WelvaVia.Logging.Logger logger, bool useRetry, Action<string> refreshTokenCallback)
        {
            this.AuthenticationService = authenticationService;
            this.logger = logger;
            // The first token is read from the authentication service at construction and may be
            // null.
            this.Token = ClientTokenReader.GetToken(authenticationService);
            this.UseRetry = useRetry;
            this.RefreshTokenCallback = refreshTokenCallback;
        }

        /// <summary>
        /// Gets or sets authentication.
        /// </summary>
        private ApiCredentials Token
        {
            get => this.token;
            set => this.token = value;
        }

        /// <summary>
        /// Gets or sets the authentication service.
        /// </summary>
        internal OAuthClient AuthenticationService
        {
            get { return this.authenticationService; }
            set { this.authenticationService = value; }
        }

        /// <summary>
        /// Gets or sets an action to be done on every token refresh.
        /// </summary>
        private Action<string> RefreshTokenCallback
        {
            get { return this.refreshTokenCallback; }
            set { this.refreshTokenCallback = value; }
        }

        /// <summary>
        /// Helper method for sending an Http request.
        /// </summary>
        /// <typeparam name="T">Type of result.</typeparam>
        /// <param name="httpClient">The http client.</param>
        /// <param name="method">Http method.</param>
        /// <param name="relativeUri">Uri without base.</param>
        /// <param name="queryParameters">Query parameters.</param>
        /// <param name="content">Request content.</param>
        /// <param name="isSuccess">Delegate for determining the success of the request.</param>
        /// <param name="onError">Delegate for handling errors.</param>
        /// <returns>Deserialized json.</returns>
        internal T SendRequest<T>(
            HttpClient httpClient,
            string method,
            string relativeUri,
            Dictionary<string, string> queryParameters = null,
            HttpContent content = null,
            Predicate<HttpResponseMessage> isSuccess = null,
            Action<HttpResponseMessage, string> onError = null)
        {
            long? limit = default(long?);
            TimeSpan? timeout = default(TimeSpan?);
            try
            {
                // With no token, the expiry check and renewal are skipped and the passed client is
                // used as is.
                if (this.Token != null)
                {
                    if (this.Token.IsExpired())
                    {
                        InfoLogger.Log(this.logger, StringTable2.Get(226833));
                        // An expired token is renewed before sending, and a new http client is
                        // built so the request carries the new token.
                        this.Token = this.AuthenticationService.AcquireToken(FeatureFlags.Get(63220) != 0, FeatureFlags.Get(63224) != 0);
                        // limit and timeout are reset before each client creation so the new
                        // client is built from the values those resetters set.
                        NullableLongResetter.ResetNullableLong(ref limit);
                        TimeSpanResetter.ResetTimeout(ref timeout);
                        httpClient = ApiGateway.CreateClient(this.logger, this.Token, limit, this.UseRetry, FeatureFlags.Get(63228) != 0, timeout);
                    }
                }

                if (isSuccess == null)
                {
                    isSuccess = (HttpResponseMessage response) => HttpResponseMessageIsSuccessStatusCodeReader.IsSuccess(response);
                }

                // By default a failed response throws through ThrowResponseError, which lets the
                // retry below see it.
                onError = onError ?? new Action<HttpResponseMessage, string>(ApiClient3.ThrowResponseError<T>);
                InfoLogger.Log(this.logger, FourStringConcatenator.Concat(StringTable2.Get(226958), method, StringTable2.Get(18526), relativeUri));
                var responseText = string.Empty;
                // The address is built once so the retry sends exactly the same request.
                var requestUri = BuildUri(relativeUri, queryParameters);
                // The client held here is disposed in finally whether the first send succeeds or
                // fails; a client created for the retry is not the one disposed there.
                var originalClient = httpClient;
                try
                {
                    responseText = ApiGateway.SendWithRetry(httpClient, this.logger, method, requestUri, content, isSuccess, onError);
                }
                catch (ProcoreResponseException)
                {
                    ObjectWarningLogger.Log(this.logger, StringTable2.Get(226977));
                    this.Token = this.AuthenticationService.AcquireToken(FeatureFlags.Get(63232) != 0, FeatureFlags.Get(63236) != 0);
                    NullableLongResetter.ResetNullableLong(ref limit);
                    TimeSpanResetter.ResetTimeout(ref timeout);
                    httpClient = ApiGateway.CreateClient(this.logger, this.Token, limit, this.UseRetry, FeatureFlags.Get(63240) != 0, timeout);
                    // Logs whether renewal produced a token, since the retry still runs when it is
                    // null.
                    InfoLogger.Log(this.logger, SingletonHolder0849.Concat(StringTable2.Get(227113), this.Token != null ? StringTable2.Get(218623) : StringTable2.Get(15723)));
                    responseText = ApiGateway.SendWithRetry(httpClient, this.logger, method, requestUri, content, isSuccess, onError);
                }
                finally
                {
                    if (originalClient != null)
                    {
                        EnumeratorDisposer.Dispose(originalClient);
                    }
                }

                // The response body is read as JSON into T; an empty body gives default(T).
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(responseText);
            }
            catch (Exception exception)
            {
                // Every failure is logged with the serialized exception and then rethrown with its
                // stack trace kept.
                InfoLogger.Log(this.logger, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(227233), JsonSerializer3.Serialize(exception)));
                throw;
            }
        }

        /// <summary>
        /// Returns provided <paramref name="relativeUri"/> with querystring parameters.
        /// </summary>
        /// <param name="relativeUri">Uri without base.</param>
        /// <param name="queryParameters">Query parameters.</param>
        /// <returns>String with provided uri and querystring parameters.</returns>
        private static string BuildUri(string relativeUri, Dictionary<string, string> queryParameters)
        {
            // Without parameters the relative address is returned unchanged, with no query
            // separator added.
            if (queryParameters == null)
            {
                return relativeUri;
            }

            // Each value is encoded; keys are inserted as they are, so they must already be valid
            // in a query string.
            var parameters = queryParameters.Select(parameter => InstanceHolder1332.Format(StringTable2.Get(319874), PairKeyReader.GetKey(ref parameter), ValueEncoder.Encode(KeyValuePairValueReader.GetValue(ref parameter))));
            return InstanceHolder1332.Format(StringTable2.Get(222741), relativeUri, StringSequenceJoiner.Join(StringTable2.Get(79750), parameters));
        }

        /// <summary>
        /// Throws an exception that describes the failed response.
        /// </summary>
        /// <typeparam name="T">Type of the expected result.</typeparam>
        /// <param name="response">The failed response.</param>
        /// <param name="responseText">The response text.</param>
        /// <exception cref="ArgumentException">Always thrown.</exception>
        internal static void ThrowResponseError<T>(HttpResponseMessage response, string responseText)
        {
            // One status code, selected by a value from FeatureFlags, gets its own fixed message;
            // all others include the response text.
            if ((int)HttpResponseStatusCodeReader.GetStatusCode(response) == FeatureFlags.Get(63244))
            {
                throw ExceptionFactory.Create(StringTable2.Get(227250));
            }

            throw ExceptionFactory.Create(SingletonHolder0849.Concat(StringTable2.Get(227359), responseText));
        }
    }
}

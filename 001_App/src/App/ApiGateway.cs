using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// Utility class providing common methods for making HTTP requests to the Procore API with rate limit handling.
    /// </summary>
    internal sealed class ApiGateway
    {
        #region Constants

        /// <summary>
        /// URL for the sandbox Procore API.
        /// </summary>
        internal const string SandboxBaseUrl = "https://sandbox.procore.com/";

        /// <summary>
        /// URL for the standard Procore API.
        /// </summary>
        internal const string ProductionBaseUrl = "https://api.procore.com/";

        private const string SyncApiBaseUrl = "https://api-sync.sync-production.example";

        /// <summary>
        /// Address of the service from the program's settings (PROCORE_BASE_URL), for example a
        /// stand-in on loopback; when unset the production or sandbox address is used.
        /// </summary>
        internal static string BaseAddressSetting = ConfigurationManager.AppSettings["PROCORE_BASE_URL"];

        /// <summary>
        /// Default timeout for HTTP clients (30 minutes).
        /// </summary>
        internal static TimeSpan DefaultTimeout = TimeSpan.FromMinutes(30);

        #endregion

        /// <summary>
        /// Method to make an HTTP request with content, throttle when rate limited and process the response
        /// </summary>
        /// <param name="client">The HTTP client</param>
        /// <param name="logger">The logger</param>
        /// <param name="method">The HTTP method</param>
        /// <param name="endpoint">The endpoint relative to the base address</param>
        /// <param name="content">The HTTP content</param>
        /// <param name="isSuccess">The condition that indicates a success</param>
        /// <param name="onError">The method to process an unsuccessful response</param>
        public static string SendWithRetry(HttpClient client, Logger logger, string method, string endpoint, HttpContent content, Predicate<HttpResponseMessage> isSuccess, Action<HttpResponseMessage, string> onError)
        {
            // These are declared outside the try so that TryGetValues can fill them. They stay
            // null when the headers are absent.
            IEnumerable<string> remainingValues = null;
            IEnumerable<string> resetValues = null;

            // Initialize the result
            string result = string.Empty;

            // Start the stopwatch
            Stopwatch stopwatch = new Stopwatch();
            // Starts timing before the request is sent, so the trace covers the whole send,
            // including reading the response.
            stopwatch.Start();
            try
            {
                // Normalize the method
                string normalizedMethod = method.ToUpper();
                // Handle the type of request
                HttpResponseMessage response;
                // Comparison happens after upper-casing, so the method name is matched regardless
                // of the caller's casing. Any unrecognised method throws before a request is sent.
                if (normalizedMethod == StringTable.Get(218757))
                {
                    // Make the request
                    response = client.GetAsync(endpoint).GetAwaiter().GetResult();
                }
                else if (normalizedMethod == "POST")
                {
                    // Make the request
                    response = client.PostAsync(endpoint, content).GetAwaiter().GetResult();
                }
                else if (normalizedMethod == "DELETE")
                {
                    // Make the request
                    response = client.DeleteAsync(endpoint).GetAwaiter().GetResult();
                }
                else if (normalizedMethod == "PATCH")
                {
                    // Create a request message
                    HttpRequestMessage httpRequestMessage = new HttpRequestMessage();

                    // Set the content
                    httpRequestMessage.Content = content;
                    // Set the method
                    httpRequestMessage.Method = new HttpMethod(method);
                    // Set the URI
                    httpRequestMessage.RequestUri = new Uri(string.Format(StringTable.Get(126640), client.BaseAddress, endpoint));

                    // Make the request
                    response = client.SendAsync(httpRequestMessage).GetAwaiter().GetResult();
                }
                else
                {
                    // Thrown for unsupported methods. The finally block still logs the elapsed
                    // time and disposes the client.
                    throw new InvalidOperationException(StringTable.Get(227417));
                }
                // Check the remaining requests of the rate limit
                if (response.Headers.TryGetValues(StringTable.Get(227476), out remainingValues))
                {
                    // Only the first header value counts. A value that is not an integer makes
                    // int.Parse throw, and the request is not retried.
                    int remaining = int.Parse(remainingValues.First());
                    if (remaining == 0)
                    {
                        // Declare a value for the delay in seconds
                        long delay = ConstantTable.Get(63248);

                        if (response.Headers.TryGetValues(StringTable.Get(227521), out resetValues))
                        {
                            // Wait until the reset time
                            long resetTime = long.Parse(resetValues.First());
                            DateTimeOffset now = DateTimeOffset.UtcNow;
                            // The reset header is read as Unix seconds, so the delay is the number
                            // of seconds still left until the reset. For example, a reset at 1000
                            // read at 990 gives a delay of 10.
                            delay = resetTime - now.ToUnixTimeSeconds();
                        }
                        // The retry runs inside this try, so this call's finally block runs only
                        // after the retried request has completed. The logged time for the outer
                        // call therefore includes the wait and every retry.
                        return RetryAfterDelay(client, logger, method, endpoint, content, isSuccess, onError, delay);
                    }
                    // Warns only when few requests remain and the count is a multiple of the step,
                    // which keeps the log from getting a warning on every request.
                    if (remaining <= ConstantTable.Get(63252) && remaining % ConstantTable.Get(63256) == 0)
                    {
                        logger.Warn(string.Format("Request reached the max retries of {0}", remaining));
                    }
                }
                // Get the contents of the response
                string responseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                // Successful responses skip the markup check entirely, even when their body begins
                // like markup.
                if (!response.IsSuccessStatusCode)
                {
                    // A failed response whose body begins like markup is raised as an exception
                    // rather than passed to onError. Only bodies that do not match this reach the
                    // caller's error handling.
                    if (responseContent.StartsWith("<") || responseContent.StartsWith(StringTable.Get(227793)))
                    {
                        // Throw an exception that contains the content of the response
                        throw new ProcoreResponseException(responseContent);
                    }
                }
                // If the response is not a success, process it
                if (!isSuccess(response))
                {
                    // Process the response
                    onError(response, responseContent);
                }
                // Return the content
                result = responseContent;
            }
            finally
            {
                // Stop the stopwatch
                stopwatch.Stop();
                // Log the time in the trace
                logger.DebugFormat(StringTable.Get(227820), endpoint, method, stopwatch.ElapsedMilliseconds);
                // Dispose of the client
                client.Dispose();
            }
            // This is reached only on the path without a retry. The retry path returns its result
            // directly.
            return result;
        }

        private static string RetryAfterDelay(HttpClient client, Logger logger, string method, string endpoint, HttpContent content, Predicate<HttpResponseMessage> isSuccess, Action<HttpResponseMessage, string> onError, long delay)
        {
            SendState state = new SendState();
            state.DelayMs = delay;
            state.Client = client;
            state.Logger = logger;
            // The method string is carried in the field named Url and passed back as the method
            // argument when the request is retried.
            state.Url = method;
            state.Endpoint = endpoint;
            state.Content = content;
            state.IsSuccess = isSuccess;
            state.OnError = onError;
            // Log a warning about the retry
            state.Logger.Warn(string.Format("Request has been rate limited and will be throttled accordingly and retried automatically after {0} second(s).", state.DelayMs));
            // Wait for the time duration to pass and retry
            Task<string> retryTask = Task.Run(() => state.RunSendAsync());
            string response = string.Empty;
            try
            {
                // Blocks the calling thread until the delayed retry finishes. Exceptions from the
                // retry are rethrown here unchanged.
                response = retryTask.GetAwaiter().GetResult();
            }
            catch (Exception)
            {
                throw;
            }
            // Return the response
            return response;
        }

        /// <summary>
        /// Method to make an HTTP request without content and return the response
        /// </summary>
        /// <param name="client">The HTTP client</param>
        /// <param name="logger">The logger</param>
        /// <param name="method">The HTTP method</param>
        /// <param name="endpoint">The endpoint relative to the base address</param>
        public static HttpResponseMessage ExecuteRequest(HttpClient client, Logger logger, string method, string endpoint)
        {
            // Start the stopwatch
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            HttpResponseMessage response;
            try
            {
                // This copy lets the inner finally dispose the client even when the request itself
                // throws.
                HttpClient httpClient = client;
                try
                {
                    // Normalize the method
                    string normalizedMethod = method.ToUpper();
                    // Handle the type of request
                    if (normalizedMethod == StringTable.Get(218757))
                    {
                        // Make the request
                        response = client.GetAsync(endpoint).GetAwaiter().GetResult();
                    }
                    else if (normalizedMethod == "POST")
                    {
                        // Make the request
                        response = client.PostAsync(endpoint, EmptyContent.Instance).GetAwaiter().GetResult();
                    }
                    else if (normalizedMethod == "DELETE")
                    {
                        // Make the request
                        response = client.DeleteAsync(endpoint).GetAwaiter().GetResult();
                    }
                    else if (normalizedMethod == "PATCH")
                    {
                        // Create a request message
                        HttpRequestMessage httpRequestMessage = new HttpRequestMessage();

                        // Set the content
                        httpRequestMessage.Content = EmptyContent.Instance;
                        // Set the method
                        httpRequestMessage.Method = new HttpMethod(method);
                        // Set the URI
                        httpRequestMessage.RequestUri = new Uri(string.Format(StringTable.Get(126640), client.BaseAddress, endpoint));

                        // Make the request
                        response = client.SendAsync(httpRequestMessage).GetAwaiter().GetResult();
                    }
                    else
                    {
                        throw new InvalidOperationException(StringTable.Get(227417));
                    }
                    // Determine if the status code lies in the expected range
                    int statusCode = (int)response.StatusCode;
                    // Below the first bound, the result is a single fixed flag. At or above it, a
                    // status counts as expected only while it stays below the second bound. An
                    // expected failing status is returned to the caller without its body being
                    // read.
                    bool isExpectedStatus = statusCode < ConstantTable.Get(63260) ? ConstantTable.Get(63268) != 0 : statusCode < ConstantTable.Get(63264);
                    if (!response.IsSuccessStatusCode
                      && !isExpectedStatus)
                    {
                        // Get the contents of the response
                        string responseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        // Only failures whose body starts with '<' throw. Any other failed
                        // response is returned as it is, for the caller to inspect.
                        if (responseContent.StartsWith("<"))
                        {
                            // Throw an exception that contains the content of the response
                            throw new ProcoreResponseException(responseContent);
                        }
                    }
                }
                finally
                {
                    // The client is disposed before the response is returned, so each client can
                    // serve only one call here.
                    httpClient?.Dispose();
                }
            }
            finally
            {
                // Stop the stopwatch
                stopwatch.Stop();
                // Log the time in the trace
                logger.DebugFormat(StringTable.Get(227820), endpoint, method, stopwatch.ElapsedMilliseconds);
            }
            // Return the response
            return response;
        }

        /// <summary>
        /// Creates an HTTP client with any needed default headers
        /// </summary>
        /// <param name="logger">Logger to use when working with the http client</param>
        /// <param name="options">Options used to set the default headers of the client</param>
        /// <param name="clientId">The client ID to send with each request</param>
        /// <param name="sandbox">If the sandbox URL should be used</param>
        /// <param name="followRedirects">Whether the client should follow redirects</param>
        /// <param name="timeout">The timeout of the client</param>
        /// <returns>The configured HTTP client</returns>
        internal static HttpClient CreateClient(Logger logger, ApiCredentials options = null, long? clientId = null, bool sandbox = false, bool followRedirects = true, TimeSpan? timeout = null)
        {
            // Normalize the base address
            string addr = !string.IsNullOrEmpty(BaseAddressSetting) ? BaseAddressSetting : sandbox ? "https://sandbox.procore.com/" : "https://api.procore.com/";
            // Logs which base address the client will target, which depends on the sandbox flag.
            logger.InfoFormat("Creating HttpClient for {addr} using ...", addr);
            // Setup an HttpClientHandler
            var handler = new HttpClientHandler();
            // Set the SSL protocols
            handler.SslProtocols = SslProtocols.Tls12 | SslProtocols.Tls13;
            // Set the redirect flag
            handler.AllowAutoRedirect = followRedirects;
            // Create an HttpClient with the handler
            var client = new HttpClient(handler);
            // Set the default base address
            client.BaseAddress = new Uri(addr);
            // Set the timeout, falling back to the default
            client.Timeout = timeout ?? ApiGateway.DefaultTimeout;
            // If options are provided, apply them to the client
            if (options != null)
                ApiGateway.ConfigureClient(options, client);
            // Validate if the client ID is provided
            if (clientId != null)
                // Set the custom header for the client ID
                client.DefaultRequestHeaders.Add("TALNELIA-CLIENT-ID", clientId.ToString());
            return client;
        }

        /// <summary>
        /// Adds the caller identifier header and the user agent. Calling this twice on the same
        /// client adds the headers twice.
        /// </summary>
        internal static void ConfigureClient(ApiCredentials options, HttpClient client)
        {
            // Add the callers id
            client.DefaultRequestHeaders.Add("X-U", "jaldavex-sync");
            // Set the user agent
            client.DefaultRequestHeaders.UserAgent.ParseAdd(string.Concat(options.ApplicationName, '-', options.ApplicationVersion.Substring(0, options.ApplicationVersion.LastIndexOf('.'))));
        }

        internal static TimeSpan RequestTimeout
        {
            get
            {
                int seconds;
                if (int.TryParse(ConfigurationManager.AppSettings["HTTP_REQUEST_TIMEOUT_IN_SECONDS_SIZE"], out seconds))
                {
                    // Only a configured value inside the allowed range is used. A missing,
                    // non-numeric or out-of-range value falls through to the default below.
                    if (seconds >= ConstantTable.Get(63280) && seconds <= ConstantTable.Get(63284))
                    {
                        return TimeSpan.FromSeconds(seconds);
                    }
                }
                // This is the default timeout used when the setting is unusable.
                return TimeSpan.FromSeconds(ConstantTable.GetDouble(63288));
            }
        }

        internal static string RequestToken(string email)
        {
            // Create an http client
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(StringTable.Get(131590));
            // Send the request
            HttpResponseMessage response = client.GetAsync(string.Format("https://api.procore.com/password/reset?email={0}", email)).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
            else
            {
                string error = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                // Reports the failing body to the caller in the exception message.
                throw new InvalidOperationException(string.Format("The request to reset the password failed: {0}", error));
            }
        }

        internal static string PostJson(string json)
        {
            // Create a new StringContent object
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            // Create an http client
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(StringTable.Get(131590));
            // Disposes the client once the response has been read. EnsureSuccessStatusCode throws
            // on any non-success status, and the client is disposed in that case too.
            using (client)
            {
                // An absolute URL is used here, so the base address set above has no effect on
                // this request.
                HttpResponseMessage response = client.PostAsync("https://api.procore.com/password/reset", content).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// This object holds everything needed to repeat a send after the rate-limit delay, so the
        /// retry can run on the thread pool.
        /// </summary>
        private sealed class SendState
        {
            /// <summary>
            /// The value is treated as seconds until it is scaled in RunSendAsync.
            /// </summary>
            public long DelayMs;
            public HttpClient Client;
            public Logger Logger;
            public string Url;
            public string Endpoint;
            public HttpContent Content;
            public Predicate<HttpResponseMessage> IsSuccess;
            public Action<HttpResponseMessage, string> OnError;

            internal async Task<string> RunSendAsync()
            {
                // Wait for the rate limit to reset
                await Task.Delay(Convert.ToInt32(DelayMs + ConstantTable.Get(90876)) * ConstantTable.Get(90880));
                // Retry the request
                return ApiGateway.SendWithRetry(Client, Logger, Url, Endpoint, Content, IsSuccess, OnError);
            }
        }
    }
}

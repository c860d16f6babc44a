using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Text;
using System.Threading.Tasks;
using WelvaVia.Logging;

namespace App
{
    internal sealed class SyncApi
    {
        #region Fields

        private static string _workspace;
        private const string _CloudServiceUrl = "https://api-sync.sync-production.example";

        internal static string ServiceHost = "";
        internal static TimeSpan Timeout = new TimeSpan(0,3,0);
        internal static TimeSpan RetryDelay = new TimeSpan(0,1,0);

        #endregion

        #region Properties

        public static string ActiveHost
        {
            get
            {
                if (!string.IsNullOrEmpty(_workspace))
                    return string.Concat(ServiceHost, StringTable.Get(33653), _workspace);

                return ServiceHost;
            }
        }
        #endregion

        #region Methods

        internal static void Initialize( string url )
        {
            if( string.IsNullOrEmpty( url ) )
                throw new ArgumentException(StringTable.Get(298580), StringTable.Get(293388));

            Uri uri  = new Uri( url );
            ServiceHost = string.Concat(uri.Scheme, StringTable.Get(208108), uri.Host);
            string path = uri.PathAndQuery;
            char[] separator = new char[1];
            separator[0] = '/';
            string trimmed = path.TrimStart(separator);
            char[] querySeparator = new char[1];
            querySeparator[0] = '?';
            _workspace = trimmed.TrimEnd(querySeparator);
        }

        public static string TransformValue(string value)
        {
            string original = value;
            char[] separator = new char[1];
            separator[0] = '/';
            value = original.TrimStart(separator);
            if (!string.IsNullOrEmpty(_workspace))
            {
                return string.Concat(_workspace, StringTable.Get(33653), value);
            }

            return value;
        }

        public static string SendWithRetry(HttpClient client, Logger logger, string method, string endpoint, HttpContent content, Predicate<HttpResponseMessage> isSuccess, Action<HttpResponseMessage, string> onFailure)
        {
            string returnValue = string.Empty;
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            try
            {
                string verb = method.ToUpperInvariant();
                HttpResponseMessage response;
                if (verb == StringTable.Get(218757))
                {
                    response = client.GetAsync(endpoint).GetAwaiter().GetResult();
                }
                else if (verb == StringTable.Get(133338))
                {
                    response = client.PostAsync(endpoint, content).GetAwaiter().GetResult();
                }
                else if (verb == StringTable.Get(221490))
                {
                    response = client.DeleteAsync(endpoint).GetAwaiter().GetResult();
                }
                else if (verb == StringTable.Get(227406))
                {
                    HttpRequestMessage request = new HttpRequestMessage();
                    request.Content = content;
                    request.Method = new HttpMethod(method);
                    request.RequestUri = new Uri(string.Format(StringTable.Get(126640), client.BaseAddress, endpoint));
                    response = client.SendAsync(request).GetAwaiter().GetResult();
                }
                else
                {
                    throw new Exception(StringTable.Get(227417));
                }

                long retryAfter = GetRetryAfterMilliseconds(response, logger);
                if (retryAfter > ConstantTable.Get(75580))
                {
                    return RetryAfterDelay(client, logger, method, endpoint, content, isSuccess, onFailure, retryAfter);
                }

                string responseString = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                if (!isSuccess(response))
                {
                    onFailure(response, responseString);
                }

                returnValue = responseString;
            }
            finally
            {
                stopwatch.Stop();

                logger.Debug(StringTable.Get(298653), endpoint, method, stopwatch.Elapsed);

                client.Dispose();
            }
            return returnValue;
        }

        public static long GetRetryAfterMilliseconds(HttpResponseMessage response, Logger logger)
        {
            IEnumerable<string> headerValues;
            if (response.Headers.TryGetValues(StringTable.Get(293508), out headerValues))
            {
                if (Enumerable.First(headerValues).StartsWith(StringTable.Get(293549), StringComparison.OrdinalIgnoreCase))
                {
                    long retryAfter = 0L;
                    IEnumerable<string> retryValues;
                    if (response.Headers.TryGetValues(StringTable.Get(293602), out retryValues))
                    {
                        retryAfter = long.Parse(Enumerable.First(retryValues));
                    }
                    long detailValue = 0L;
                    IEnumerable<string> detailValues;
                    if (response.Headers.TryGetValues(StringTable.Get(293625), out detailValues))
                    {
                        detailValue = long.Parse(Enumerable.First(detailValues));
                    }
                    long totalValue = 0L;
                    IEnumerable<string> totalValues;
                    if (response.Headers.TryGetValues(StringTable.Get(293678), out totalValues))
                    {
                        totalValue = long.Parse(Enumerable.First(totalValues));
                    }
                    logger.Debug(string.Format(StringTable.Get(293729), retryAfter));
                    logger.Trace(string.Format(StringTable.Get(293828), detailValue, totalValue));
                    return retryAfter;
                }
            }
            return 0L;
        }

        private static string RetryAfterDelay(HttpClient client, Logger logger, string method, string endpoint, HttpContent content, Predicate<HttpResponseMessage> isSuccess, Action<HttpResponseMessage, string> onFailure, long delay)
        {
            logger.Debug(string.Format(StringTable.Get(298752), delay));
            Task<string> task = Task.Run(async () =>
            {
                await Task.Delay(Convert.ToInt32(delay + ConstantTable.Get(91044)) * ConstantTable.Get(91048));
                return SendWithRetry(client, logger, method, endpoint, content, isSuccess, onFailure);
            });
            string returnVal = string.Empty;
            try
            {
                returnVal = task.GetAwaiter().GetResult();
            }
            catch (Exception)
            {
                throw;
            }
            return returnVal;
        }

        internal static HttpClient CreateClient(Logger logger, OAuthToken bearerToken = null, string baseUrl = null)
        {
            string url = baseUrl;
            if (baseUrl == null)
            {
                url = ServiceHost;
            }
            logger.Debug(StringTable.Get(298932), url);

            HttpClientHandler handler = new HttpClientHandler();
            handler.SslProtocols = SslProtocols.Tls12;
            handler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            HttpClient httpClient = new HttpClient(handler);
            httpClient.BaseAddress = new Uri(url);
            httpClient.Timeout = Timeout;
            if (bearerToken != null)
            {
                AddAuthorization(bearerToken, httpClient);
            }
            return httpClient;
        }

        private static void AddAuthorization(OAuthToken token, HttpClient client)
        {
            client.DefaultRequestHeaders.Remove(StringTable.Get(131542));
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(new CultureInfo(StringTable.Get(200473), false).TextInfo.ToTitleCase(token.TokenType), token.AccessToken);
        }

        internal static string GetResponseText(string query)
        {
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(StringTable.Get(131590));
            HttpResponseMessage response = client.GetAsync(string.Concat(StringTable.Get(131683), query)).GetAwaiter().GetResult();
            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
            string error = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            throw new Exception(string.Concat(StringTable.Get(131746), error));
        }

        internal static string PostJson(string json)
        {
            StringContent content = new StringContent(json, Encoding.UTF8, StringTable.Get(113697));
            using (HttpClient client = new HttpClient { BaseAddress = new Uri(StringTable.Get(131590)) })
            {
                HttpResponseMessage response = client.PostAsync(StringTable.Get(299003), content).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }

        internal static string PostForm(string url, string token, FormUrlEncodedContent content)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.BaseAddress = new Uri(url);
                    client.Timeout = Timeout;
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(StringTable.Get(299032), token);
                    HttpResponseMessage response = client.PostAsync(url, content).GetAwaiter().GetResult();
                    response.EnsureSuccessStatusCode();
                    return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
            }
            catch (HttpRequestException ex)
            {
                throw new Exception(string.Concat(StringTable.Get(299043), ex.Message), ex);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Concat(StringTable.Get(299146), ex.Message), ex);
            }
        }
        #endregion Methods
    }
}

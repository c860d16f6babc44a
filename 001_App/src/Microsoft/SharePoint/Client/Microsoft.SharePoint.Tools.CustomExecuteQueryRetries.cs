/*
 * Wraps SharePoint client calls so that an HTTP 429 or 503 response causes a sleep and a retry, up
 * to MaxRetries attempts. ExecuteQueryWithIncrementalRetry extends a ClientRuntimeContext. It runs
 * ExecuteQuery, and on a throttling WebException it takes a request wrapper from the exception's
 * Data and replays it through RetryQuery on the next pass. ExecuteWithRetry runs any delegate that
 * returns a File and hands the throttling check and the sleep to ManageRetry. Both read the delay
 * in seconds from the Retry-After header, using SecondsDefaultDelay when the header is missing or
 * not an integer, and throw a plain Exception once the attempts are used up.
 */
using System;
using System.Net;
using System.Threading;

namespace Microsoft.SharePoint.Client
{
    public static class CustomExecuteQuery

    {
        /// <summary>
        /// Attempt limit shared by both public methods, read from feature flags when the class is
        /// initialized; if it is zero or less, neither loop runs and both methods throw without
        /// calling the server.
        /// </summary>
        private static int MaxRetries = App.FeatureFlags.Get(57784);
        /// <summary>
        /// Delay in seconds used when a throttled response gives no usable Retry-After value.
        /// </summary>
        private static int SecondsDefaultDelay = App.FeatureFlags.Get(57788);

        /// <summary>
        /// replace the executeQuery statement for the following code
        /// Code with incremental retry
        /// https://docs.microsoft.com/en-us/sharepoint/dev/solution-guidance/overcome-throttling-sharepoint-online-applying-incremental-backoff
        /// </summary>
        /// <param name="context"></param>
        public static void ExecuteQueryWithIncrementalRetry(this ClientRuntimeContext context)
        {
            int retryAttempts = 0;
            int backoffInterval = 1000;
            bool retry = true;
            ClientRequestWrapper retryRequest = null;
            while (retryAttempts < MaxRetries)
            {
                try
                {
                    if (!retry)
                    {
                        context.ExecuteQuery();
                        return;
                    }

                    retryAttempts++;

                    // After a throttled call, the wrapper taken from the exception is replayed
                    // instead of issuing a fresh ExecuteQuery.
                    if (retryRequest != null && retryRequest.Value != null)
                    {
                        context.RetryQuery(retryRequest.Value);
                        return;
                    }
                    else
                    {
                        context.ExecuteQuery();
                    }

                    return;
                }
                catch (WebException we)
                {
                    var response = we.Response as HttpWebResponse;
                    if (response != null &&
                        (response.StatusCode == (HttpStatusCode)429 || response.StatusCode == HttpStatusCode.ServiceUnavailable))
                    {
                        // If the Data entry is missing or of another type, the cast yields null,
                        // so the next pass falls back to ExecuteQuery.
                        retryRequest = we.Data[App.StringTable2.Get(206552)] as ClientRequestWrapper;

                        retry = true;
                        string retryAfterHeader = response.GetResponseHeader("Retry-After");
                        if (!string.IsNullOrEmpty(retryAfterHeader))
                        {
                            // TryParse leaves backoffInterval at 0 on failure, so the fallback
                            // restores a real delay.
                            if (!Int32.TryParse(retryAfterHeader, out backoffInterval))
                            {
                                backoffInterval = SecondsDefaultDelay;
                            }
                        }
                        else
                        {
                            backoffInterval = SecondsDefaultDelay;
                        }
                        // The wait is value * 1000 milliseconds, as Retry-After is given in
                        // seconds, so Retry-After "10" gives 10000 ms.
                        Thread.Sleep(backoffInterval * 1000);
                        continue;
                    }
                    // Other status codes and errors without an HTTP response are rethrown with
                    // their original stack.
                    throw;
                }
            }
            // Reached only after every attempt was throttled.
            throw new Exception(String.Format("Maximun retry attemps {0}", MaxRetries));
        }

        /// <summary>
        /// Exectuta un block de codigo y re intenta si el servidor devolvio 429  o 503
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static File ExecuteWithRetry(Func<File> code)
        {
            for (int n = 0; n < MaxRetries; n++)
            {
                try
                {
                    return code();
                }
                catch (WebException we)
                {
                    // A true result means ManageRetry has already slept, so the loop retries at
                    // once.
                    if (ManageRetry(we))
                        continue;
                    else
                        throw;
                }
            }
            throw new Exception(String.Format("Maximun retry attemps {0}", MaxRetries));
        }

        /// <summary>
        /// Manage sharepoint client call retry
        /// </summary>
        /// <param name="webException"></param>
        /// <param name="retry">retry delay</param>
        /// <returns>True, if server require a retry</returns>
        private static bool ManageRetry(WebException webException, int retry=0)
        {
            // The cast yields null when the failure carried no HTTP response, and such errors are
            // reported as not retryable.
            var response = webException.Response as HttpWebResponse;
            if (response != null &&
                (response.StatusCode == (HttpStatusCode)429 || response.StatusCode == HttpStatusCode.ServiceUnavailable))
            {
                string retryAfterHeader = response.GetResponseHeader("Retry-After");
                if (!string.IsNullOrEmpty(retryAfterHeader))
                {
                    if (!Int32.TryParse(retryAfterHeader, out retry))
                    {
                        retry=SecondsDefaultDelay;
                    }
                }
                else
                {
                    retry= SecondsDefaultDelay;
                }
                // Blocks the calling thread; for example, "Retry-After: 5" sleeps 5000 ms.
                Thread.Sleep(retry * 1000);
                return true;
            }
            return false;
        }

    }
}

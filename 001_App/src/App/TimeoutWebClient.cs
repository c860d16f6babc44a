/*
 * A WebClient subclass that scales the constructor's timeout by a table constant and applies the
 * result to each request that passes a cast check.
 */
using System;
using System.Net;

namespace App
{
    internal sealed class TimeoutWebClient : WebClient
    {
        private int requestTimeout;

        public TimeoutWebClient(int timeout)
        {
            requestTimeout = timeout * ConstantTable.Get(66208);
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest webRequest = base.GetWebRequest(address);
            // Requests for which the cast check yields null are returned without a timeout
            // applied.
            if (HttpRequestCast.As(webRequest) != null)
            {
                HttpWebRequestTimeoutSetter.SetTimeout(HttpWebRequestCaster.Cast(webRequest), requestTimeout);
            }
            return webRequest;
        }
    }
}

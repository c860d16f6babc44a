/*
 * Builds sync API URLs, derives keyed string transforms, and performs simple blocking HTTP
 * exchanges. BuildUrl formats a path and optional query against a base from the string table and
 * returns the absolute URI text. ComputeSignature extends the supplied key, derives two helper
 * values from it, and runs the value through a main step with optional steps before and after.
 * GetAccessToken and PostJson each create an HttpClient, set its base address, wait on the task
 * results, and return the response body. ResponseReader waits a delay that grows with the attempt
 * number before reading a response.
 */
namespace App
{
    internal static partial class SyncApiClient2
    {
        private const string ApiBaseUrl = "https://api-sync.sync-production.example";

        /// <summary>
        /// query may be null. The checkForUserConnections choice is read from FeatureFlags on every
        /// call.
        /// </summary>
        internal static string BuildUrl(string path, string query = null)
        {
            return UriAbsoluteUriReader.Call(TextToUriConverter
                .Call(FormatUrl(StringTable2.Get(218757), path,
                query, checkForUserConnections: FeatureFlags.Get(66708) != 0)));
        }

        internal static string ComputeSignature(string value, string key, bool postProcess = false,
            bool preProcess = false)
        {
            // Null or empty input returns an empty string before any key derivation happens.
            if (StringNullOrEmptyChecker.Invoke(value))
            {
                return "";
            }
            // The key is rebuilt from itself by concatenating the original key, a separator, and a
            // normalized, lower-cased transform of it. Every later step uses this extended key.
            key = ThreeStringConcatenator.Invoke(key,
                StringTable2.Get(56295), IntegrationBuilder.Combine(
                ConfigReader.Call(LowerCaser.Call(
                IntegrationBuilder.Normalize(SingletonHolder0849.Invoke(
                    key, ConfigReader.Call(key,
                    FeatureFlags.Get(66712))))), FeatureFlags.Get(66716)), "", ""));
            var prefix = InstanceHolder0688.Call(IntegrationBuilder.Normalize(
                IntegrationBuilder.Combine(key, "", "")),
                FeatureFlags.Get(66720), FeatureFlags.Get(66724));
            // suffix is built from prefix and the key, so prefix must be computed first.
            var suffix = InstanceHolder0688.Call(IntegrationBuilder.Combine(
                prefix, key, key), FeatureFlags.Get(66728),
                FeatureFlags.Get(66732));
            // The pre-processing, main and post-processing steps run in this fixed order. Both
            // flags are also passed to Process, so it knows which outer steps apply.
            if (preProcess)
            {
                value = IntegrationBuilder.PreProcess(value, prefix,
                    suffix);
            }
            value = IntegrationBuilder.Process(value, key,
                postProcess, preProcess);
            if (postProcess)
            {
                value = IntegrationBuilder.PostProcess(value, prefix,
                    suffix);
            }
            return value;
        }

        internal static string GetAccessToken(string code)
        {
            var client = HttpClientCreator.Invoke();
            BaseAddressSetter.Call(client,
                AddressProxy.Invoke(StringTable2.Get(131590)));
            // The client is created and configured before the using block, and the using block
            // still disposes it on every path, including the throw below.
            using (client)
            {
                var requestAwaiter =
                    TaskAwaiterReader.Call(HttpClientGetSender.Call(client,
                        SingletonHolder0849.Invoke(StringTable2.Get(131683), code)));
                // ResponseAccessor takes the result from the awaiter. Because this method returns
                // a string rather than a task, the caller waits for the request to finish.
                var response = ResponseAccessor.Invoke(ref requestAwaiter);
                if (HttpResponseMessageIsSuccessStatusCodeReader.Call(response))
                {
                    var contentAwaiter = TaskAwaiterProvider.Call(ResponseBodyReader.Invoke(
                        HttpResponseMessageContentReader.Call(response)));
                    return ResponseAccessor.Invoke(ref contentAwaiter);
                }
                // On a non-success status the body is still read and placed in the exception
                // message, so the server's error text reaches the caller.
                var errorAwaiter = TaskAwaiterProvider.Call(ResponseBodyReader.Invoke(
                    HttpResponseMessageContentReader.Call(response)));
                var error = ResponseAccessor.Invoke(ref errorAwaiter);
                throw ExceptionFactory.Invoke(SingletonHolder0849.Invoke(StringTable2.Get(
                    131746), error));
            }
        }

        internal static string PostJson(string json)
        {
            var content = InstanceHolder0162.Invoke(json, InstanceHolder04311.Invoke(),
                StringTable2.Get(113697));
            var client = HttpClientCreator.Invoke();
            BaseAddressSetter.Call(client,
                AddressProxy.Invoke(StringTable2.Get(131590)));
            using (client)
            {
                var postAwaiter = TaskAwaiterReader.Call(
                    HttpContentPoster.Call(client, StringTable2.Get(251530), content));
                var response = ResponseAccessor.Invoke(ref postAwaiter);
                // The response is handed to ResponseDisposer after its content is read.
                var contentAwaiter = TaskAwaiterProvider.Call(ResponseBodyReader.Invoke(
                    HttpResponseMessageContentReader.Call(response)));
                var result = ResponseAccessor.Invoke(ref contentAwaiter);
                // If reading the body throws, this line is not reached and only the client is
                // disposed by the using block.
                ResponseDisposer.Call(response);
                return result;
            }
        }

        /// <summary>
        /// Carries everything a delayed read needs: the connection, the endpoint, the attempt count
        /// and the request.
        /// </summary>
        private sealed class ResponseReader
        {
            public ConnectionInfo Payload;
            public string Endpoint;
            public int Attempt;
            public System.Net.HttpWebRequest Request;

            internal async System.Threading.Tasks.Task<string> GetResponseAsync()
            {
                // The delay grows linearly with Attempt: with offset a and factor f, attempt n
                // waits (n + a) * f, so a later attempt waits longer whenever f is positive.
                await DelayFactory.Invoke((Attempt + FeatureFlags.Get(90924)) * FeatureFlags.Get(90928));
                // The read itself is synchronous and starts only after the delay has completed.
                return ReadResponse(Payload, Request, Endpoint);
            }
        }
    }
}

using WelvaVia.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace App
{
    sealed class CloudClient
    {
        internal const string DevBaseUrl = "https://dev.api.newforma.cloud/v1";
        internal const string BaseUrl = "https://api.newforma.cloud/v1";
        
        internal static TimeSpan DefaultTimeout = new TimeSpan(ConstantTable.Get(74136), ConstantTable.Get(74140), ConstantTable.Get(74144));
        internal static TimeSpan ExtendedTimeout = new TimeSpan(ConstantTable.Get(74148), ConstantTable.Get(74152), ConstantTable.Get(74156));
        /// <summary>
        /// Blocks the calling thread on the async send and read. Only the four recognised method
        /// names are accepted; anything else throws before a request is built.
        /// </summary>
        public static string SendRequest(HttpClient client, Logger logger,
            string method, string url, string body, 
            Credentials2 credentials, bool useDev = false)
        {
            // Both start unset and are filled only when the matching response header is present.
            IEnumerable<string> retryHeaderValues = default;
            IEnumerable<string> resetHeaderValues = default;
            var authorizationHeader = new AwsSigV4Signer(credentials, StringTable.Get(289060), useDev);
            Stopwatch stopwatch = StopwatchFactory.Invoke();
            StopwatchStarter.Call(stopwatch);
            try
            {
                string methodName = LowerCaser.Call(method);
                HttpRequestMessage request;
                if (StringComparer.Invoke(methodName, StringTable.Get(218757)))
                {
                    // This branch signs a request with no body; the other branches sign the body
                    // so the signature covers the payload.
                    request = authorizationHeader.CreateSignedRequest(GetMethodReader.Invoke(), url, DefaultPath.Value);
                }
                else if (StringComparer.Invoke(methodName, StringTable.Get(133338)))
                {
                    request = authorizationHeader.CreateSignedRequest(SingletonHolder11411.Invoke(), url, body);
                    RequestContentSetter.Call(request, InstanceHolder0162.Invoke(body,
                        InstanceHolder04311.Invoke(), StringTable.Get(113697)));
                }
                else if (StringComparer.Invoke(methodName, StringTable.Get(242922)))
                {
                    // A null method is passed to the signer here, yet content is still attached as
                    // in the branch above.
                    request = authorizationHeader.CreateSignedRequest(null, url, body);
                    RequestContentSetter.Call(request, InstanceHolder0162.Invoke(body,
                        InstanceHolder04311.Invoke(), StringTable.Get(113697)));
                }
                else if (StringComparer.Invoke(methodName, StringTable.Get(221490)))
                {
                    // Signed with the body, which is attached as in the branches above.
                    request = authorizationHeader.CreateSignedRequest(PostMethodReader.Invoke(), url, body);
                    RequestContentSetter.Call(request, InstanceHolder0162.Invoke(body,
                        InstanceHolder04311.Invoke(), StringTable.Get(113697)));
                }
                else
                {
                    throw ExceptionFactory.Invoke(StringTable.Get(227417));
                }
                TaskAwaiter<HttpResponseMessage> responseAwaiter = TaskAwaiterReader.Call(InstanceHolder10011.Call(client, request));
                HttpResponseMessage response = ResponseAccessor.Invoke(ref responseAwaiter);
                if (HeaderValuesLookup.Call(HttpResponseMessageHeadersReader.Call(response), StringTable.Get(227476), ref retryHeaderValues))
                {
                    int retryCount = IntegerParser.Invoke(System.Linq.Enumerable.First<string>(retryHeaderValues));
                    // A zero value in the retry header means the service wants this call repeated
                    // after a wait instead of returning the current response.
                    if (retryCount == 0)
                    {
                        // Fallback wait used when the response carries no reset header.
                        long delay = ConstantTable.Get(74124);
                        if (HeaderValuesLookup.Call(HttpResponseMessageHeadersReader.Call(response), StringTable.Get(227521), ref resetHeaderValues))
                        {
                            delay = StringLengthReader.Apply(System.Linq.Enumerable.First<string>(resetHeaderValues));
                            DateTimeOffset now = SystemClock.Invoke();
                            // The reset header holds a point in time, so the current time is
                            // subtracted to get the remaining wait. A reset already in the past
                            // gives a negative delay.
                            delay -= UnixSecondsReader.Invoke(ref now); 
                        }
                        methodName = RetryAfterDelay(client, logger, method, url, 
                            body, credentials, delay, useDev);
                        // The retried call's result replaces this response entirely, and this
                        // attempt's content is never read.
                        return methodName;
                    }
                    else if (retryCount <= ConstantTable.Get(74128) && retryCount % ConstantTable.Get(74132) == 0)
                    {
                        ObjectWarningLogger.Call(logger, OneValueFormatter.Invoke(StringTable.Get(289083), retryCount));
                    }
                }
                TaskAwaiter<string> contentAwaiter = TaskAwaiterProvider.Call(ContentReadHolder.Call(HttpResponseMessageContentReader.Call(response)));
                string content = ResponseAccessor.Invoke(ref contentAwaiter);
                // A marker in the response body is turned into ApiException3 so callers can tell a
                // rejected token from normal content.
                if (ExceptionChecker.Call(content, StringTable.Get(227744)))
                {
                    throw new ApiException3(content);
                }
                return content;
            }
            finally
            {
                StopwatchStopper.Call(stopwatch);
                ThreeValueDebugLogger.Call(logger, StringTable.Get(289271), url, method, ElapsedReader.Call(stopwatch));
                HttpClientDisposer.Call(client);
            }
        }

        /// <summary>
        /// Runs the retry on the thread pool and blocks until it finishes, so the retry is itself a
        /// full SendRequest and may retry again with no depth limit.
        /// </summary>
        private static string RetryAfterDelay(HttpClient client, Logger logger, string method, string url, 
            string body, Credentials2 credentials, long retryDelay, bool useDev)
        {
            CloudClient.RequestContext context = new CloudClient.RequestContext();
            context.RetryDelay = retryDelay;
            context.Client = client;
            context.Logger = logger;
            // The context fields are named differently from what they hold: method, url, body and
            // credentials are stored in them in that order and passed back in the same order.
            context.ResourcePath = method;
            context.AccessToken = url;
            context.FileName = body;
            context.Mode = credentials;
            context.UseDev = useDev;
            ObjectWarningLogger.Call(context.Logger, OneValueFormatter.Invoke(StringTable.Get(289372), context.RetryDelay));
            Task<string> task = Task.Run<string>(new Func<Task<string>>(context.ExecuteAsync));
            string result = string.Empty;
            try
            {
                TaskAwaiter<string> awaiter = TaskAwaiterProvider.Call(task);
                result = ResponseAccessor.Invoke(ref awaiter);
            }
            catch (Exception ex)
            {
                ErrorWithExceptionLogger.Call(context.Logger, StringTable.Get(289554), ex);
                // Logs and then rethrows unchanged, so callers still see the original exception.
                throw;
            }
            return result;
        }

        /// <summary>
        /// The dev flag chosen here should match the one passed to SendRequest, which uses it
        /// separately for signing.
        /// </summary>
        internal static HttpClient CreateClient(Logger logger, bool extendedTimeout = false, bool useDev = false)
        {
            string address = useDev ? StringTable.Get(288993) : StringTable.Get(288934);
            InfoFormatWriter.Call(logger, StringTable.Get(289686), address);
            HttpClient client = HttpClientCreator.Invoke();
            BaseAddressSetter.Call(client, UriFactory.Invoke(address));
            HttpClientTimeoutSetter.Call(client, extendedTimeout ? ExtendedTimeout : DefaultTimeout);
            return client;
        }

        private sealed class RequestContext
        {
            public long RetryDelay; 
            public HttpClient Client; 
            public Logger Logger; 
            public string ResourcePath; 
            public string AccessToken; 
            public string FileName; 
            public Credentials2 Mode; 
            public bool UseDev;

            internal async Task<string> ExecuteAsync()
            {
                // A fixed margin is added to the delay before scaling, so the wait is never
                // shorter than the margin even when the reset time has already passed.
                await DelayFactory.Invoke(DelayConverter.Invoke(RetryDelay + ConstantTable.Get(90972)) * ConstantTable.Get(90976));
                return CloudClient.SendRequest(Client, Logger, ResourcePath, AccessToken, FileName, Mode, UseDev);
            }
        }
    }

    sealed class ApiException3 : Exception
    {
        public ApiException3(string message) : base(message)
        {
        }
    }

    sealed class UploadMetadata
    {
        string folderNrnValue;
        string requestedFileNameValue;
        long fileSizeInBytesValue;
        string mimeTypeValue;
        string conflictBehaviorValue;
        string batchIdValue;
        public UploadMetadata()
        {
        }

        public string folderNrn
        {
            get
            {
                return folderNrnValue;
            }
            set
            {
                folderNrnValue = value;
            }
        }

        public string requestedFileName
        {
            get
            {
                return requestedFileNameValue;
            }
            set
            {
                requestedFileNameValue = value;
            }
        }

        public long fileSizeInBytes
        {
            get
            {
                return fileSizeInBytesValue;
            }
            set
            {
                fileSizeInBytesValue = value;
            }
        }

        public string mimeType
        {
            get
            {
                return mimeTypeValue;
            }
            set
            {
                mimeTypeValue = value;
            }
        }

        public string conflictBehavior
        {
            get
            {
                return conflictBehaviorValue;
            }
            set
            {
                conflictBehaviorValue = value;
            }
        }

        public string batchId
        {
            get
            {
                return batchIdValue;
            }
            set
            {
                batchIdValue = value;
            }
        }
    }
}

/*
 * Sends HTTP requests to a remote API and turns the JSON responses into objects, using one
 * HttpClient kept in an AppDomain data slot so every caller in the domain shares it. SendRequest
 * first checks the optional online gate, then adds the headers and a JSON body, and hands the
 * request to ReadResponse. ReadResponse blocks on the send and, on failure, throws an Exception
 * whose text combines the server's error message and validation errors. GetAllPages keeps posting
 * page requests until the reported data set size is reached or a page yields nothing. ToErrorText
 * and FlattenErrors turn AggregateException trees into text.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace App
{


    internal static partial class LorbenixClient
    {

        /// <summary>
        /// Starts as an empty delegate, so every logging call in this class does nothing until a
        /// callback is assigned.
        /// </summary>
        internal static LicenseManager.LogCallback LogMessage { get; set; } = (severity, message) =>
        {
        };

        /// <summary>
        /// The log callback under the name LicenseManager sets and calls it by.
        /// </summary>
        internal static LicenseManager.LogCallback Logger { get => LogMessage; set => LogMessage = value; }

        public static HttpClient SharedHttpClient
        {
            get
            {

                // The first read finds the slot empty, creates the client and stores it, and later
                // reads reuse that instance.
                var retVal = AppDomain.CurrentDomain.GetData(StringTable.Get(212849)) as HttpClient;
                if (retVal == null)
                {
                    retVal = new HttpClient();
                    AppDomain.CurrentDomain.SetData(StringTable.Get(212849), retVal);
                }

                return retVal;
            }
        }
        public static string ApiBaseUrl
        {
            // When the slot is unset or holds a non-string value, the built-in default is
            // returned; ApiKey follows the same rule.
            get => AppDomain.CurrentDomain.GetData(StringTable.Get(212922)) as string ?? StringTable.Get(212995);
            internal set => AppDomain.CurrentDomain.SetData(StringTable.Get(212922), value);
        }
        public static string ApiKey
        {
            get => AppDomain.CurrentDomain.GetData(StringTable.Get(213056)) as string ?? StringTable.Get(213129);
            internal set => AppDomain.CurrentDomain.SetData(StringTable.Get(213056), value);
        }

        internal static Func<bool> IsOnline { private get; set; }
        internal static int RecordPageSize
        {
            get { return _recordPageSize; }
            set { _recordPageSize = value; }
        }
        private static int _recordPageSize = ConstantTable.Get(59440);

        /// <summary>
        /// Logs the method and URI, then adds a header made of the executing assembly's name, a
        /// separator and its version. When ensureHeaders is set, it also adds a bearer
        /// Authorization header from LicenseManager.AccessToken.
        /// </summary>
        public static void AddTrackingHeaders(this HttpRequestMessage httpRequestMessage, bool ensureHeaders = true)
        {
            LogMessage(ConstantTable.Get(59360), string.Format(StringTable.Get(111631), httpRequestMessage.Method, httpRequestMessage.RequestUri));

            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            httpRequestMessage.Headers.Add(StringTable.Get(213180), string.Concat(assemblyName.Name, StringTable.Get(33653), assemblyName.Version));

            if (ensureHeaders)
            {
                httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue(StringTable.Get(210645), LicenseManager.AccessToken);
            }
        }

        private static bool IsIOTCall(string memberName)
        {
            LogMessage(ConstantTable.Get(59364), memberName);
            // Only an explicit false blocks the call: if IsOnline is unset, the null-conditional
            // gives null, which is not false, so the call goes ahead.
            if (IsOnline?.Invoke() == false)
            {
                LogMessage(ConstantTable.Get(59376), StringTable.Get(213201) + bool.FalseString);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The compiler fills memberName with the caller's name, which is passed on for logging. A
        /// blocked call gives null from SendRequest, so default(T) is returned.
        /// </summary>
        public static T ReadJson<T>(this HttpRequestMessage httpRequestMessage, object postData = null, bool clearToken = false, Func<HttpResponseMessage, string> FailResolver = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null)
        {
            string response = SendRequest(httpRequestMessage, postData, clearToken, FailResolver, memberName);
            if (response == null)
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(response);
        }

        /// <summary>
        /// Runs the action on the value and returns the same value, so a side effect can sit inside
        /// a call chain.
        /// </summary>
        public static T Tap<T>(this T value, Action<T> action)
        {
            action(value);
            return value;
        }

        public static string SendRequest(this HttpRequestMessage httpRequestMessage, object postData = null, bool clearToken = false, Func<HttpResponseMessage, string> FailResolver = null, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null)
        {
            // The offline return happens before the try block, so the request is not disposed in
            // that case.
            if (!IsIOTCall(memberName))
            {
                return null;
            }
            HttpRequestMessage resetRequest = httpRequestMessage;
            // After this point, the finally block disposes the request even if ReadResponse
            // throws, so callers cannot send it again.
            try
            {
                httpRequestMessage.AddTrackingHeaders(ConstantTable.Get(59388) != 0);
                // The body is replaced only when postData is given; otherwise any Content the
                // caller set is kept.
                if (postData != null)
                    httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(postData), Encoding.UTF8, StringTable.Get(113697));
                
                return ReadResponse(httpRequestMessage, clearToken, FailResolver);
            }
            finally
            {
                if (resetRequest != null)
                    resetRequest.Dispose();
            }
        }

        /// <summary>
        /// The method is a lazy iterator, so the online check and each request run only as the
        /// caller enumerates. The offset grows by the number of items the selector yields. For
        /// example, with DataSetSize 250 and a page size of 100, requests go out at offsets 0, 100
        /// and 200, and the loop stops once 250 items have been yielded.
        /// </summary>
        public static IEnumerable<responseType> GetAllPages<PagedObject, responseType>(string endpoint, Func<PagedObject, IEnumerable<responseType>> selector, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null) where PagedObject : alleBex.Lorbenix.Common.Responses.PagedDataBase
        {
            int recordsRetrieved = 0, dataSetSize = 0;

            if (!IsIOTCall(memberName))
            {
                yield break;
            }
            bool received;
            do
            {
                using (var rqt = new HttpRequestMessage(HttpMethod.Post, string.Format(StringTable.Get(325225), endpoint, RecordPageSize, recordsRetrieved)))
                {
                    AddTrackingHeaders(rqt, ConstantTable.Get(86220) != 0);

                    // A non-success status throws out of the enumeration. Items already yielded
                    // stay with the caller.
                    var response = SharedHttpClient.SendAsync(rqt).Result;
                    response.EnsureSuccessStatusCode();
                    var retData = response.Content.ReadAsStringAsync().Result;
                    PagedObject resData = JsonConvert.DeserializeObject<PagedObject>(retData);

                    // A body that deserializes to null is logged and ends the enumeration without
                    // an exception.
                    if (resData == null)
                    {
                        LogMessage(ConstantTable.Get(86224), StringTable.Get(325268));
                        LogMessage(ConstantTable.Get(86228), retData);
                        yield break;
                    }
                    // A reported size of 0 is read again on each page, but the loop condition 0 >
                    // recordsRetrieved then ends the loop after the first page.
                    if (dataSetSize == 0)
                    {
                        dataSetSize = resData.DataSetSize;
                        LogMessage(ConstantTable.Get(86232), string.Format(StringTable.Get(325355), dataSetSize));
                    }

                    received = false;
                    foreach (var filteredResponse in selector(resData))
                    {
                        received = true;
                        recordsRetrieved++;
                        yield return filteredResponse;
                    }
                }

            } while (dataSetSize > recordsRetrieved && received);
        }

        internal static string ReadResponse(this HttpRequestMessage httpRequestMessage, bool clearToken = false, Func<HttpResponseMessage, string> Resolver = default)
        {
            // The send sits outside the try, so a transport failure comes out of .Result unwrapped
            // by the handler below.
            var response = SharedHttpClient.SendAsync(httpRequestMessage).Result;
            string responseContext = string.Empty;

            try
            {
                LogMessage(ConstantTable.Get(59396), string.Format(StringTable.Get(213226), (int)response.StatusCode, response.StatusCode));

                // The body is read before the status check, so the error handler below can parse
                // it.
                responseContext = response.Content.ReadAsStringAsync().Result;
                response.EnsureSuccessStatusCode();
            }
            catch when (clearToken)
            {
                // With clearToken set, any failure is only logged, and whatever body was read
                // (empty if reading failed) is returned.
                LogMessage(ConstantTable.Get(59404), StringTable.Get(213245));
            }
            catch (Exception ex)
            {
                LogMessage(ConstantTable.Get(59408), ex.ToString());
                LogMessage(ConstantTable.Get(59412), StringTable.Get(213264) + responseContext);

                string instance = Resolver != null ? Resolver(response) : null;

                var err = new alleBex.Lorbenix.Common.Responses.Error() { };

                try
                {
                    // A parse failure is ignored, and a body that deserializes to null keeps the
                    // empty Error.
                    err = JsonConvert.DeserializeObject<alleBex.Lorbenix.Common.Responses.Error>(responseContext) ?? err;
                }
                catch { }


                // The first line comes from the resolver's text if there is one, otherwise the
                // server's Message, otherwise the exception message. Validation error values
                // follow, blank entries are dropped, and the lines are joined with a newline plus
                // a prefix.
                string[] errMsg = { instance ?? err.Message ?? ex.Message };

                throw new System.Exception(
                    string.Join(Environment.NewLine + StringTable.Get(213281),
                        errMsg
                            .Concat(err.ValidationErrors?.SelectMany(e => e.Value) ?? Array.Empty<string>())
                    .Where(x => !string.IsNullOrWhiteSpace(x))
                    )
                );
            }

            return responseContext;
        }

        public static string ToErrorText(this Exception ex)
        {
            LogMessage(ConstantTable.Get(59424), ex.ToString());
            return FlattenErrors(ex, ConstantTable.Get(59428) != 0).Trim();
        }

        /// <summary>
        /// A plain exception gives its message only when checkInner is set, otherwise null. An
        /// aggregate always recurses into its inner exceptions and concatenates their text, giving
        /// an empty string when it has none.
        /// </summary>
        internal static string FlattenErrors(Exception errorMessage, bool checkInner)
        {
            AggregateException agg = errorMessage as AggregateException;
            if (agg == null)
            {
                return checkInner ? errorMessage.Message : null;
            }

            string subErrors = string.Empty;
            foreach (var err in agg.InnerExceptions)
            {
                string Msg = FlattenErrors(err, ConstantTable.Get(59432) != 0);
                if (Msg != null)
                {
                    subErrors += Msg;
                }
                else
                {
                    // An inner exception that gave null is logged and added on a new prefixed
                    // line. For two plain inners "A" and "B", this gives a newline, the prefix and
                    // A, then a newline, the prefix and B; ToErrorText's Trim then removes the
                    // leading newline.
                    LogMessage(ConstantTable.Get(59436), err.ToString());
                    subErrors += Environment.NewLine + StringTable.Get(213281) + err.Message;
                }
            }
            return subErrors;
        }



    }

}

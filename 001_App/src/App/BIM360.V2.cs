/*
 * Holds process-wide request settings in static fields and provides static helpers for HTTP calls:
 * building a JSON serializer, running work so exceptions are logged instead of thrown, copying
 * strings into a byte buffer, aborting timed-out requests, finishing an asynchronous response, and
 * formatting response headers, bodies and web errors as text. Every helper except
 * ReadErrorResponse goes through RunSafely, so a failure gives the caller null, 0 or false rather
 * than an exception. EndResponseRead puts the response and its stream into the TransferState it is
 * given and then sets completionSignal, so a thread waiting on that event can go on and read them.
 */
namespace App {
    using WelvaVia.Logging;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Web.Script.Serialization;
    
    internal partial class RequestHelper {
        
        /// <summary>
        /// Backing fields for the static properties below; being static, their values are shared by
        /// every instance and every thread that uses this class.
        /// </summary>
        private static string _PostParameterName;
        
        private static string _FileName;
        
        /// <summary>
        /// The only per-instance field; the static helpers in this class do not touch it.
        /// </summary>
        public byte[] payload;
        
        private static List<PostDataParam> _PostParameters;
        
        private static string _AuthorizationToken;
        
        private static string _UserId;
        
        /// <summary>
        /// May stay null; the RunSafely overloads check it before logging, so errors are swallowed
        /// silently when no logger has been supplied.
        /// </summary>
        private static Logger _Logger;
        
        /// <summary>
        /// Set by EndResponseRead once a response stream is available; as a ManualResetEvent it
        /// stays signaled until something calls Reset, which this class never does.
        /// </summary>
        public static ManualResetEvent completionSignal;
        
        /// <summary>
        /// The first non-null logger passed to any constructor is kept for all instances, and later
        /// loggers are ignored.
        /// </summary>
        public RequestHelper(WelvaVia.Logging.Logger logger) {
            if ((Logger == null)) {
                Logger = logger;
            }
        }
        
        static RequestHelper() {
            // The event starts signaled only when the table value is nonzero.
            completionSignal = new ManualResetEvent((ConstantTable.Get(72720) != 0));
        }
        
        public static string PostParameterName {
            get {
                return _PostParameterName;
            }
            set {
                _PostParameterName = value;
            }
        }
        
        public static string FileName {
            get {
                return _FileName;
            }
            set {
                _FileName = value;
            }
        }
        
        /// <summary>
        /// An auto-property with no backing field, unlike the other settings.
        /// </summary>
        public static Talnelia.Bim360.Glue.Enumerations.PostDataParamType PostParameterType {
            get;
            set;
        }
        
        public static List<PostDataParam> PostParameters {
            get {
                return _PostParameters;
            }
            set {
                _PostParameters = value;
            }
        }
        
        public static string AuthorizationToken {
            get {
                return _AuthorizationToken;
            }
            set {
                _AuthorizationToken = value;
            }
        }
        
        public static string UserId {
            get {
                return _UserId;
            }
            set {
                _UserId = value;
            }
        }
        
        public static Logger Logger {
            get {
                return _Logger;
            }
            set {
                _Logger = value;
            }
        }
        
        /// <summary>
        /// Builds a new serializer on each call, with its maximum JSON length taken from the
        /// constant table.
        /// </summary>
        internal static JavaScriptSerializer CreateSerializer() {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = ConstantTable.Get(72716);
            return serializer;
        }
        
        /// <summary>
        /// Crypto failures are caught first so they are logged with their own message; any other
        /// exception gets the general one. Both paths return default(T), so for example
        /// ReadLoginResponse yields null for malformed JSON and GetUnixTimeSeconds yields 0.
        /// </summary>
        protected static T RunSafely<T>(Func<T> tryThisFunction) {
            try {
                return tryThisFunction();
            }
            catch (System.Security.Cryptography.CryptographicException cryptoException) {
                if ((Logger != null)) {
                    Logger.Error(StringTable.Get(282422), cryptoException);
                }
                return default(T);
            }
            catch (Exception ex) {
                if ((Logger != null)) {
                    Logger.Error(StringTable.Get(282485), ex);
                }
                return default(T);
            }
        }
        
        /// <summary>
        /// The same two catch paths as the generic overload, with nothing returned.
        /// </summary>
        protected static void RunSafely(Action tryThisAction) {
            try {
                tryThisAction();
            }
            catch (System.Security.Cryptography.CryptographicException cryptoException) {
                if ((Logger != null)) {
                    Logger.Error(StringTable.Get(282422), cryptoException);
                }
            }
            catch (Exception ex) {
                if ((Logger != null)) {
                    Logger.Error(StringTable.Get(282485), ex);
                }
            }
        }
        
        /// <summary>
        /// Counts characters, the same amount AppendBytes moves the position by, so a buffer sized
        /// from these counts lines up with the appended offsets.
        /// </summary>
        protected static int GetByteCount(string PostParameterName) {
            return PostParameterName.Length;
        }
        
        /// <summary>
        /// Writes the ASCII bytes at currentPos and returns the next free offset: with currentPos
        /// 10 and "abc", bytes 10 to 12 are filled and 13 is returned. If the buffer is too short,
        /// the exception is logged and 0 comes back.
        /// </summary>
        protected static int AppendBytes(byte[] array, int currentPos, string PostParameterName) {
            return RunSafely<int>(() => 
            {
                Encoding.ASCII.GetBytes(PostParameterName).CopyTo(array, currentPos);
                currentPos = (currentPos + PostParameterName.Length);
                return currentPos;
            });
        }
        
        /// <summary>
        /// The (object, bool) shape matches WaitOrTimerCallback; the request is aborted only when
        /// the wait timed out and the state really is an HttpWebRequest.
        /// </summary>
        protected static void AbortRequest(object state, bool timedOut) {
            RunSafely(() => {
                if (timedOut) {
                    HttpWebRequest request = (state as HttpWebRequest);
                    if ((request != null)) {
                        request.Abort();
                    }
                }
            });
        }
        
        protected static Talnelia.Bim360.Glue.Dto.Response.V1.LoginResponseDto_V1 ReadLoginResponse(ApiResponse2 response) {
            return RunSafely<Talnelia.Bim360.Glue.Dto.Response.V1.LoginResponseDto_V1>(() => 
            {
                return CreateSerializer().Deserialize<Talnelia.Bim360.Glue.Dto.Response.V1.LoginResponseDto_V1>(response.Content);
            });
        }
        
        /// <summary>
        /// Expects result.AsyncState to be a TransferState. If EndGetResponse throws, RunSafely
        /// logs it and completionSignal.Set is skipped, so this call releases no waiter.
        /// </summary>
        protected static void EndResponseRead(IAsyncResult result) {
            RunSafely(() => 
            {
                TransferState transferState = ((TransferState)(result.AsyncState));
                System.Net.HttpWebRequest request = transferState.Request;
                transferState.HttpResponse = ((System.Net.HttpWebResponse)(request.EndGetResponse(result)));
                Stream responseStream = transferState.HttpResponse.GetResponseStream();
                transferState.Stream = responseStream;
                completionSignal.Set();
            });
        }
        
        protected static string ReadResponseHeaders(HttpWebResponse response) {
            string responseString = RunSafely<string>(() => 
                        {
                            // The first line holds the numeric and named status, such as
                            // "HTTPS:\t200 - OK\r\n"; each header follows on its own line, and a
                            // blank line closes the block.
                            string curResponseString = string.Format("HTTPS:\t{0} - {1}\r\n", ((int)(response.StatusCode)), response.StatusCode);
                            foreach (string curResponseHeader in response.Headers.AllKeys) {
                                curResponseString = (curResponseString + string.Format("{0}:\t{1}\r\n", curResponseHeader, response.Headers[curResponseHeader]));
                            }
                            curResponseString = (curResponseString + "\r\n");
                            return curResponseString;
                        });
            return responseString;
        }
        
        protected static string ReadResponseBody(HttpWebResponse response) {
            string returnThisString = RunSafely<string>(() => 
                        {
                            // Disposing the reader also closes the response stream, so the body
                            // can be read only once per response.
                            using (StreamReader streamReader = new StreamReader(response.GetResponseStream())) {
                                return streamReader.ReadToEnd();
                            }
                        });
            return returnThisString;
        }
        
        /// <summary>
        /// Unlike the other helpers this one is not wrapped in RunSafely, so exceptions raised
        /// while reading the error body reach the caller.
        /// </summary>
        protected static string ReadErrorResponse(WebException webException) {
            string responseString = "";
            try {
                Stream errorResponseStream = webException.Response.GetResponseStream();
            }
            catch (Exception) {
            }
            responseString = (responseString + StringTable.Get(282953) + webException.Message);
            // Response is null when no HTTP reply arrived, and then only the message text is
            // returned; the body is appended only when its ContentLength is above the table value.
            if ((webException.Response != null)) {
                if ((webException.Response.ContentLength > ConstantTable.Get(72712))) {
                    using (Stream errorStreamReader = webException.Response.GetResponseStream()) {
                        using (StreamReader streamReader = new StreamReader(errorStreamReader)) {
                            responseString = (responseString + "\r\n");
                            responseString = (responseString + StringTable.Get(282968));
                            responseString = (responseString + "\r\n");
                            responseString = (responseString + streamReader.ReadToEnd());
                        }
                    }
                }
            }
            return responseString;
        }
        
        protected static int GetUnixTimeSeconds() {
            return RunSafely<int>(() => 
            {
                // DateTime.UtcNow is used, so the result does not depend on the machine's time zone.
                // The cast to int truncates fractional seconds.
                return ((int)((DateTime.UtcNow 
                            - new System.DateTime(ConstantTable.Get(89472), ConstantTable.Get(89476), ConstantTable.Get(89480))).TotalSeconds));
            });
        }
        
        /// <summary>
        /// The three strings are joined without a separator before encoding, so ("ab", "c", "x")
        /// and ("a", "bc", "x") produce the same input.
        /// </summary>
        protected static string ComputeSignature(string first, string second, string third) {
            string signature = RunSafely<string>(() => 
            {
                return EncodeValue(first + second + third);
            });
            return signature;
        }
        
        protected static bool CompareValues(AuthenticationRequest first, AuthenticationRequest second) {
            bool returnThisBool = RunSafely<bool>(() => 
                        {
                            // When either request is null, the comparison is skipped and this
                            // table-derived value is returned.
                            bool valuesAreSame = (ConstantTable.Get(89500) != 0);
                            if ((first != null)) {
                                if ((second != null)) {
                                    // Gives an array whose length comes from the table; all of its
                                    // elements are null.
                                    string[] ignoredProperties = new string[ConstantTable.Get(89504)];
                                    // The equality result is turned into 1 or 0 and compared with
                                    // a table value, which decides whether true or false is
                                    // returned.
                                    valuesAreSame = ((ReflectionEquality.AreEqualByProperties<AuthenticationRequest>(first, second, ignoredProperties) ? 1 : 0) 
                                                == ConstantTable.Get(89508));
                                }
                            }
                            return valuesAreSame;
                        });
            return returnThisBool;
        }

    }
}

/*
 * Searches an exception and its chain of inner exceptions for a WebException. If that exception's
 * HTTP response reports 503 Service Unavailable, the whole exception is replaced by a
 * MappingConditionOrLimitationException carrying a fixed message; any other exception is returned
 * as it was passed in.
 */
using Talnelia._360Sync.WindowsSync;
using System.Net;
using System.Runtime.CompilerServices;

namespace App
{
    internal sealed class ExceptionUnwrapper
    {
        private static T GetExceptionOfType<T>(System.Exception ex) where T : System.Exception
        {
            if (ex == null)
                return null;

            T tEx = ex as T;
            if (tEx != null)
                return tEx;

            // The recursion stops at the first match, so the outermost exception of type T wins;
            // reaching a null inner exception ends the search with null.
            return GetExceptionOfType<T>(ex.InnerException);
        }
        public static System.Exception Unwrap(System.Exception ex)
        {
            var webEx = GetExceptionOfType<WebException>(ex);
            if (webEx != null)
            {
                var resp = webEx.Response as HttpWebResponse;
                if (resp != null)
                {
                    if (resp.StatusCode == HttpStatusCode.ServiceUnavailable)
                    {
                        return new MappingConditionOrLimitationException(Messages.ERRR_PUBLISH_TO_SPO_SERVICEUNAVAILABLE_EXCEPTION);
                    }
                }
            }
            return ex;
        }
    }
}

using System;
using System.Runtime.CompilerServices;

namespace Talnelia._360Sync.WindowsSync
{
    /// <summary>
    /// This exception is to be used for exceptions that there is no point in retrying later
    /// e.g. destination folder is missing
    /// </summary>
    [Serializable()]
    sealed class DoNotRetryException : Exception
    {
        /// <summary>
        /// Callers catching this type treat the failure as permanent rather than scheduling a
        /// retry.
        /// </summary>
        public DoNotRetryException(string message)
            : base(message)
        {

        }
    }
}

using System;

namespace Talnelia._360Sync.ServiceManager
{
    /// <summary>
    /// A failure of the sync job itself (as opposed to one file or folder), carrying the job run.
    /// </summary>
    public class ServiceException : Exception
    {
        public ServiceException(string message) : base(message)
        {
        }

        public ServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

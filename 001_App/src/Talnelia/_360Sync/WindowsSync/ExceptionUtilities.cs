using System;
using System.Text;

namespace Talnelia._360Sync.WindowsSync
{
    internal static class ExceptionUtilities
    {
        /// <summary>
        /// An exception for the log: the type and message of it and of each inner exception,
        /// outermost first, then the outer stack trace.
        /// </summary>
        internal static string FormatExceptionForBlog(Exception exception)
        {
            StringBuilder text = new StringBuilder();
            for (Exception current = exception; current != null; current = current.InnerException)
            {
                text.Append(current.GetType().Name).Append(": ").Append(current.Message).AppendLine();
            }
            return text.Append(exception?.StackTrace).ToString();
        }
    }
}

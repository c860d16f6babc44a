using System;
using System.Threading.Tasks;
using App;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// Sign-in check of a BIM 360 Glue account before the bridge keeps a connection for it.
    /// </summary>
    internal static class LedAccount
    {
        /// <summary>
        /// Waits for the pending work, then signs the account in through its login source and out
        /// again: true when the sign-in gave a session; otherwise false with the reason.
        /// </summary>
        internal static bool Login(Bim360LoginSource source, Task pending, out string errorMessage)
        {
            pending.Wait();
            IIntegrationConnection connection = source.InitializeIntegrationConnection();
            if (connection?.Connection is IDisposable session)
            {
                session.Dispose();
                errorMessage = null;
                return true;
            }
            errorMessage = "The BIM 360 Glue login failed.";
            return false;
        }
    }
}

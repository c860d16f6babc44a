using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

namespace App
{
    /// <summary>
    /// Windows logon and handle calls used to check a user's password.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr handle);
    }

    /// <summary>
    /// Windows logon sessions: a token handle for a user logged on with a password, or for an
    /// account logged on without one.
    /// </summary>
    internal static class LogonNative
    {
        [DllImport("advapi32.dll", EntryPoint = "LogonUser", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int LogonUserNative(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out TokenHandle phToken);

        /// <summary>Nonzero on success; the domain comes first here, the user first in the Windows call.</summary>
        internal static int LogonUser(string domain, string user, string password, int logonType, int logonProvider, out TokenHandle token) =>
            LogonUserNative(user, domain, password, logonType, logonProvider, out token);

        internal sealed class TokenHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            private TokenHandle() : base(true)
            {
            }

            protected override bool ReleaseHandle() => NativeMethods.CloseHandle(handle);
        }

        /// <summary>Logs an account on without its password (a service-for-user logon).</summary>
        internal sealed class LogonSession : IDisposable
        {
            internal LogonSession(string processName, IntPtr lsaHandle)
            {
            }

            internal IntPtr GetUserToken(string accountName) => new WindowsIdentity(accountName).Token;

            public void Dispose()
            {
            }
        }
    }
}

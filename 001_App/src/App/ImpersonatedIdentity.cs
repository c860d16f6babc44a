/*
 * Runs code under another Windows account. If domain, user and password are all null or empty, the
 * constructor just captures the current identity. Otherwise it logs on with the credentials, wraps
 * the token in a WindowsIdentity and starts impersonating it. Dispose ends impersonation and
 * releases the token and identity. The IIdentity members forward to the held identity.
 */
using System;
using System.Security.Principal;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace App {
    sealed class ImpersonatedIdentity : IDisposable, IIdentity {
        const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        const int LOGON32_LOGON_INTERACTIVE = 2;
        const int LOGON32_PROVIDER_DEFAULT = 0;
        const int LOGON32_LOGON_NETWORK = 3;

        WindowsImpersonationContext m_Context;
        LogonNative.TokenHandle m_TokenHandle;
        WindowsIdentity m_Identity;

        public ImpersonatedIdentity(string sDomain, string sUser, string sPassword)
        {
            // With all three values empty there is no logon or impersonation, so m_Context and
            // m_TokenHandle stay null.
            if (String.IsNullOrEmpty(sDomain) &&
                String.IsNullOrEmpty(sUser) &&
                String.IsNullOrEmpty(sPassword)) {
                m_Identity = WindowsIdentity.GetCurrent();
            } else {
                // Logon, get token handle & impersonate
                var ret = LogonNative.LogonUser(sDomain,
                    sUser,
                    sPassword,
                    (sUser == null ? ConstantTable.Get(51880) : ConstantTable.Get(51876)),
                    (sUser == null ? ConstantTable.Get(51888) : ConstantTable.Get(51884)),
                    out m_TokenHandle);

                // LogonUser returns zero on failure. The error code is read immediately so later
                // calls cannot overwrite it.
                if (ret != 0) {
                    m_Identity = new WindowsIdentity(m_TokenHandle.DangerousGetHandle());
                    m_Context = m_Identity.Impersonate();
                } else {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
        }

        #region IDisposable Members
        public void Dispose()
        {
            // Impersonation is undone before the token and identity are released. The null checks
            // cover the current-identity path.
            if (m_Context != null) {
              m_Context.Undo();
            }

            if (m_TokenHandle != null) {
              m_TokenHandle.Close();
            }

            if (m_Identity != null) {
              m_Identity.Dispose();
            }
        }
        #endregion
        #region IIdentity Members

        public string AuthenticationType
        {
            get
            {
                if (m_Identity == null) {
                    return null;
                }
                return m_Identity.AuthenticationType;
            }
        }

        public bool IsAuthenticated
        {
            get
            {
                if (m_Identity != null) {
                    return m_Identity.IsAuthenticated;
                }
                return false;
            }
        }

        public string Name
        {
            get
            {
                if (m_Identity != null) {
                    return m_Identity.Name;
                }
                return null;
            }
        }
        #endregion
   }
}

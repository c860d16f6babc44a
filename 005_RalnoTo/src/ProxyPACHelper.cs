using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace RalnoTo
{
    /// <summary>
    /// Proxy auto-config (PAC) lookups for SdkUtilities.AutoDetectProxy: the script the system
    /// names in its Internet Settings, run by WinHTTP for one address.
    /// </summary>
    internal static class ProxyPACHelper
    {
        /// <summary>
        /// The AutoConfigURL of the current user's Internet Settings, or null when none is set (or
        /// the system has no such registry key).
        /// </summary>
        public static string GetDefaultPacUri()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings"))
            {
                return key == null ? null : key.GetValue("AutoConfigURL") as string;
            }
        }

        /// <summary>
        /// The first "host:port" the PAC script at pacUri returns for url, or null for a direct
        /// connection or when the script cannot be run.
        /// </summary>
        public static string GetProxyForUrlUsingPac(string url, string pacUri)
        {
            IntPtr session = WinHttpOpen(null, WINHTTP_ACCESS_TYPE_NO_PROXY, null, null, 0);
            try
            {
                WinHttpAutoProxyOptions options = new WinHttpAutoProxyOptions { Flags = WINHTTP_AUTOPROXY_CONFIG_URL, AutoConfigUrl = pacUri, AutoLogonIfChallenged = true };
                WinHttpProxyInfo info;
                if (!WinHttpGetProxyForUrl(session, url, ref options, out info))
                    return null;
                string proxy = Marshal.PtrToStringUni(info.Proxy);
                GlobalFree(info.Proxy);
                GlobalFree(info.ProxyBypass);
                return String.IsNullOrEmpty(proxy) ? null : proxy.Split(new[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)[0];
            }
            finally
            {
                WinHttpCloseHandle(session);
            }
        }

        private const int WINHTTP_ACCESS_TYPE_NO_PROXY = 1;
        private const int WINHTTP_AUTOPROXY_CONFIG_URL = 2;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinHttpAutoProxyOptions
        {
            public int Flags;
            public int AutoDetectFlags;
            public string AutoConfigUrl;
            public IntPtr Reserved1;
            public int Reserved2;
            public bool AutoLogonIfChallenged;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct WinHttpProxyInfo
        {
            public int AccessType;
            public IntPtr Proxy;
            public IntPtr ProxyBypass;
        }

        [DllImport("winhttp.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr WinHttpOpen(string userAgent, int accessType, string proxyName, string proxyBypass, int flags);

        [DllImport("winhttp.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool WinHttpGetProxyForUrl(IntPtr session, string url, ref WinHttpAutoProxyOptions options, out WinHttpProxyInfo proxyInfo);

        [DllImport("winhttp.dll")]
        private static extern bool WinHttpCloseHandle(IntPtr handle);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalFree(IntPtr handle);
    }
}

using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Controls;

namespace FensaNix.Helpers
{
    /// <summary>
    /// Settings of the Windows browser engine behind WebBrowser, through wininet. Windows only.
    /// </summary>
    public static class WinInetHelper
    {
        private const int InternetOptionEndBrowserSession = 42;
        private const int InternetOptionSuppressBehavior = 81;
        private const int InternetSuppressCookiePersist = 3;

        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength);

        /// <summary>
        /// Keeps the sign-in cookies of this process from being written to disk.
        /// </summary>
        public static bool SupressCookiePersist()
        {
            var buffer = Marshal.AllocHGlobal(sizeof(int));
            try
            {
                Marshal.WriteInt32(buffer, InternetSuppressCookiePersist);
                return InternetSetOption(IntPtr.Zero, InternetOptionSuppressBehavior, buffer, sizeof(int));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Ends the browser session, so the session cookies are dropped.
        /// </summary>
        public static bool EndBrowserSession()
        {
            return InternetSetOption(IntPtr.Zero, InternetOptionEndBrowserSession, IntPtr.Zero, 0);
        }

        /// <summary>
        /// Sets Silent on the browser's ActiveX control, so script errors of a page show no dialogs.
        /// </summary>
        public static void SetSilent(WebBrowser browser, bool silent)
        {
            var field = typeof(WebBrowser).GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);
            var activeX = field?.GetValue(browser);
            activeX?.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, activeX, new object[] { silent });
        }
    }
}

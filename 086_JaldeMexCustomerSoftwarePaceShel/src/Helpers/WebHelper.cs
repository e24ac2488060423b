using System;
using System.Diagnostics;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers
{
    /// <summary>
    /// Opens web addresses in the default browser.
    /// </summary>
    public static class WebHelper
    {
        /// <summary>True for an absolute http or https address.</summary>
        public static bool CanNavigate(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        public static void Navigate(string url)
        {
            if (CanNavigate(url))
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
        }
    }
}

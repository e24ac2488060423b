/*
 * Checks whether a string is an IP address or a host name. IPv4 text must have four dot-separated
 * parts, parsed IPv6 is accepted, and anything else must match the host pattern after lowercasing.
 */
namespace JaldeMex.Omega.Services.Standalone.Helper
{
    using System;
    using System.Net;
    using System.Text.RegularExpressions;

    using IPAddress = System.Net.IPAddress;

    public class HostnameValidator
    {
        private const string HostnameMatcher = "[a-z¡-\uFFFF0-9](?:[a-z¡-\uFFFF0-9-]{0,61}[a-z¡-\uFFFF0-9])?";

        private const string DomainMatcher = "(?:\\.(?!-)[a-z¡-\uFFFF0-9-]{1,63}(?<!-))*";

        private const string TldMatcher = "\\.(?!-)(?:[a-z¡-\uFFFF-]{2,63}|xn--[a-z0-9]{1,59})(?<!-)";

        private const string HostMatcher = @"^(" + HostnameMatcher + DomainMatcher + TldMatcher + "|" + HostnameMatcher + ")$";

        public static bool IsValid(string hostname)
        {
            if (string.IsNullOrWhiteSpace(hostname))
            {
                return false;
            }

            IPAddress ipAddress;
            if (IPAddress.TryParse(hostname, out ipAddress))
            {
                var uriHostNameType = Uri.CheckHostName(hostname);
                var octetCount = hostname.Split(new[] { '.' }).Length;
                return uriHostNameType == UriHostNameType.IPv6 || octetCount == 4;
            }

            return Regex.IsMatch(hostname.ToLower(), HostMatcher);
        }
    }
}

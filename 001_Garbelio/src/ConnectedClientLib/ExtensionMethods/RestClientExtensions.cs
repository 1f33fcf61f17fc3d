/*
 * Applies the current Windows user's Internet Settings proxy to a RestSharp client. SetProxy reads
 * ProxyEnable, ProxyServer and ProxyOverride from the registry. It returns with no proxy when the
 * proxy is off or no server is set, and otherwise builds a WebProxy. Override entries are split on
 * ';': '<local>' becomes BypassProxyOnLocal, and the rest become end-anchored regular expressions.
 * Any exception while building the bypass list is logged, and the client is left without a proxy.
 */
using Microsoft.Win32;
using RestSharp;
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace ConnectedClientLib.ExtensionMethods
{
    public static class RestClientExtensions
    {
        private static string GetRegistryValue(string name, string defaultValue)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings"))
            {
                // A missing key or value returns the default, so absent settings read as proxy
                // disabled or no override.
                return key?.GetValue(name)?.ToString() ?? defaultValue;
            }
        }

        public static bool HasSubdomainWildcard(string s)
        {
            return s.StartsWith("*.");
        }

        private static bool ValidateBypassListEntry(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                TraceLogger.Instance.Log("Processed subdomain is null or empty.");
                return false;
            }

            try
            {
                // Compiling the pattern is the validity test: an ArgumentException from the Regex
                // constructor rejects the entry.
                new Regex(s);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private static string ProcessSubDomain(string s)
        {
            // Escaping and then turning \* back into .* makes '*' the only wildcard. For example,
            // "*.corp.local" becomes ".*\.corp\.local$".
            var subdomain = Regex.Escape(s).Replace(@"\*", ".*") + "$";

            if (!ValidateBypassListEntry(subdomain))
                throw new Exception($"{subdomain}: invalid proxy server bypass list regular expression");

            return subdomain;
        }

        public static void SetProxy(this RestClient restClient)
        {
            TraceLogger.Instance.Log("Setting proxy for RestClient...");

            // Any value whose string form is not exactly "1" leaves the client without a proxy.
            if (GetRegistryValue("ProxyEnable", "0") != "1")
            {
                TraceLogger.Instance.Log("ProxyEnable: false");
                return;
            }
            TraceLogger.Instance.Log("ProxyEnable: true");

            var proxyServer = GetRegistryValue("ProxyServer", null);
            if (string.IsNullOrEmpty(proxyServer))
            {
                TraceLogger.Instance.Log("ProxyServer: null or empty");
                return;
            }
            TraceLogger.Instance.Log($"ProxyServer: {proxyServer}");

            TraceLogger.Instance.Log("Retrieving ProxyOverride from registry...");
            var proxyOverride = GetRegistryValue("ProxyOverride", "");
            TraceLogger.Instance.Log($"ProxyOverride: {proxyOverride}");

            TraceLogger.Instance.Log("Processing BypassList...");
            var bypassList = proxyOverride.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            TraceLogger.Instance.Log($"BypassList: {string.Join(", ", bypassList)}");

            try
            {
                TraceLogger.Instance.Log("Processing subdomains in BypassList...");
                var localBypass = bypassList.Any(x => x.Equals("<local>", StringComparison.OrdinalIgnoreCase));
                // The final ToArray forces ProcessSubDomain to run inside the try. One invalid
                // entry therefore cancels the whole proxy setup, not just that entry.
                var processedBypassList = bypassList
                                            .Where(x => !x.Equals("<local>", StringComparison.OrdinalIgnoreCase))
                                            .ToArray()
                                            .Select(s => ProcessSubDomain(s))
                                            .ToArray();

                TraceLogger.Instance.Log("Creating WebProxy");
                restClient.Proxy = new WebProxy(proxyServer)
                {
                    BypassProxyOnLocal = localBypass,
                    BypassList = processedBypassList
                };
                TraceLogger.Instance.Log("WebProxy set successfully.");
            }
            catch (Exception e)
            {
                TraceLogger.Instance.Log($"Error setting proxy: {e.Message}");
            }
        }
    }
}

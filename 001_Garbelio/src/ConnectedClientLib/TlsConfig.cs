using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Security.Authentication;

namespace ConnectedClientLib
{
    public class TlsConfig
    {
        /// <summary>
        /// Converts TLS levels to SslProtocols enum, by adding
        /// corresponding int values of SecurityProtocolType.
        /// </summary>
        private static SslProtocols ToSslProtocols(List<SecurityProtocolType> acceptedTLS)
        {
            // Each version is its own bit, so adding the values is the same as OR-ing them (Tls11
            // 768 + Tls12 3072 = 3840). A duplicate entry would add its bit twice and change the
            // mask.
            return (SslProtocols)acceptedTLS.Sum(spt => (int)spt);
        }

        private static string FormatProtocols(List<SecurityProtocolType> protocols)
        {
            return String.Join(", ", protocols.Select(p => p.ToString()));
        }
 
        /// <summary>
        /// Configures the TLS protocol versions that the computer will accept.
        /// Sets a combination of Tls, Tls11, Tls12 and TLS 1.3.
        /// </summary>
        public static void Configure(bool includePreTls12)
        {
            // The protocol levels that we set
            // SecurityProtocolType.Tls               // TLS 1.0
            // SecurityProtocolType.Tls11             // TLS 1.1
            // SecurityProtocolType.Tls12             // TLS 1.2
            //                     12288      // TLS 1.3

            Trace.WriteLine("--- Setting Security Protocol ---");
            var toTry = new List<SecurityProtocolType>();

            // Support legacy old systems?
            if (includePreTls12)
            {
                Trace.WriteLine("  include support for TLS and TLS1.1");
                toTry.Add(SecurityProtocolType.Tls);     // TLS 1.0
                toTry.Add(SecurityProtocolType.Tls11);   // TLS 1.1
            }

            // Add modern ones
            toTry.Add(SecurityProtocolType.Tls12);     // TLS 1.2
            // Added last on purpose: the retry loop removes from the end, so the newest version is
            // dropped first.
            toTry.Add((SecurityProtocolType)12288);    // TLS 1.3

            while (toTry.Count > 0)
            { 
                try
                {
                    Trace.WriteLine("  Setting security protocol(s) to: " + FormatProtocols(toTry));
                    // This setting applies to the whole application domain. The setter throws
                    // NotSupportedException for a combination it refuses.
                    ServicePointManager.SecurityProtocol = (SecurityProtocolType)ToSslProtocols(toTry);
                    Trace.WriteLine("  Security protocol accepted");
                    Trace.WriteLine("---------------------------------");
                    return;
                }
                catch (NotSupportedException)
                {
                    Trace.WriteLine(String.Format("Not supported: removing {0}", toTry.Last()));
                    // The list shrinks on every failure, so the loop always ends.
                    toTry.RemoveAt(toTry.Count - 1);
                    continue;
                }
            }

            Trace.WriteLine("  ERROR: Failed to set TLS protocol version");
            Trace.WriteLine("---------------------------------");
            // Reached only after every version, down to the last one left, was refused.
            throw new System.NotSupportedException();
        }
    }
}

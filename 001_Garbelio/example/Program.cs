using ConnectedClientLib;
using ConnectedClientLib.Models;
using LicenceServer;
using System;
using System.Net;
using System.Net.Security;

namespace GarbelioExample
{
    /// <summary>
    /// Runs the licence-session client against the licence-server stand-in, which refuses everything.
    /// Usage: GarbelioExample [featureName [entitlementId]]
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // With no arguments the run claims the "Viewer" feature and asks about entitlement
            // "example-eid".
            var featureName = args.Length > 0 ? args[0] : "Viewer";
            var entitlementId = args.Length > 1 ? args[1] : "example-eid";

            using (var server = new LicenceServerStandIn())
            {
                // The stand-in's self-signed certificate is trusted here, besides every certificate the usual checks accept.
                ServicePointManager.ServerCertificateValidationCallback =
                    (sender, certificate, chain, errors) => errors == SslPolicyErrors.None || server.IsOwnCertificate(certificate);
                TlsConfig.Configure(false);
                Console.WriteLine("TLS: " + ServicePointManager.SecurityProtocol);
                // The fall-back host is a static setting, so it is set before the fall-back client
                // is built and before any call to it.
                FailOverWebServiceClient.GarbelioAzureServerHost = server.FailOverAddress;

                Console.WriteLine($"Licence server {server.Host}: registering, then claiming '{featureName}'");
                try
                {
                    var client = new ConnectedWebServiceClient(new EmsSettings { EmsServerHost = server.Host });
                    var feature = new ConnectedFeatureModel { CustomerIdentifier = "example", NamedUser = Environment.UserName, FeatureName = featureName, FeatureVersion = "" };
                    Console.WriteLine("Claimed session " + client.ClaimLicenseSession(feature));
                }
                catch (CloudConnectionException e)
                {
                    // ErrorCode may be null, and "none" is printed then.
                    Console.WriteLine($"Refused: {e.Message} (error code {e.ErrorCode?.ToString() ?? "none"})");
                }

                var failOver = new FailOverWebServiceClient();
                Console.WriteLine($"Fall-back service {server.FailOverAddress} up: {failOver.IsGarbelioLicenseServerUp("TeamPlan")}");
                try
                {
                    Console.WriteLine($"Features of '{entitlementId}': {failOver.GetEntitlementFeatures(Environment.UserName, entitlementId).Count}");
                }
                catch (CloudConnectionException e)
                {
                    // The status is cast to int so the numeric code is printed rather than its
                    // name.
                    Console.WriteLine($"Refused: {e.Message} (status {(int)e.StatusCode})");
                }
            }
        }
    }
}

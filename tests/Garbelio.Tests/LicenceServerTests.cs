using ConnectedClientLib;
using ConnectedClientLib.Factories;
using LicenceServer;
using RestSharp;
using System;
using System.Net;
using Xunit;

namespace Garbelio.Tests
{
    /// <summary>
    /// The client against the licence-server stand-in, which refuses everything.
    /// </summary>
    public class LicenceServerTests : IDisposable
    {
        private readonly LicenceServerStandIn _server = new LicenceServerStandIn();

        public LicenceServerTests()
        {
            // This accepts only the test server's own certificate. ServicePointManager is
            // process-wide, so Dispose puts it back.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => _server.IsOwnCertificate(certificate);
            FailOverWebServiceClient.GarbelioAzureServerHost = _server.FailOverAddress;
        }

        public void Dispose()
        {
            ServicePointManager.ServerCertificateValidationCallback = null;
            _server.Dispose();
        }

        private EmsSettings Settings => new EmsSettings { EmsServerHost = _server.Host };

        // Claim, heartbeat and release all need the registration, so none of them gets past this refusal.
        [Fact]
        public void Registration_IsRefused_SoNoLicenceSessionCanBeClaimed()
        {
            var e = Assert.Throws<CloudConnectionException>(() => new ConnectedWebServiceClient(Settings));
            Assert.Equal("YPS registration error (Forbidden)", e.Message);
        }

        [Fact]
        public void Registration_WithAnUntrustedCertificate_IsRejectedAsGone()
        {
            // With the callback cleared, the server's certificate goes through the default
            // validation.
            ServicePointManager.ServerCertificateValidationCallback = null;
            var e = Assert.Throws<CloudConnectionException>(() => new ConnectedWebServiceClient(Settings));
            Assert.Equal(HttpStatusCode.Gone, e.StatusCode);
        }

        [Fact]
        public void FallbackLookup_ServiceIsUp_ButTheLicenceIsRefused()
        {
            var client = new FailOverWebServiceClient();
            Assert.True(client.IsGarbelioLicenseServerUp("TeamPlan"));
            var e = Assert.Throws<CloudConnectionException>(() => client.GetEntitlementFeatures("ann", "eid-1"));
            Assert.Equal(HttpStatusCode.Forbidden, e.StatusCode);
        }

        [Fact]
        public void Verify_AcceptsTheSignedReply_ButNotAChangedBodyOrAStaleDate()
        {
            var client = RestClientFactory.Build($"https://{_server.Host}/YPServer");
            var now = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            var request = new RestRequest("/registrations", Method.POST).AddHeader("x-sfnt-date", now.ToString());
            var response = client.Execute(request);
            ResponseVerifier.Verify(request, response);

            // The date is 16 minutes old. This check uses the unaltered response, so only the date
            // is at fault.
            var stale = new RestRequest("/registrations", Method.POST).AddHeader("x-sfnt-date", (now - 16 * 60 * 1000).ToString());
            Assert.Equal(HttpStatusCode.Gone, Assert.Throws<CloudConnectionException>(() => ResponseVerifier.Verify(stale, response)).StatusCode);

            // The body is changed last, after both date checks have used the signed content.
            response.Content += " ";
            Assert.Equal(HttpStatusCode.Gone, Assert.Throws<CloudConnectionException>(() => ResponseVerifier.Verify(request, response)).StatusCode);
        }

        [Fact]
        public void Setup_TlsWithOlderVersions_AndNoProxyConfigured()
        {
            TlsConfig.Configure(true);
            var protocols = ServicePointManager.SecurityProtocol;
            Assert.True(protocols.HasFlag(SecurityProtocolType.Tls) && protocols.HasFlag(SecurityProtocolType.Tls11) && protocols.HasFlag(SecurityProtocolType.Tls12));
            Assert.Null(RestClientFactory.Build(_server.FailOverAddress).Proxy);
        }
    }
}

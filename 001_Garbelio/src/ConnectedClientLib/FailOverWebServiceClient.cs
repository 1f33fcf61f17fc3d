/*
 * Talks to the fall-back licence service over REST, either to check that it is reachable or to
 * fetch one entitlement's features for a named user. The fetch signs a GET with a millisecond
 * timestamp and sends it with key, user and machine headers. It then passes request and response
 * to ResponseVerifier, which reads that timestamp back from the request. Only a verified JSON body
 * for an enabled entitlement yields features, and other failures throw CloudConnectionException.
 */
using System;
using System.Collections.Generic;
using System.Net;
using ConnectedClientLib.Factories;
using Newtonsoft.Json;
using RestSharp;

namespace ConnectedClientLib
{
    public class FailOverWebServiceClient
    {
        private readonly RestClient _restClient;

        public FailOverWebServiceClient()
        {
            // The host is read once here, so changing GarbelioAzureServerHost later affects only
            // clients created afterwards.
            _restClient = RestClientFactory.Build(GarbelioAzureServerHost);
        }

        /// <summary>
        /// Check if the license server is up
        /// </summary>
        public bool IsGarbelioLicenseServerUp(string appName)
        {
            var requestUrl = $"IsServiceUp/{appName}";

            var request = new RestRequest(requestUrl)
                .AddHeader("x-api-key", ApiKey);

            var response = _restClient.Get(request);

            // Only 302 Found counts as up; a 200 OK or any other status returns false.
            return response.StatusCode == HttpStatusCode.Found;
        }

        public List<FailOverFeature> GetEntitlementFeatures(string namedUser, string eid)
        {
            var timeStamp = UtcTimeStamp;
            // The same timestamp goes into the signature and the x-sfnt-date header, so
            // ResponseVerifier can compare the response date against it.
            var authValue = AuthorizationValue(Method.GET.ToString(), timeStamp, "/GetLicense1.0");

            var requestUrl = $"getemslicense/{eid}";

            var request = new RestRequest(requestUrl);
            request.AddHeader("x-functions-key", FunctionsKey)
                .AddHeader("x-sfnt-date", timeStamp.ToString())
                .AddHeader("Authorization", authValue)
                .AddHeader("user", namedUser)
                .AddHeader("machine", Environment.MachineName);

            var response = _restClient.Get(request);
            if (response.StatusCode != HttpStatusCode.OK || response.Content == null)
            {
                throw new CloudConnectionException($"Failed to get license info for eid = {eid}", response);
            }
            // Runs after the status and null-content checks because verification hashes the
            // response body.
            ResponseVerifier.Verify(request, response);
            if (!response.ContentType.Contains("application/json"))
            {
                throw new CloudConnectionException($"Failed to get license info: {response.Content} The Garbelio-server is not responding, please try again!", response);
            }
            var ent = JsonConvert.DeserializeObject<FailOverEntitlement>(response.Content);
            if (ent == null)
            {
                throw new CloudConnectionException($"Failed to deserialise JSON for licence", HttpStatusCode.OK);
            }
            // A draft, disabled or closed entitlement gives an empty list rather than an
            // exception.
            if (!ent.IsEnabled)
            {
                // License present, but not enabled.
                return new List<FailOverFeature>();
            }
            return ent.features.feature;
        }

        #region PRIVATE

        /// <summary>
        /// Base address of the fall-back licence service.
        /// </summary>
        public static string GarbelioAzureServerHost { get; set; } = "https://license-service.example/api/V1/";

        private static string FunctionsKey => "<functions-key>";

        private static string ApiKey => "<api-key>";

        /// <summary>
        /// Unix milliseconds are counted from UTC, so Now gives the same value UtcNow would.
        /// </summary>
        private static long UtcTimeStamp => DateTimeOffset.Now.ToUnixTimeMilliseconds();

        private string AuthorizationValue(string httpMethod, long timeStamp, string canonicalizedResource)
        {
            // The "/GetLicense1.0" resource passed in has the same "/" + name + "1.0" form that
            // ResponseVerifier builds from the response's webservicename header.
            return
                    Crypto.GetSignature(httpMethod,
                                        "null",       //No Body in the request
                                        "null",       //No content-type
                                        $"x-sfnt-sha256:null",
                                        $"x-sfnt-date:{timeStamp}",    //utc timestamp ms  
                                        canonicalizedResource
                                        );


        }
        #endregion
    }
}

/*
 * Holds the process-wide login state that Query, IO and LoginForm share: the service base URI, the
 * access token and its expiry. GetExternalLoginProviders supplies the list the login form shows.
 * ParseUrlForAccessToken then takes the token from a URL the browser reaches after sign-in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;

namespace MiviVan.Api.Utilities
{
    public static class OwinAuthenticationServices
    {
        public static string BaseUri { get; set; }


        public static string AccessToken { get; set; }


	    public static DateTime? ExpiryDate { get; private set; }

		static OwinAuthenticationServices()
	    {
		    ExpiryDate = null;
	    }


		public static IEnumerable<ExternalLoginViewModel> GetExternalLoginProviders()
        {
            // This setting is global, so TLS 1.0 to 1.2 apply to every later request in the
            // process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;

            var client = new RestWebClient { Encoding = Encoding.UTF8 };
            string uri = string.Format("{0}/api/Account/ExternalLogins?returnUrl=%2F&generateState=true", BaseUri);

            try
            {
                string jsonResponse = client.DownloadString(new Uri(uri));

                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonResponse)))
                {
                    var json_serializer = new DataContractJsonSerializer(typeof(List<ExternalLoginViewModel>));
                    var externalLogins = json_serializer.ReadObject(ms) as List<ExternalLoginViewModel>;

                    foreach (var login in externalLogins)
                    {
                        // Each provider URL is prefixed with BaseUri so that the browser can
                        // navigate to it.
                        login.Url = BaseUri + login.Url;
                    }

                    return externalLogins;
                }
            }
            catch(System.Security.SecurityException)
            {
                // Security exceptions pass through unchanged. Any other failure is wrapped in an
                // InvalidOperationException that keeps the original as its inner exception.
                throw;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Unable to get login providers", ex);
            }
        }

        public static bool ParseUrlForAccessToken(string url)
        {
            int tokenIndex = url.IndexOf("access_token=", StringComparison.Ordinal);
            int expirationIndex = url.IndexOf("expires_in=", StringComparison.Ordinal);

            // Both keys must be present, or the stored token is left as it was and false is
            // returned.
            if (tokenIndex > -1 && expirationIndex > -1)
            {
                int endIndex = url.IndexOf("&", tokenIndex, StringComparison.Ordinal);
                if (endIndex < 0)
                    endIndex = url.Length;
                // For example, "...access_token=abc&expires_in=3600" yields "abc". With no
                // following "&", the value runs to the end of the URL.
                AccessToken = url.Substring(tokenIndex, endIndex - tokenIndex).Substring("access_token=".Length);

                endIndex = url.IndexOf("&", expirationIndex, StringComparison.Ordinal);
                if (endIndex < 0)
                    endIndex = url.Length;
                string seconds = url.Substring(expirationIndex, endIndex - expirationIndex).Substring("expires_in=".Length);

				var expiryDate = DateTime.Now;

				// For example, 3600 gives an expiry one hour from now. A non-numeric value keeps
				// the old ExpiryDate, but the call still returns true.
				if (Int32.TryParse( seconds, out var resultInt ))
				{
					expiryDate = expiryDate.AddSeconds( resultInt );
					ExpiryDate = expiryDate;
				}

				return true;
            }

            return false;
        }
    }
}

/*
 * Registers with a registration endpoint at construction to learn the web service URL, then
 * claims, updates and deletes license sessions on that service with signed XML requests. Every
 * request is built by BuildRestRequest, which signs the method, payload length, type and hash, a
 * timestamp and a canonicalized resource, and sends the matching headers. The session methods
 * depend on the client that registration stores, so a usable instance exists only after
 * registration succeeds. Failures surface as CloudConnectionException carrying the HTTP status and
 * any server error code, except in DeleteLicenseSession, which throws a plain Exception.
 * TraceLogger is a lazily created singleton whose Log output is switched by a registry value.
 */
using Garbelio.Sentinel.V5;

using Newtonsoft.Json;

using RestSharp;

using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace ConnectedClientLib
{
    public class ConnectedWebServiceClient
    {
        /// <summary>
        /// Sent as the x-sfnt-vendor header on every request; being static, it is shared by all
        /// instances.
        /// </summary>
        internal static string VendorId = "YOUR_VENDOR_ID";

        /// <summary>
        /// Assigned only by YPSRegister from the URL the registration response returns, and used by
        /// all three session methods.
        /// </summary>
        private RestClient _restClientWs;
        /// <summary>
        /// Each access builds a new EmsClient over whatever Settings holds at that moment.
        /// </summary>
        public EmsClient Ems => new EmsClient(Settings);

        public EmsSettings Settings { get; private set; } = new EmsSettings();

        /// <summary>
        /// Makes a blocking network call; if registration fails, the constructor throws
        /// CloudConnectionException and no instance is produced.
        /// </summary>
        public ConnectedWebServiceClient(EmsSettings ems_settings)
        {
            Settings = ems_settings;
            YPSRegister();
        }

        /// <summary>
        /// Milliseconds since the Unix epoch, which come out the same whether taken from local or
        /// UTC time, because the conversion normalizes the offset.
        /// </summary>
        private long GetUtcTimeStamp()
            => DateTimeOffset.Now.ToUnixTimeMilliseconds();

        /// <summary>
        /// canonicalizedResource is used only inside the signature, while resource is the path
        /// actually requested. Without a payload, the length, type and hash fields are signed as
        /// the literal text "null". For payload "&lt;a/&gt;", contentLength is "4", the UTF-16
        /// character count rather than a byte count.
        /// </summary>
        private RestRequest BuildRestRequest(Method method, string canonicalizedResource, string resource, string payload = null)
        {
            var payload_length = payload != null ? payload.Length.ToString() : "null";
            var content_type = payload != null ? "application/xml" : "null";
            var sha256 = payload != null ? Crypto.SHA256HexHashString(payload) : "null";
            // The same value goes into the signature and the x-sfnt-date header, so the two must
            // come from this single read.
            var timestamp = GetUtcTimeStamp();

            var sig = Crypto.GetSignature(new
            {
                httpMethod = method.ToString(),
                contentLength = payload_length,
                contentType = content_type,
                xsfntsha256 = $"x-sfnt-sha256:{sha256}",
                xsfntdate = $"x-sfnt-date:{timestamp}",
                canonicalizedResource
            });

            var request = new RestRequest(resource, method);
            // This header is always set, even when the signature records the content type as
            // "null".
            request.AddHeader("Content-Type", "application/xml");
            request.AddHeader("Accept", "application/xml;version=1.0");
            request.AddHeader("x-sfnt-date", timestamp.ToString());
            request.AddHeader("x-sfnt-vendor", VendorId);
            request.AddHeader("Authorization", sig);

            // The body is attached only when there is a payload; DELETE and PATCH here send none.
            if (payload != null)
                request.AddParameter("text/xml", payload, ParameterType.RequestBody);

            return request;
        }

        private void YPSRegister()
        {
            // The registration client is local and used once; only the returned service URL is
            // kept.
            var client = Factories.RestClientFactory.Build($"https://{Settings.EmsServerHost}/YPServer");

            var request = BuildRestRequest(Method.POST, "/registrations1.0", "/registrations");
            var response = client.Execute(request);

            // Verify runs before any status check, so it sees failed responses too.
            ResponseVerifier.Verify(request, response);

            if (response.ResponseStatus == ResponseStatus.Error)
                throw new CloudConnectionException("failed to query YPS register");

            // Both 200 and 201 count as success.
            if (response.StatusCode != HttpStatusCode.OK &&
                response.StatusCode != HttpStatusCode.Created)
                throw new CloudConnectionException($"YPS registration error ({response.StatusCode})");

            // Expects a <registration><url> structure; if either element is missing, Element
            // returns null and .Value throws NullReferenceException.
            var xdoc = XDocument.Parse(response.Content);
            var ws_url = xdoc.Element("registration").Element("url").Value;

            _restClientWs = Factories.RestClientFactory.Build(ws_url);
        }

        public string ClaimLicenseSession(Models.ConnectedFeatureModel connectedFeature)
        {
            #region 6 Requesting a Connected License Session
            Trace.WriteLine($"[ConnectedWebServiceClient.ClaimLicenseSession] claiming '{connectedFeature.FeatureName}' for named used '{connectedFeature.NamedUser}' (customer identifier '{connectedFeature.CustomerIdentifier}')");
            string body = connectedFeature.ToClaimBodyXml();
            RestRequest restclientrequest = BuildRestRequest(Method.POST, "/licenseSessions1.0", "/licenseSessions", body);

            IRestResponse restclientresponse = _restClientWs.Execute(restclientrequest);
            ResponseVerifier.Verify(restclientrequest, restclientresponse);

            // The content type is checked first because the body is parsed as XML below whatever
            // the status, including error responses.
            if (restclientresponse.ContentType == null)
                throw new CloudConnectionException("call to claim license session failed to return");

            if (!restclientresponse.ContentType.Contains("application/xml"))
                throw new CloudConnectionException("invalid content type");

            XDocument xResponse = XDocument.Parse(restclientresponse.Content);

            if (restclientresponse.StatusCode != HttpStatusCode.OK && restclientresponse.StatusCode != HttpStatusCode.Created)
            {
                Trace.WriteLine($"Failed to claim license session. Status code = {restclientresponse.StatusCode}, content = {restclientresponse.Content}");
                // The error body must contain <error><errorCode> holding an integer; otherwise
                // this line throws instead of the CloudConnectionException.
                int errorCode = Convert.ToInt32(xResponse.Element("error").Element("errorCode").Value);

                // Both branches pass errorCode, so ConcurrencyLimitedReached is true for 2021
                // either way; only the message differs.
                if (errorCode == 2021)
                    throw new CloudConnectionException("concurrency limit reached", restclientresponse.StatusCode, errorCode);

                throw new CloudConnectionException($"Failed to claim licence ({restclientresponse.StatusCode})", restclientresponse.StatusCode, errorCode);
            }

            string sessionId = xResponse.Element("licenseSession").Element("licenseSessionId").Value;
            // Keeps the first and last four characters, for example "ABCD1234WXYZ" becomes
            // "ABCD...WXYZ". An id shorter than four characters makes Substring throw.
            var redactedSessionId = sessionId.Substring(0, 4) + "..." + sessionId.Substring(sessionId.Length - 4);
            Trace.WriteLine($"[ConnectedWebServiceClient.ClaimLicenceSession] returning licence session id '{redactedSessionId}' *** NOTE: license session IDs returned by this API differ from those returned by the EMS REST API ***");
            return sessionId;
            #endregion
        }

        public void DeleteLicenseSession(string licenceSessionId)
        {
            #region 7 Deleting a License Session
            // Only the string's hash code is written to the trace, so the session id itself stays
            // out of the log.
            int x = licenceSessionId.GetHashCode();
            Trace.Write($"DeleteLicenseSession: deleting session (#{x})...");

            // The id is URL-encoded because it becomes a path segment.
            string encodedSessionId = WebUtility.UrlEncode(licenceSessionId);
            RestRequest restclientrequest = BuildRestRequest(Method.DELETE, "/licenseSessions1.0", $"licenseSessions/{encodedSessionId}");
            IRestResponse restclientresponse = _restClientWs.Execute(restclientrequest);
            ResponseVerifier.Verify(restclientrequest, restclientresponse);

            // These failures throw plain Exception, so a caller that catches only
            // CloudConnectionException or EmsException will not catch them.
            if (restclientresponse.ContentType == null || !restclientresponse.ContentType.Contains("application/xml"))
                throw new Exception("Failed to delete license session: " + restclientresponse.Content);

            if (restclientresponse.StatusCode != HttpStatusCode.OK)
                throw new Exception($"Failed to delete license session: {restclientresponse.Content} (Status Code = {restclientresponse.StatusCode})");

            Trace.WriteLine(" deleted");
            #endregion
        }

        /// <summary>
        /// Sends a PATCH with no body; only status 200 counts as success, and the body is parsed
        /// only on failure.
        /// </summary>
        public void UpdateLicenseSession(string licenceSessionId)
        {
            #region 8 Updating a Session
            int x = licenceSessionId.GetHashCode();
            string encodedSessionId = WebUtility.UrlEncode(licenceSessionId);

            RestRequest restclientrequest = BuildRestRequest(Method.PATCH, "/licenseSessions1.0", $"/licenseSessions/{encodedSessionId}");
            IRestResponse restclientresponse = _restClientWs.Execute(restclientrequest);
            ResponseVerifier.Verify(restclientrequest, restclientresponse);

            if (restclientresponse.ContentType == null)
                throw new CloudConnectionException("call to update license session failed to return", restclientresponse.StatusCode);

            if (!restclientresponse.ContentType.Contains("application/xml"))
                throw new CloudConnectionException("invalid content type", restclientresponse.StatusCode);

            if (restclientresponse.StatusCode != HttpStatusCode.OK)
            {
                XDocument xResponse = XDocument.Parse(restclientresponse.Content);
                int errorCode = Convert.ToInt32(xResponse.Element("error").Element("errorCode").Value);

                // Every branch throws. The numeric code is kept in the exception, so callers can
                // test ErrorCode rather than the message text.
                switch (errorCode)
                {
                    case 2013:
                        throw new CloudConnectionException("invalid session id", restclientresponse.StatusCode, errorCode);
                    case 2016:
                        throw new CloudConnectionException("error occurred in usage update", restclientresponse.StatusCode, errorCode);
                    case 2025:
                        throw new CloudConnectionException("session terminated", restclientresponse.StatusCode, errorCode);
                    case 2032:
                        throw new CloudConnectionException("maximum value of Usage Count allowed reached", restclientresponse.StatusCode, errorCode);
                    default:
                        throw new CloudConnectionException("unexpected error", restclientresponse.StatusCode, errorCode);
                }
            }
            #endregion
        }
    }

    public sealed class TraceLogger
    {
        /// <summary>
        /// Lazy's default mode is thread-safe, so the constructor and its registry read run once,
        /// on first access to Instance.
        /// </summary>
        private static readonly Lazy<TraceLogger> _instance = new Lazy<TraceLogger>(() => new TraceLogger());

        /// <summary>
        /// Static but assigned in the instance constructor, so it stays false until Instance is
        /// first read.
        /// </summary>
        private static bool _isEnabled = false;

        private TraceLogger()
        {
            _isEnabled = IsTraceLoggingEnabled();
            // Written unconditionally, whether or not logging turns out to be enabled.
            Trace.WriteLine($"TraceLogger initialized. Trace logging is {(_isEnabled ? "enabled" : "disabled")}");
        }

        private bool IsTraceLoggingEnabled()
        {
            // Logging is enabled only when this HKLM key exists and EnableTraceLogging is stored
            // as an int (a DWORD) equal to 1. A missing key or value, or a string "1", gives
            // false.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Mirilio\PowerProject TeamPlan\1.0\Licence\Gemalto"))
            {
                if (key != null)
                {
                    object v = key.GetValue("EnableTraceLogging");
                    if (v != null && v is int)
                    {
                        int ivalue = (int)v;
                        return ivalue == 1;
                    }
                }
            }
            return false;
        }

        public static TraceLogger Instance { get { return _instance.Value; } }

        /// <summary>
        /// Messages are dropped when disabled. ConnectedWebServiceClient calls Trace directly, so
        /// its output is not governed by this flag.
        /// </summary>
        public void Log(string message)
        {
            if (_isEnabled)
                Trace.WriteLine(message);
        }
    }

    public class EmsException : Exception
    {
        public HttpStatusCode StatusCode { get; set; }
        /// <summary>
        /// Null when the server returned no error code.
        /// </summary>
        public int? ErrorCode { get; set; }

        public EmsException(string description, HttpStatusCode statusCode, int? errorCode) : base(description)
        {
            StatusCode = statusCode;
            ErrorCode = errorCode;
        }
    }

    public class CloudConnectionException : EmsException
    {
        /// <summary>
        /// Comparing the nullable code with a constant yields false when ErrorCode is null.
        /// </summary>
        public bool NamedUserLimitReached => ErrorCode == _maxNamedUsersLimitReached;
        public bool ConcurrencyLimitedReached => ErrorCode == _concurrencyLimitReached;
        private const int _maxNamedUsersLimitReached = 1507;
        private const int _concurrencyLimitReached = 2021;

        /// <summary>
        /// StatusCode defaults to OK when none is given, so an OK status on this exception does not
        /// mean the call succeeded.
        /// </summary>
        public CloudConnectionException(string description, HttpStatusCode statusCode = HttpStatusCode.OK, int? errorCode = null) : base(description, statusCode, errorCode)
        {
        }

        /// <summary>
        /// The status is taken from the response; the error code still has to be passed separately.
        /// </summary>
        public CloudConnectionException(string description, IRestResponse response, int? errorCode = null) : base(description, response.StatusCode, errorCode)
        {
        }
    }
}

/*
 * Rejects a licence-service response unless three checks pass; each failure throws
 * CloudConnectionException with HttpStatusCode.Gone. First, the body's SHA-256 hex must equal the
 * contentsha256header value. Second, the authorization header must equal a signature rebuilt from
 * the request method and the response's own headers. Third, the response dateheader must fall
 * within 15 minutes of the request's x-sfnt-date.
 */
using RestSharp;
using System;
using System.Linq;
using System.Net;


namespace ConnectedClientLib
{
    public class ResponseVerifier
    {
        public static void Verify(IRestRequest request, IRestResponse response)
        {
            var responseHSH = Crypto.SHA256HexHashString(response.Content.ToString());

            //RSC-279 ---Even content-sha256 check fails, webcall must be considered as failed.. return no list
            var contentSha256Header = GetHeader(response.Headers, "contentsha256header");
            // The comparison is ordinal, so the header must match the computed hex exactly, letter
            // case included. A missing header reads as "".
            if (contentSha256Header != responseHSH)
            {
                throw new CloudConnectionException(HttpStatusCode.Gone.ToString(), HttpStatusCode.Gone);
            }

            var auth = GetHeader(response.Headers, "authorization");
            var date = GetHeader(response.Headers, "dateheader");
            var type = GetHeader(response.Headers, "contenttypeheader");
            var len = GetHeader(response.Headers, "contentlengthheader");
            var wsName = GetHeader(response.Headers, "webservicename");
            var canonicalizedResource = "/" + wsName + "1.0";

            var sign = Crypto.GetSignature(request.Method.ToString(), len, type, "x-sfnt-sha256:" + contentSha256Header, "x-sfnt-date:" + date, canonicalizedResource);
            if (auth != sign)
            {
                throw new CloudConnectionException(HttpStatusCode.Gone.ToString(), HttpStatusCode.Gone);
            }
            //response is fine, but a refresh is need

            var requestDate = GetHeader(request.Parameters, "x-sfnt-date");
            if (!ResponseWithinTolerance(requestDate, date))
            {
                throw new CloudConnectionException(HttpStatusCode.Gone.ToString(), HttpStatusCode.Gone);
            }
        }

        #region PRIVATE

        private static bool ResponseWithinTolerance(string dateRequest, string dateResponse)
        {
            // An empty or non-numeric date throws FormatException here rather than
            // CloudConnectionException.
            var requestDate = Convert.ToInt64(dateRequest);
            var responseDate = Convert.ToInt64(dateResponse);
            // 15 × 60 × 1000 = 900000 ms either way. For a request at 1000000000000, responses
            // dated 999999100000 through 1000000900000 pass.
            const int tolerance = 15 * 60 * 1000; //msec
            var upperBound = requestDate + tolerance;
            var lowerBound = requestDate - tolerance;
            return responseDate >= lowerBound &&
                   responseDate <= upperBound;
        }

        private static string GetHeader(System.Collections.Generic.IList<Parameter> headers, string key)
        {
            try
            {
                // Names match case-insensitively. When none matches, ToString on the null value
                // throws, and the catch returns "".
                return
                    headers.Where(x => string.Compare(x.Name, key, true) == 0).Select(x => x.Value).FirstOrDefault().ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }
        #endregion
    }
}

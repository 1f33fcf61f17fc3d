/*
 * Signs requests: GetSignature joins six request fields with newlines, HashAndEncode computes an
 * HMAC-SHA256 of that string with the static secret key, and the Base64 result follows the key id
 * in an "SCWS" header value. SHA256HexHashString gives a separate lowercase hex digest.
 */
using System;
using Newtonsoft.Json;

namespace ConnectedClientLib
{
    public class Crypto
    {
        internal static string ISVsecretkey = "<ISV_SECRET_KEY>";
        internal static string ISVsecretKeyId = "<ISV_SECRET_KEY_ID>";

        /// <summary>
        /// A null secret becomes an empty key. The message is encoded with the default encoding,
        /// decoded as UTF-8 and re-encoded as ASCII before hashing. The 32-byte digest comes back
        /// as 44 Base64 characters.
        /// </summary>
        public static string HashAndEncode(string message, string secret)
        {
            secret = secret ?? "";

            var encoding = new System.Text.ASCIIEncoding();

            byte[] keyByte = encoding.GetBytes(secret);

            byte[] mesageBytes = System.Text.Encoding.Default.GetBytes(message);
            String oldString = System.Text.Encoding.UTF8.GetString(mesageBytes);

            var messageUTF = encoding.GetBytes(oldString);

            using (var hmacsha256 = new System.Security.Cryptography.HMACSHA256(keyByte))
            {
                byte[] hashmessage = hmacsha256.ComputeHash(messageUTF);
                return Convert.ToBase64String(hashmessage);
            }
        }

        public static string SHA256HexHashString(string text)
        {
            var bytes = System.Text.Encoding.UTF8.GetBytes(text);
            using (var sha256 = new System.Security.Cryptography.SHA256Managed())
            {
                // BitConverter gives pairs such as "AB-0F". Removing the dashes and lowering the
                // case gives 64 hex characters, such as "ab0f...".
                return BitConverter.ToString(sha256.ComputeHash(bytes)).Replace("-", "").ToLower();
            }
        }

        /// <summary>
        /// Members are bound at runtime, so settings must expose all six names. With POST, 12,
        /// text/xml, h, d and /r, the signed string is "POST\n12\ntext/xml\nh\nd\n/r" and the
        /// result is "SCWS id:signature".
        /// </summary>
        public static string GetSignature(dynamic settings)
        {
            var httpMethod = settings.httpMethod.ToUpper() + "\n";
            var contentLength = settings.contentLength + "\n";
            var contentType = settings.contentType + "\n";
            var xsfntsha256 = settings.xsfntsha256 + "\n";
            var xsfntdate = settings.xsfntdate + "\n";
            var canonicalizedResource = settings.canonicalizedResource;

            var string_to_sign = httpMethod + contentLength + contentType + xsfntsha256 + xsfntdate + canonicalizedResource;

            var signature = HashAndEncode(string_to_sign, ISVsecretkey);

            return string.Format("SCWS {0}:{1}", ISVsecretKeyId, signature);
        }

        public static string GetSignature(string httpMethod, string contentLength, string contentType, string xsfntsha256, string xsfntdate, string canonicalizedResource)
            => GetSignature((dynamic)new { httpMethod, contentLength, contentType, xsfntsha256, xsfntdate, canonicalizedResource });
    }
}

using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;

internal partial class Module1
{
    internal static HttpStatusCodeEnum ToUnmanaged(HttpStatusCode status_code) => (HttpStatusCodeEnum)Convert.ToInt32(status_code);

    internal static string GetResponseMessageText(HttpResponseMessage responseMessage)
    {
        Task<string> task = responseMessage.Content.ReadAsStringAsync();
        // Blocks until the body is read.
        task.Wait();
        string result = task.Result;
        if (string.IsNullOrEmpty(result))
            result = responseMessage.ReasonPhrase ?? string.Empty;
        // If the body is empty and ReasonPhrase is null, the text is empty; quotes are stripped
        // because a JSON string body arrives wrapped in them.
        return result.Trim('"');
    }

    /// <summary>
    /// MD5 is always 16 bytes, so this Base64 text is always 24 characters.
    /// </summary>
    internal static string GetMD5HashFromStream(byte[] data) => Convert.ToBase64String(new MD5CryptoServiceProvider().ComputeHash(data), 0, 16);
}

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace MiviVan.Api.Utilities
{
    /// <summary>
    /// Sends the API's requests to OwinAuthenticationServices.BaseUri with the shared access token
    /// as a bearer token. Parameters follow the route as path segments, bodies and answers are
    /// JSON, and a 401 or 403 answer is raised as AccessDeniedException.
    /// </summary>
    public static class RestServiceUtilities
    {
        static RestWebClient CreateClient()
        {
            var client = new RestWebClient { Encoding = Encoding.UTF8 };
            if (OwinAuthenticationServices.AccessToken != null)
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + OwinAuthenticationServices.AccessToken;
            return client;
        }

        static Uri GetUri(string route, string[] parameters)
        {
            string path = string.Concat(parameters.Select(p => "/" + Uri.EscapeDataString(p)));
            return new Uri(OwinAuthenticationServices.BaseUri.TrimEnd('/') + "/" + route + path);
        }

        static T Send<T>(Func<RestWebClient, T> request)
        {
            using (var client = CreateClient())
            {
                try
                {
                    return request(client);
                }
                catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
                {
                    throw new AccessDeniedException();
                }
            }
        }

        public static T Get<T>(string route, params string[] parameters)
        {
            return JsonConvert.DeserializeObject<T>(Send(client => client.DownloadString(GetUri(route, parameters))));
        }

        public static int GetInt(string route)
        {
            return Get<int>(route);
        }

        public static bool GetBool(string route)
        {
            return Get<bool>(route);
        }

        /// <summary>
        /// The answer is null when the service holds no such project.
        /// </summary>
        public static Project? GetProject(string route)
        {
            return Get<Project?>(route);
        }

        /// <summary>
        /// Writes the answer's bytes to streamOut and rewinds it, so callers read it from the start.
        /// </summary>
        public static void GetStream(string route, Stream streamOut)
        {
            byte[] data = Send(client => client.DownloadData(GetUri(route, new string[0])));
            streamOut.Write(data, 0, data.Length);
            streamOut.Position = 0;
        }

        public static void Post(string route, params string[] parameters)
        {
            Send(client => client.UploadString(GetUri(route, parameters), ""));
        }

        public static T Post<T>(string route, object body)
        {
            return Post<T>(route, new string[0], body);
        }

        public static T Post<T>(string route, string[] parameters, object body)
        {
            return JsonConvert.DeserializeObject<T>(Send(client =>
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return client.UploadString(GetUri(route, parameters), JsonConvert.SerializeObject(body));
            }));
        }

        /// <summary>
        /// Sends the whole stream, from its start.
        /// </summary>
        public static void PostStream(string route, Stream stream)
        {
            var data = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(data);
            Send(client => client.UploadData(GetUri(route, new string[0]), data.ToArray()));
        }

        /// <summary>
        /// Uploads the file in the background. The completed callback's Result holds the answer,
        /// which GetPostFileResult reads.
        /// </summary>
        public static void PostFile(string route, string fileName, string[] parameters, UploadProgressChangedEventHandler progressCallback, UploadFileCompletedEventHandler completedCallback)
        {
            var client = CreateClient();
            client.UploadProgressChanged += progressCallback;
            client.UploadFileCompleted += completedCallback;
            client.UploadFileAsync(GetUri(route, parameters), fileName);
        }

        public static T GetPostFileResult<T>(byte[] result) where T : class
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(result));
        }
    }
}

/*
 * Creates a RestClient for a base URL and applies the user's system proxy before returning it.
 * Proxy errors are logged inside SetProxy, so Build still returns the client, only without a
 * proxy.
 */
using RestSharp;
using ConnectedClientLib.ExtensionMethods;

namespace ConnectedClientLib.Factories
{
    public class RestClientFactory
    {
        public static RestClient Build(string baseUrl)
        {
            TraceLogger.Instance.Log($"Creating RestClient with base URL: {baseUrl}");

            RestClient restclient = new RestClient(baseUrl);

            TraceLogger.Instance.Log("Setting proxy for RestClient if applicable.");
            restclient.SetProxy();

            TraceLogger.Instance.Log("RestClient created successfully.");

            return restclient;
        }
    }
}

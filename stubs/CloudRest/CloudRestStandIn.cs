// Stand-in for the Insight/SiteProgress REST cloud: an in-memory JSON store on 127.0.0.1 serving the routes the workers use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Newtonsoft.Json.Linq;

public class CloudRestStandIn : IDisposable
{
    /// <summary>JSON documents by route (the path below the base address).</summary>
    public readonly Dictionary<string, string> Documents = new Dictionary<string, string>();

    /// <summary>The Accept-Language header of the last request.</summary>
    public string LastLanguage;

    readonly HttpListener _listener = new HttpListener();
    readonly string _prefix;

    /// <summary>
    /// Serves at prefix (for example http://127.0.0.1:8741/). GET returns the document stored at
    /// the route, PUT stores one, POST stores a new one (201); a request without a bearer token
    /// gets 401 and an unknown route 404, each with a JSON string saying why.
    /// </summary>
    public CloudRestStandIn(string prefix)
    {
        _prefix = prefix;
        _listener.Prefixes.Add(prefix);
        _listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    /// <summary>Stores every property of a JSON object file: route to document.</summary>
    public void Load(string seedFile)
    {
        foreach (JProperty route in JObject.Parse(File.ReadAllText(seedFile)).Properties())
            Documents[route.Name] = route.Value.ToString();
    }

    void Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            lock (Documents)
                Answer(context.Request, context.Response);
        }
    }

    void Answer(HttpListenerRequest request, HttpListenerResponse response)
    {
        LastLanguage = request.Headers["Accept-Language"];
        string route = request.Url.AbsolutePath.Substring(new Uri(_prefix).AbsolutePath.Length);
        string body = new StreamReader(request.InputStream).ReadToEnd();
        string reply = null;
        if (request.Headers["Authorization"]?.StartsWith("Bearer ") != true)
        {
            response.StatusCode = 401;
            reply = "\"Sign-in required\"";
        }
        else if (request.HttpMethod == "GET" && !Documents.TryGetValue(route, out reply))
        {
            response.StatusCode = 404;
            reply = "\"Nothing at " + route + "\"";
        }
        else if (request.HttpMethod == "PUT" || request.HttpMethod == "POST")
        {
            response.StatusCode = request.HttpMethod == "POST" && !Documents.ContainsKey(route) ? 201 : 204;
            Documents[route] = body;
        }
        if (reply != null)
        {
            byte[] data = Encoding.UTF8.GetBytes(reply);
            response.ContentType = "application/json";
            response.OutputStream.Write(data, 0, data.Length);
        }
        response.Close();
    }

    public void Dispose()
    {
        _listener.Close();
    }

    /// <summary>
    /// The cloud hands out SAS addresses for blob transfer: a container on the blob endpoint of the
    /// storage emulator (its published development account), writable for a day.
    /// </summary>
    public static string ContainerSasUrl(string blobEndpoint, string container)
    {
        var account = CloudStorageAccount.Parse("DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;AccountKey="
            + "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==;BlobEndpoint=" + blobEndpoint);
        CloudBlobContainer blobs = account.CreateCloudBlobClient().GetContainerReference(container);
        blobs.CreateIfNotExists();
        return blobs.Uri + blobs.GetSharedAccessSignature(new SharedAccessBlobPolicy { Permissions = SharedAccessBlobPermissions.Read | SharedAccessBlobPermissions.Write | SharedAccessBlobPermissions.Create, SharedAccessExpiryTime = DateTimeOffset.UtcNow.AddDays(1) });
    }

    /// <summary>
    /// CloudRestStandIn.exe prefix [seed.json [blobEndpoint]]: serves until Enter is pressed; with a
    /// blob endpoint it first prints a container SAS address there.
    /// </summary>
    static void Main(string[] args)
    {
        using (var service = new CloudRestStandIn(args[0]))
        {
            if (args.Length > 1)
                service.Load(args[1]);
            if (args.Length > 2)
                Console.WriteLine("Container SAS: " + ContainerSasUrl(args[2], "example"));
            Console.WriteLine("Cloud REST stand-in on " + args[0]);
            Console.ReadLine();
        }
    }
}

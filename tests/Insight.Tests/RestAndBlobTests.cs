using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Xunit;

/// <summary>
/// REST JSON calls against the cloud REST stand-in, and blob transfer against azurite.
/// </summary>
public class RestAndBlobTests
{
    static int FreePort()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        return port;
    }

    [Fact]
    public void Json_is_put_posted_and_read_back_and_a_failed_call_gives_its_error_text()
    {
        string cloud = "http://127.0.0.1:" + FreePort() + "/";
        using (var service = new CloudRestStandIn(cloud))
        {
            RestMethods.SetAcceptedLanguage("de-DE");
            RestMethods.PutDataToRestService("token", cloud, "api/programmes/1", "{\"programmeName\":\"Plot 1\"}", "test");
            Assert.Equal(HttpStatusCode.Created, RestMethods.PostDataToRestService("token", cloud, "api/programmes/2", "{\"programmeName\":\"Plot 2\"}", "test"));
            Assert.Equal("{\"programmeName\":\"Plot 1\"}", RestMethods.GetDataFromRestService("token", cloud, "api/programmes/1", "test"));
            Assert.Equal("{\"programmeName\":\"Plot 2\"}", RestMethods.GetDataFromRestServiceEx("token", cloud + "api/programmes/2", "test"));
            Assert.Equal("de-DE", service.LastLanguage);

            // The ContentError variants throw with the body the service sent. The plain call
            // throws with the caller's name, the status code and the reason phrase.
            Assert.Equal("Nothing at api/programmes/3", Assert.Throws<HttpRequestException>(() => RestMethods.GetDataFromRestServiceContentError("token", cloud, "api/programmes/3", "test")).Message);
            Assert.Equal("test: 404 Not Found", Assert.Throws<HttpRequestException>(() => RestMethods.GetDataFromRestService("token", cloud, "api/programmes/3", "test")).Message);
            Assert.Equal("Sign-in required", Assert.Throws<HttpRequestException>(() => RestMethods.PutDataToRestServiceContentError(null, cloud, "api/programmes/1", "{}", "test")).Message);
            // Without a token the plain Post returns the status instead of throwing.
            Assert.Equal(HttpStatusCode.Unauthorized, RestMethods.PostDataToRestService(null, cloud, "api/programmes/1", "{}", "test"));
            Assert.Throws<HttpRequestException>(() => RestMethods.PostDataToRestServiceContentError(null, cloud, "api/programmes/1", "{}", "test"));
        }
    }

    [Fact]
    public void A_failed_call_with_an_empty_body_and_no_reason_phrase_gives_an_empty_error_text()
    {
        // 599 has no standard reason phrase, so ReasonPhrase stays null. With an empty body as
        // well, nothing is left to report.
        var response = new HttpResponseMessage((HttpStatusCode)599) { Content = new StringContent("") };
        Assert.Null(response.ReasonPhrase);
        Assert.Equal("", Module1.GetResponseMessageText(response));
    }

    [Fact]
    public void Each_blob_kind_goes_up_and_comes_back_and_a_big_one_in_several_blocks()
    {
        int port = FreePort();
        string root = AppContext.BaseDirectory;
        // Walks up from the build output until a folder holding stubs/azurite is found.
        while (!Directory.Exists(Path.Combine(root, "stubs", "azurite")))
            root = Path.GetDirectoryName(root);
        var azurite = Process.Start(new ProcessStartInfo("node",
            $"node_modules/azurite/dist/src/blob/main.js --blobHost 127.0.0.1 --blobPort {port} --inMemoryPersistence")
        { WorkingDirectory = Path.Combine(root, "stubs", "azurite"), RedirectStandardOutput = true, UseShellExecute = false });
        string file = Path.GetTempFileName();
        try
        {
            // Blocks until azurite reports it is listening. If the process exits first, ReadLine
            // gives null and Contains throws.
            while (!azurite.StandardOutput.ReadLine().Contains("successfully")) { }
            string sas = CloudRestStandIn.ContainerSasUrl("http://127.0.0.1:" + port + "/devstoreaccount1", "blobs");
            File.WriteAllText(file, "IFC model");
            foreach (RestMethods.AzureInteractionType type in Enum.GetValues(typeof(RestMethods.AzureInteractionType)))
            {
                Guid blob = Guid.NewGuid();
                RestMethods.UploadBlobToCloud(type, sas, blob, file);
                // "IFC model" is 9 bytes: WriteAllText writes UTF-8 without a byte order mark.
                Assert.Equal(9, RestMethods.DownloadBlobFromCloud(type, sas, blob, file + ".down"));
                Assert.Equal("IFC model", File.ReadAllText(file + ".down"));
            }

            // Two whole blocks plus 10 bytes, so the download needs three blocks and the last one
            // is short. Seed 1 gives the same bytes every run.
            var big = new byte[BlockDownloader.BlockSize * 2 + 10];
            new Random(1).NextBytes(big);
            File.WriteAllBytes(file, big);
            Guid bigBlob = Guid.NewGuid();
            RestMethods.UploadBlobToCloud(RestMethods.AzureInteractionType.Ifc, sas, bigBlob, file);
            Assert.Equal(big.Length, RestMethods.DownloadBlobFromCloud(RestMethods.AzureInteractionType.Ifc, sas, bigBlob, file + ".down"));
            Assert.Equal(big, File.ReadAllBytes(file + ".down"));
        }
        finally
        {
            // Killed in finally so no node process outlives a failed test; with in-memory
            // persistence nothing is left on disk.
            azurite.Kill();
            File.Delete(file);
            File.Delete(file + ".down");
        }
    }
}

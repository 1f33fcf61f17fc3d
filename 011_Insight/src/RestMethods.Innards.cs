using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Microsoft.WindowsAzure.Storage.Blob;

public partial class RestMethods
{
	/// <summary>
	/// A blob holds at most this many blocks, so a download takes bigger ranges than
	/// BlockDownloader.BlockSize when the blob needs more.
	/// </summary>
	private const int MaxBlocks = 50000;

	private static HttpClient CreateClient(string token)
	{
		HttpClient client = new HttpClient();
		if (!string.IsNullOrEmpty(token))
			client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
		ApplyLanguage(client);
		return client;
	}

	/// <summary>
	/// A failed call throws. The ContentError variants take the message from the response body
	/// (or its reason phrase); the others name the caller and the status.
	/// </summary>
	private static void CheckResponse(HttpResponseMessage response, string caller, bool content_error)
	{
		if (response.IsSuccessStatusCode)
			return;
		if (content_error)
			throw new HttpRequestException(Module1.GetResponseMessageText(response));
		throw new HttpRequestException(caller + ": " + (int)response.StatusCode + " " + response.ReasonPhrase);
	}

	private static void PutDataToRestServiceInnards(string token, string cloud_url, string url, string jsonData, string caller, bool content_error)
	{
		using (HttpClient client = CreateClient(token))
		{
			HttpResponseMessage response = client.PutAsync(cloud_url + url, new StringContent(jsonData, Encoding.UTF8, "application/json")).Result;
			CheckResponse(response, caller, content_error);
		}
	}

	/// <summary>
	/// Returns the status to the caller; only the ContentError variant throws on a failed call.
	/// </summary>
	private static HttpStatusCode PostDataToRestServiceInnards(string token, string cloud_url, string url, string json_data, string caller, bool content_error)
	{
		using (HttpClient client = CreateClient(token))
		{
			HttpResponseMessage response = client.PostAsync(cloud_url + url, new StringContent(json_data, Encoding.UTF8, "application/json")).Result;
			if (content_error)
				CheckResponse(response, caller, true);
			return response.StatusCode;
		}
	}

	private static string GetDataFromRestServiceInnards(string token, string api, string caller, bool content_error)
	{
		using (HttpClient client = CreateClient(token))
		{
			HttpResponseMessage response = client.GetAsync(api).Result;
			CheckResponse(response, caller, content_error);
			return response.Content.ReadAsStringAsync().Result;
		}
	}

	/// <summary>
	/// blobSasUrl is the container's SAS address; the blob gets the given name inside it.
	/// </summary>
	public static void UploadBlobToCloud(AzureInteractionType type, String blobSasUrl, String blobName, String filePath)
	{
		CloudBlockBlob blob = new CloudBlobContainer(new Uri(blobSasUrl)).GetBlockBlobReference(blobName);
		blob.UploadFromFile(filePath);
	}

	/// <summary>
	/// Writes the blob to filePath in ranges and returns its length in bytes.
	/// </summary>
	public static unsafe long DownloadBlobFromCloud(AzureInteractionType type, String sasToken, String blobName, String filePath)
	{
		CloudBlockBlob blob = new CloudBlobContainer(new Uri(sasToken)).GetBlockBlobReference(blobName);
		std.FwHandle fileName = default(std.FwHandle);
		fileName.Value = filePath;
		try
		{
			using (FileStream stream = File.Create(filePath))
			{
				return new BlockDownloader(type, blob, stream, &fileName, MaxBlocks).Download();
			}
		}
		finally
		{
			fileName.Free();
		}
	}
}

/*
 * Thin static entry points for REST and blob calls. Each pair of REST wrappers differs only in the
 * final flag passed to a shared Innards method: false for the plain form and true for the
 * ContentError form. The accepted language is stored in one static field for the whole process,
 * and ApplyLanguage adds it to a client. The blob wrappers turn the GUID into text and call the
 * string overloads.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

public partial class RestMethods
{
	public enum AzureInteractionType
	{
		Ifc,
		Programme,
		Baseline,
		Bookkeeping,
		SiteProgressProject,
		SiteProgressAttachment,
		GlobalLibraries
	}

	public static void SetAcceptedLanguage(string language)
	{
		m_accepted_language = language;
	}
	public static void PutDataToRestService(string token, string cloud_url, string url, string jsonData, string caller)
	{
		RestMethods.PutDataToRestServiceInnards(token, cloud_url, url, jsonData, caller, false);
	}
	public static void PutDataToRestServiceContentError(string token, string cloud_url, string url, string jsonData, string caller)
	{
		RestMethods.PutDataToRestServiceInnards(token, cloud_url, url, jsonData, caller, true);
	}
	/// <summary>
	/// Nothing is added while no language is set. Calling this twice on one client adds the header
	/// value twice.
	/// </summary>
	public static void ApplyLanguage(HttpClient client)
	{
		if (m_accepted_language != null)
		{
			string language = m_accepted_language;
			HttpRequestHeaders httpHeads = client.DefaultRequestHeaders;
			httpHeads.Add("Accept-Language", language);
		}
	}
	public static HttpStatusCode PostDataToRestService(string token, string cloud_url, string url, string json_data, string caller)
	{
		return RestMethods.PostDataToRestServiceInnards(token, cloud_url, url, json_data, caller, false);
	}
	public static HttpStatusCode PostDataToRestServiceContentError(string token, string cloud_url, string url, string json_data, string caller)
	{
		return RestMethods.PostDataToRestServiceInnards(token, cloud_url, url, json_data, caller, true);
	}

	public static string GetDataFromRestService(string token, string cloud_url, string url, string caller)
	{
		// The two parts are joined with no separator, so one of them must supply the '/'.
		string api = cloud_url + url;
		return RestMethods.GetDataFromRestServiceInnards(token, api, caller, false);
	}
	/// <summary>
	/// Takes a complete URL, with no base address added.
	/// </summary>
	public static string GetDataFromRestServiceEx(string token, string url, string caller)
	{
		return RestMethods.GetDataFromRestServiceInnards(token, url, caller, false);
	}
	public static string GetDataFromRestServiceContentError(string token, string cloud_url, string url, string caller)
	{
		string api = cloud_url + url;
		return RestMethods.GetDataFromRestServiceInnards(token, api, caller, true);
	}
	public static void UploadBlobToCloud(AzureInteractionType type, String blobSasUrl, Guid blobGuid, String filePath)
	{
		// Format "B" puts braces around the GUID and ToLower lowercases its hex digits, for
		// example {0f8fad5b-d9cb-469f-a165-70867728950e}.
		String strBlobGuid = blobGuid.ToString("B").ToLower();
		RestMethods.UploadBlobToCloud(type, blobSasUrl, strBlobGuid, filePath);
	}
	public static long DownloadBlobFromCloud(AzureInteractionType type, String sasToken, Guid blobGuid, String filePath)
	{
		String strBlobGuid = blobGuid.ToString("B").ToLower();
		return RestMethods.DownloadBlobFromCloud(type, sasToken, strBlobGuid, filePath);
	}

	private static string m_accepted_language;
}

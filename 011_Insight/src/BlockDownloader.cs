using System.IO;
using Microsoft.WindowsAzure.Storage.Blob;

internal class BlockDownloader
{
	private CloudBlockBlob blob_;
	private Stream stream_;
	private unsafe std.FwHandle* filename_;
	/// <summary>
	/// The upper limit on blocks used for a download, as given by the caller.
	/// </summary>
	private int maxBlocks_;
	private RestMethods.AzureInteractionType type_;

	public unsafe BlockDownloader(RestMethods.AzureInteractionType type, CloudBlockBlob blob, Stream stream, std.FwHandle* fileName, int maxBlocks)
	{
		blob_ = blob;
		stream_ = stream;
		filename_ = fileName;
		maxBlocks_ = maxBlocks;
		type_ = type;
	}
}

/*
 * Downloads a whole blob into the stream in consecutive ranges. Download first fetches the blob's
 * attributes for its length, then writes range after range in offset order. The file handle and
 * interaction type set by the constructor are only stored.
 */
using System.IO;
using Microsoft.WindowsAzure.Storage.Blob;

internal class BlockDownloader
{
	private CloudBlockBlob blob_;
	private Stream stream_;
	private unsafe std.FwHandle* filename_;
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

	/// <summary>
	/// Ranges are one block (4 MB) long unless the blob needs more than maxBlocks of them.
	/// </summary>
	public const long BlockSize = 4 * 1024 * 1024;

	public long Download()
	{
		blob_.FetchAttributes();
		long length = blob_.Properties.Length;
		// This rounds length divided by maxBlocks up, and never goes below 4 MB; maxBlocks must be
		// positive. Example: 100 MB with maxBlocks 10 gives 10 MB ranges, so ten requests. 10 MB
		// with maxBlocks 10 stays at 4 MB, giving ranges of 4, 4 and 2 MB.
		long blockSize = System.Math.Max(BlockSize, (length + maxBlocks_ - 1) / maxBlocks_);
		for (long offset = 0; offset < length; offset += blockSize)
			blob_.DownloadRangeToStream(stream_, offset, System.Math.Min(blockSize, length - offset));
		return length;
	}
}

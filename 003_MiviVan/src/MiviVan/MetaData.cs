using System;
using System.IO;
using System.Linq;
using Apex;

namespace MiviVan
{
	/// <summary>
	/// The top level node of a model's metadata.
	/// </summary>
	[ApexResource(ClassID.MetaData)]
	public class MetaData : Node
	{
		/// <summary>
		/// Gets a data node of the given type if it's included:
		/// </summary>
		public T GetDataNode<T>() where T : Node =>
			(T)Nodes.FirstOrDefault((n) => n is T);

		/// <summary>
		/// Load metadata from cloud, as stored in a zipped format
		/// </summary>
		public static MetaData LoadFromCloud(string projectID)
		{
			using (var ms = new MemoryStream())
			{
				// Cloud metadata is always gzip-compressed.
				var io = new Api.IO();
				io.GetMetaData(projectID, ms);
				return LoadFromZipStream(ms);
			}
		}

		/// <summary>
		/// Load metadata in uncompressed format
		/// </summary>
		public static MetaData LoadFromStream(Stream stream, Stream comparisonStream = null)
		{
			if (stream == null)
				return new MetaData();

			// Only seekable streams are checked for emptiness and rewound; others are read from
			// where they stand.
			if (stream.CanSeek)
			{
				if (stream.Length == 0)
					return new MetaData();

				stream.Position = 0;
			}

			using (var memoryStream = new MemoryStream())
			{
				stream.CopyTo(memoryStream);
				// Data processing is switched off during the load and turned back on in finally,
				// so a failed load does not leave it off.
				IfcNode.ProcessData = false;

				try
				{
					return (MetaData)Node.LoadFromStream(memoryStream, comparisonStream, true, true);
				}
				finally
				{
					IfcNode.ProcessData = true;
				}
			}
		}

		/// <summary>
		/// Load metadata in compressed format
		/// </summary>
		public static MetaData LoadFromZipStream(Stream stream)
		{
			// Stream.Length throws on a stream that can't seek, so this path needs a seekable
			// stream.
			if (stream == null || stream.Length <= 0)
				return new MetaData();

			using (var zip = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Decompress))
				return LoadFromStream(zip);
		}

		/// <summary>
		/// Save the metadata to a new stream, compressed if asked to
		/// </summary>
		public System.IO.MemoryStream SaveToStream(bool zipIt, bool activateDescendants = true)
		{
			if (!zipIt)
			{
				var ms = new MemoryStream();
				SaveToStream(ms, activateDescendants);
				ms.Position = 0;
				return ms;
			}

			using (var ms = new MemoryStream())
			{
				SaveToStream(ms, activateDescendants);
				ms.Position = 0;

				var outputStream = new MemoryStream();
				// The gzip stream is left open over outputStream, and disposing it flushes the
				// footer before the rewind.
				using (var zip = new System.IO.Compression.GZipStream(outputStream, System.IO.Compression.CompressionMode.Compress, true))
					ms.CopyTo(zip);
				outputStream.Position = 0;
				return outputStream;
			}
		}

		/// <summary>
		/// Upload the metadata to the cloud in a zipped format
		/// </summary>
		public void SaveToCloud(string projectID)
		{
			using (var ms = this.SaveToStream(zipIt: true))
			{
				var io = new Api.IO();
				io.UploadMetaData(projectID, ms);
			}
		}

		/// <summary>
		/// Save the zipped metadata to a file the user picks
		/// </summary>
		public void SaveAsTestFile(IIfcProductRoot productRoot, bool activateDescendants, string fileName = null)
		{
			const bool zipIt = true;
			using (var ms = this.SaveToStream(zipIt, activateDescendants))
			{
				string projectID = productRoot.CloudModelStringID;
				if (fileName == null) fileName = @"c:\BIMViewerTest\MetaTest_" + projectID;

				using (var save = new System.Windows.Forms.SaveFileDialog())
				{
					save.FileName = fileName;
					save.InitialDirectory = Path.GetDirectoryName(fileName);
					// Overwrite prompting is off, so an existing file is replaced without asking.
					save.OverwritePrompt = false;
					if (save.ShowDialog() != System.Windows.Forms.DialogResult.OK)
						return;
					fileName = save.FileName;
				}

				using (var file = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
					ms.CopyTo(file);
			}
		}

		/// <summary>
		/// Load zipped metadata from a file the user picks
		/// </summary>
		internal static MetaData LoadTestFile(IIfcProductRoot productRoot, out string fileName)
		{
			const bool zipIt = true;
			// Any failure, including a cancelled dialog, returns empty metadata; after an
			// exception the file name is set to null.
			try
			{
				string projectID = productRoot.CloudModelStringID;
				fileName = @"c:\BIMViewerTest\MetaTest_" + projectID;
				using (var load = new System.Windows.Forms.OpenFileDialog())
				{
					load.FileName = fileName;
					load.InitialDirectory = Path.GetDirectoryName(fileName);
					load.CheckFileExists = true;
					if (load.ShowDialog() != System.Windows.Forms.DialogResult.OK)
						return new MetaData();
					fileName = load.FileName;
				}

				using (var file = IFCHandler.ReadFileStream(fileName))
					return zipIt ? LoadFromZipStream(file) : LoadFromStream(file);
			}
			catch
			{
				fileName = default;
				return new MetaData();
			}
		}

		/// <summary>
		/// Replace the nodes of the same type as the given node with it
		/// </summary>
		public void ReplaceSimilarNodesWith(Node newNode) =>
			this.Nodes = this.Nodes.Where(node => node.GetType() != newNode.GetType()).Concat(new[] { newNode }).ToArray();
	}
}

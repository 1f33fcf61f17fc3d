using System;
using System.ServiceModel;

namespace Apex.AspIO
	{
	/// <summary>
	/// The import service's contract, as its client (<see cref="AspIOClient"/>) calls it: an IFC file
	/// is sent as a begin, the file's lines in batches, and an end that gives the new model's id.
	/// </summary>
	[ServiceContract]
	public interface IAspIO
		{
		[OperationContract]
		void BeginImportIfc(Guid accountID, Guid folderID, string fileName);

		[OperationContract]
		void ImportIfc(string[] commands);

		[OperationContract]
		Guid EndImportIfc();
		}
	}

using Apex;

namespace MiviVan
{
	/// <summary>IfcFileDescription: Inf about the file as a whole.</summary>
	[ApexResource(ClassID.IfcFileDescription)]
	public class IfcFileDescription : IfcFileNode, IIfcDontSave
	{
		/// <summary>
		/// Header record name matched when reading the file header.
		/// </summary>
		public const string TypeName = "FILE_DESCRIPTION";
	}

	/// <summary>IfcFileName: Name of the file within the file system.</summary>
	[ApexResource(ClassID.IfcFileName)]
	public class IfcFileName : IfcFileNode, IIfcDontSave
	{
		/// <summary>
		/// Header record name matched when reading the file header.
		/// </summary>
		public const string TypeName = "FILE_NAME";
	}
}

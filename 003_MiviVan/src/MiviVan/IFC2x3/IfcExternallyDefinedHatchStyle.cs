using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 213<br></br>
	/// Usage: deployment<br></br>
	/// </summary>
	[ApexResource(ClassID.IfcExternallyDefinedHatchStyle)]
	public class IfcExternallyDefinedHatchStyle : IfcExternalReference
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCEXTERNALLYDEFINEDHATCHSTYLE";

		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Adds no attributes; all of them come from the external reference base.
			base.AssignAttributes(parent, context, false);
			if (compress)
			{
				CompressSubNodes();
			}
		}
	}
}

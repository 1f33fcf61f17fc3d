using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 162<br></br>
	/// Usage: concrete<br></br>
	/// </summary>
	[ApexResource(ClassID.IfcDocumentReference)]
	public class IfcDocumentReference : IfcExternalReference
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCDOCUMENTREFERENCE";

		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// No attributes of its own; everything is read by the external reference base.
			base.AssignAttributes(parent, context, false);
			if (compress)
			{
				CompressSubNodes();
			}
		}
	}
}

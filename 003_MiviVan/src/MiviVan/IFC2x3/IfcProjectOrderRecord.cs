/*
 * Adds Records and PredefinedType to IfcControl. Records is not stored in a field; its getter
 * gathers child nodes. Only the enum is parsed and archived by this class.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCPROJECTORDERRECORD
	[ApexResource(ClassID.IfcProjectOrderRecord)]
	public class IfcProjectOrderRecord : IfcControl
	{
		// CONSTANTS
		public new const string TypeName = @"IFCPROJECTORDERRECORD";

		// ATTRIBUTES
		private sbyte predefinedType;

		#region Properties
		/// <summary>ATTRIBUTE 6: Records: SET [1:?] OF IfcRelAssignsToProjectOrder*/i</summary>
		[ApexResource(320)]
		public IfcRelAssignsToProjectOrder[] Records { get => GetChilds<IfcRelAssignsToProjectOrder>(); }

		/// <summary>ATTRIBUTE 7: PredefinedType: IfcProjectOrderRecordTypeEnum</summary>
		[ApexResource(321)]
		public IfcProjectOrderRecordTypeEnum PredefinedType { get { return (IfcProjectOrderRecordTypeEnum)predefinedType; } }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Zero-based index 6 is ATTRIBUTE 7. The enum is stored as sbyte.
			predefinedType = GetEnum<IfcProjectOrderRecordTypeEnum>(6);
			if (compress) CompressSubNodes();
		}
		/// <summary>
		/// Only predefinedType is archived here, after the base data.
		/// </summary>
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref predefinedType); }
		#endregion
	}
}

/*
 * Adds the railing PredefinedType to IfcBuildingElementType. The value is read at parse time,
 * stored as sbyte, and archived after the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCRAILINGTYPE
	[ApexResource(ClassID.IfcRailingType)]
	public class IfcRailingType : IfcBuildingElementType
	{
		// CONSTANTS
		public new const string TypeName = @"IFCRAILINGTYPE";

		// ATTRIBUTES
		private sbyte predefinedType;

		#region Properties
		/// <summary>ATTRIBUTE 10: PredefinedType: IfcRailingTypeEnum</summary>
		[ApexResource(340)]
		public IfcRailingTypeEnum PredefinedType { get { return (IfcRailingTypeEnum)predefinedType; } }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Zero-based index 9 is ATTRIBUTE 10. The value is read through GetEnum as a required
			// value.
			predefinedType = GetEnum<IfcRailingTypeEnum>(9);
			if (compress) CompressSubNodes();
		}
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref predefinedType); }
		#endregion
	}
}

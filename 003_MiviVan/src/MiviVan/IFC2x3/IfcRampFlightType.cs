/*
 * Adds the ramp-flight PredefinedType to IfcBuildingElementType. The value is read at parse time,
 * kept as sbyte, and archived after the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCRAMPFLIGHTTYPE
	[ApexResource(ClassID.IfcRampFlightType)]
	public class IfcRampFlightType : IfcBuildingElementType
	{
		// CONSTANTS
		public new const string TypeName = @"IFCRAMPFLIGHTTYPE";

		// ATTRIBUTES
		private sbyte predefinedType;

		#region Properties
		/// <summary>ATTRIBUTE 10: PredefinedType: IfcRampFlightTypeEnum</summary>
		[ApexResource(340)]
		public IfcRampFlightTypeEnum PredefinedType { get { return (IfcRampFlightTypeEnum)predefinedType; } }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Zero-based index 9 is ATTRIBUTE 10. The value is read through GetEnum as a required
			// value and cast back in the getter.
			predefinedType = GetEnum<IfcRampFlightTypeEnum>(9);
			if (compress) CompressSubNodes();
		}
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref predefinedType); }
		#endregion
	}
}

/*
 * Adds the curtain-wall PredefinedType to IfcBuildingElementType. The value is read at parse time
 * and appended to the archive after the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCCURTAINWALLTYPE
	[ApexResource(ClassID.IfcCurtainWallType)]
	public class IfcCurtainWallType : IfcBuildingElementType
	{
		// CONSTANTS
		public new const string TypeName = @"IFCCURTAINWALLTYPE";

		// ATTRIBUTES
		private sbyte predefinedType;

		#region Properties
		/// <summary>ATTRIBUTE 10: PredefinedType: IfcCurtainWallTypeEnum</summary>
		[ApexResource(340)]
		public IfcCurtainWallTypeEnum PredefinedType { get { return (IfcCurtainWallTypeEnum)predefinedType; } }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Zero-based index 9 is ATTRIBUTE 10. The enum is kept as sbyte, and the getter casts
			// it back to IfcCurtainWallTypeEnum.
			predefinedType = GetEnum<IfcCurtainWallTypeEnum>(9);
			if (compress) CompressSubNodes();
		}
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref predefinedType); }
		#endregion
	}
}

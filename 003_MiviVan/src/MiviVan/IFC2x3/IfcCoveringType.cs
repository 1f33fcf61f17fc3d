/*
 * Adds the covering PredefinedType to IfcBuildingElementType. The value is read once at parse time
 * and archived after the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCCOVERINGTYPE
	[ApexResource(ClassID.IfcCoveringType)]
	public class IfcCoveringType : IfcBuildingElementType
	{
		// CONSTANTS
		public new const string TypeName = @"IFCCOVERINGTYPE";

		// ATTRIBUTES
		private sbyte predefinedType;

		#region Properties
		/// <summary>ATTRIBUTE 10: PredefinedType: IfcCoveringTypeEnum</summary>
		[ApexResource(340)]
		public IfcCoveringTypeEnum PredefinedType { get { return (IfcCoveringTypeEnum)predefinedType; } }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Zero-based index 9 is ATTRIBUTE 10 in the summary. The enum is stored narrowed to
			// sbyte and cast back in the getter.
			predefinedType = GetEnum<IfcCoveringTypeEnum>(9);
			if (compress) CompressSubNodes();
		}
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref predefinedType); }
		#endregion
	}
}

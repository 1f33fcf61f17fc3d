/*
 * Adds the ShapeType enum to IfcBuildingElement. The value is read at parse time and archived
 * after the base fields; rendering is left to the base class.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCRAMP
	[ApexResource(ClassID.IfcRamp)]
	public class IfcRamp : IfcBuildingElement, IBuildingElementsDomain
	{
		// CONSTANTS
		public new const string TypeName = @"IFCRAMP";

		// ATTRIBUTES
		private sbyte shapeType;

		#region Properties
		/// <summary>ATTRIBUTE 9: ShapeType: IfcRampTypeEnum</summary>
		[ApexResource(340)]
		public IfcRampTypeEnum ShapeType { get { return (IfcRampTypeEnum)shapeType; } }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Zero-based index 8 is ATTRIBUTE 9. The enum is narrowed to sbyte and cast back in
			// the ShapeType getter.
			shapeType = GetEnum<IfcRampTypeEnum>(8);
			if (compress) CompressSubNodes();
		}
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref shapeType); }
		/// <summary>
		/// Adds nothing to the base rendering.
		/// </summary>
		protected override void Render(RenderContext context)
		{
			base.Render(context);
		}
		#endregion
	}
}

/*
 * Represents the IFCCURTAINWALL entity as an IfcBuildingElement without attributes of its own.
 * Both parsing and rendering pass to the base class.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCCURTAINWALL
	[ApexResource(ClassID.IfcCurtainWall)]
	public class IfcCurtainWall : IfcBuildingElement, IBuildingElementsDomain
	{
		// CONSTANTS
		public new const string TypeName = @"IFCCURTAINWALL";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		/// <summary>
		/// Adds nothing to the base rendering; the base output is used unchanged.
		/// </summary>
		protected override void Render(RenderContext context)
		{
			base.Render(context);
		}
		#endregion
	}
}

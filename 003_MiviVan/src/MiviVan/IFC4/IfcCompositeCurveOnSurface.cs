/*
 * Adds no attributes or drawing of its own to the composite curve; AssignAttributes reads the base
 * data, then compresses sub-nodes if asked.
 */
using Apex;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcCompositeCurveOnSurface4)]
	public class IfcCompositeCurveOnSurface : IfcCompositeCurve
	{
		public new const string TypeName = "IFCCOMPOSITECURVEONSURFACE";
		
		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			
			if (compress)
				CompressSubNodes(this);
		}
	}
}

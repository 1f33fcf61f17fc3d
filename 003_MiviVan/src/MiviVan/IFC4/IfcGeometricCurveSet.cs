/*
 * A geometric set type that reads only its base attributes, then compresses sub-nodes when asked.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcGeometricCurveSet4)]
	public class IfcGeometricCurveSet : IfcGeometricSet
	{
		public new const string TypeName = "IFCGEOMETRICCURVESET";
		
		
		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			
			if (compress)
				CompressSubNodes(this);
		}

	}
}

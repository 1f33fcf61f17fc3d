/*
 * Treats a loop made of one vertex as a one-point loop.
 */
using Apex;



namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcVertexLoop4)]
	public class IfcVertexLoop : IfcLoop
	{
		public new const string TypeName = "IFCVERTEXLOOP";

		// associated instances
		[ApexResource(310)]
		public IfcVertex LoopVertex { get { return GetChild<IfcVertex>(this); } }

		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			if (compress)
				CompressSubNodes(this);
		}

		public override WideVector3[] GetLoopPoints(RenderContext context, bool sameSense, errCalc errCalcFn)
		{
			IfcVertexPoint vp = LoopVertex as IfcVertexPoint;
			// Only a vertex point backed by a Cartesian point yields a result; any other vertex or
			// geometry gives null, and sameSense and errCalcFn do not change the outcome.
			if (vp != null) {
				var icp = vp.VertexGeometry as IfcCartesianPoint;
				if (icp != null) {
					return new WideVector3[] { icp.ToWideVector3() };
				}
			}

			return null;
		}
		
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

		}
	}
}

/*
 * Produces the sampled points of an edge that lies on a curve, trimmed to the edge and ordered by
 * the edge's own sense flag, read from attribute index 3.
 */
using Apex;

using System;
using System.Linq;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcEdgeCurve4)]
	public class IfcEdgeCurve : IfcEdge
	{
		public new const string TypeName = "IFCEDGECURVE";

		// attributes
		private bool sameSense;
		

		// associated instances
		[ApexResource(320)]
		public IfcCurve EdgeGeometry { get { return GetChild<IfcCurve>(this); } }

		// properties
		[ApexResource(321)]
		public new bool SameSense { get { return sameSense; } }
		

		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			
			sameSense = GetValue(this, 3, false);
			
			if (compress)
				CompressSubNodes(this);
		}

		public override WideVector3[] GetPoints(RenderContext context, bool receivedSameSense)
		{
			bool sameSense = this.SameSense;
			var mayBePoints = EdgeGeometry.CurvePoints3DTrimToEdgeCurve(context, this, sameSense);
			// When the curve cannot trim itself to this edge it returns null, and the base points,
			// requested in forward order, are reversed here if the edge runs against the curve.
			if (mayBePoints == null) {
				mayBePoints = base.GetPoints(context, true);
				
				if (!SameSense)
					Array.Reverse(mayBePoints);
			}

			return mayBePoints;
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref sameSense);
		}

	}
}

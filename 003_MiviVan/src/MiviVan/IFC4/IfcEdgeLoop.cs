/*
 * Builds a closed loop's point list by sampling each oriented edge in turn and joining them end to
 * start.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Apex;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcEdgeLoop4)]
	public class IfcEdgeLoop : IfcLoop
	{
		public new const string TypeName = "IFCEDGELOOP";

		// associated instances
		[ApexResource(310)]
		public IfcOrientedEdge[] EdgeList { get { return GetChilds<IfcOrientedEdge>(this); } }

		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			
			if (compress)
				CompressSubNodes(this);
		}


        public override WideVector3[] GetLoopPoints(RenderContext context, bool sameSense, errCalc errCalcFn = null)
        {
	        // For the opposite sense both the edge order and each edge's point order are reversed,
	        // so the loop is walked backwards.
	        var orientedEdges = sameSense ? EdgeList : EdgeList.Reverse();

			var triangleSets = new List<WideVector3[]>();
			// DoubleSampling stays set only while the edges are sampled and is cleared before
			// flattening.
			context.DoubleSampling = true;
        	foreach (var oe in orientedEdges) {
        		var poe = oe.GetPoints(context, true);
        		if (!sameSense) {
					Array.Reverse(poe);
        		}
        		triangleSets.Add(poe);
        		errCalcFn?.Invoke(poe);
        	}
			context.DoubleSampling = false;
			
			// flatten
			var points = new List<WideVector3>();
			{
				int count = triangleSets.Count;
				for ( int i = 0; i < count; i++ ) {
					points.AddRange(triangleSets[i]);
					// Each edge's last point repeats the next edge's first, so it is dropped:
					// edges [a,m,b] and [b,n,a] flatten to [a,m,b,n].
					points.RemoveAt(points.Count - 1);
				}
			}
			
			return points.ToArray();
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}

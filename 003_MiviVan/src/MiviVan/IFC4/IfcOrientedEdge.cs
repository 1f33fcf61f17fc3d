/*
 * Gives a direction to another edge: it samples the wrapped edge and reverses the result when its
 * orientation flag is false.
 */
using System;
using System.Linq;

using Apex;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcOrientedEdge4)]
	public class IfcOrientedEdge : IfcEdge
	{
		public new const string TypeName = "IFCORIENTEDEDGE";

		// attributes
		private bool orientation;
		
		
		// associated instances
		[ApexResource(320)]
		public IfcEdge EdgeElement { get { return GetChild<IfcEdge>(this); } }

		// properties
		[ApexResource(321)]
		public bool Orientation { get { return orientation; } }
		


		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			
			orientation = GetValue(this, 3, false);
			
			if (compress)
				CompressSubNodes(this);
		}
		
		public override WideVector3[] GetPoints(RenderContext context, bool sameSense)
		{
			// The sameSense argument is passed straight to the wrapped edge, and Array.Reverse
			// then flips the returned array in place.
			var cpOnTrimmedCurvePerIfcSubedge = EdgeElement.GetPoints(context, sameSense);
			if (!Orientation) {
				Array.Reverse(cpOnTrimmedCurvePerIfcSubedge);
			}

			return cpOnTrimmedCurvePerIfcSubedge;
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref orientation);
		}

		public override string ToString()
		{
			// Formats as '#id IfcOrientedEdge: ori flag, edge' using the wrapped edge's own
			// ToString.
			return string.Format("#{0} IfcOrientedEdge: ori {1}, edge {2}", IDNumber, orientation, EdgeElement );
		}
	}
}

/*
 * Wraps one loop of a face together with an orientation flag and feeds that loop to the
 * tessellator as a contour, computing a unit normal so degenerate loops can be rejected.
 */
using System;
using System.Linq;

using Apex;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcFaceBound4)]
	public class IfcFaceBound : IfcTopologicalRepresentationItem
	{
		public new const string TypeName = "IFCFACEBOUND";

		// attributes
		private bool orientation;

		// associated instances
		[ApexResource(310)]
		public IfcLoop Bound { get { return GetChild<IfcLoop>(this); } }

		// properties
		[ApexResource(311)]
		public bool Orientation { get { return orientation; } }
		

		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			orientation = GetValue(this, 1, false);

			if (compress)
				CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref orientation);
		}

		public	WideVector3 UnitNormal(WideVector3[] vertices)
		{
			WideVector3 normal = new WideVector3(0, 0, 0);
			int count = vertices.Length;

			int prev = count - 1;

			for (int i = 0; i < count; ++i) 
			{
				// Newell's method: each edge from prev to i adds its projected-area terms, with
				// prev starting at the last vertex so the closing edge counts.
				normal.X = normal.X + ((vertices[i].Y - vertices[prev].Y) * (vertices[i].Z + vertices[prev].Z));
				normal.Y = normal.Y + ((vertices[i].Z - vertices[prev].Z) * (vertices[i].X + vertices[prev].X));
				normal.Z = normal.Z + ((vertices[i].X - vertices[prev].X) * (vertices[i].Y + vertices[prev].Y));
				prev = i;
			}

			// The sum is negated, so the triangle (0,0,0),(1,0,0),(0,1,0) sums to (0,0,-1) and
			// returns (0,0,1).
			return -normal.Normalized;
		}

		internal int AddFlatGeometry(RenderContext context, WideVector3[] points = null)
		{
			if (points == null) {
				points = Bound.GetLoopPoints(context, true);
				IFC2x3.IfcFace.RemoveColinearPointsFromLoop(ref points, false);

				// Points passed in are used as given; only freshly sampled ones are cleaned and
				// flipped for a false Orientation.
				if (!Orientation)
					Array.Reverse(points);
			}

			int ptCount = points.Length;

			// avoid ill-formed polyloop internal SDK exception
			if( double.IsNaN(UnitNormal(points).X) )
				return 0;

			context.DDC.dc.AddTessContour3(points, (uint)ptCount);

			// Returns the number of points added; 0 means the loop was skipped because its normal
			// had a NaN X.
			return ptCount;
		}
        public WideVector3[] GetLoopPoints(RenderContext context)
        {
            return Bound.GetLoopPoints(context, Orientation);
        }
    }
}

/*
 * Holds a virtual grid intersection: the intersecting axes are IfcGridAxis children, and the
 * offset distances are a double list at attribute index 1. FindIntersection turns the first two
 * axes into polylines, finds the shortest connection between any segment of one and any segment of
 * the other, and returns the midpoint of that connection in grid space. Only the offsets are
 * archived.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcVirtualGridIntersection)]		
	public class IfcVirtualGridIntersection : IfcEntity
	{
		public const string TypeName = "IFCVIRTUALGRIDINTERSECTION";
		
		private double[] offsetDistances;

		[ApexResource(310)]
		public IfcGridAxis[] IntersectingAxes
		{
			get
			{
				return GetChilds<IfcGridAxis>(this);
			}
		}

		[ApexResource(311)]
		public double[] OffsetDistances
		{
			get
			{
				return offsetDistances;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
			// Only index 1 is read here; the axes come from the child nodes.
			this.offsetDistances = GetDoubleList(this, 1);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			ar.SerializeUpgradedFloatArray( ref this.offsetDistances  );
        }

		/// <summary>
		/// Returns the grid-space midpoint of the closest approach between the first two axes, and
		/// sets gridTransform to their grid's cumulative placement. On failure it returns null and
		/// sets gridTransform to the identity.
		/// </summary>
		public WideVector3? FindIntersection(RenderContext context, out WideMatrix43 gridTransform)
		{
			var axes = this.IntersectingAxes;
			// With fewer than two axes there is no pair to intersect, so the out value is still
			// given a defined matrix before the method returns null.
			if (axes.Length < 2)
			{
				gridTransform = WideMatrix43.Identity;
				return null;
			}

			WideVector3[]
				axis1Points = axes[0].AxisCurve.CurvePoints3D(context, false),
				axis2Points = axes[1].AxisCurve.CurvePoints3D(context, false);

			// An axis needs at least two points to form a segment, because the loops below pair
			// each point with the next one.
			if (axis1Points.Length < 2 || axis2Points.Length < 2)
			{
				gridTransform = WideMatrix43.Identity;
				return null;
			}

			// The tracker keeps the shortest connection it has been given across all segment
			// pairs.
			ShortestSegmentTracker shortestSegmentTracker = new ShortestSegmentTracker();

			// Every segment of axis 1 is tested against every segment of axis 2: with 3 and 4
			// points that is 2 times 3, or 6 pairs.
			for (int axis1Index = 0; axis1Index < axis1Points.Length - 1; axis1Index += 1)
			{
				WideLine3 axis1 = new WideLine3(axis1Points[axis1Index], axis1Points[axis1Index + 1]);

				for (int axis2Index = 0; axis2Index < axis2Points.Length - 1; axis2Index += 1)
				{
					WideLine3 axis2 = new WideLine3(axis2Points[axis2Index], axis2Points[axis2Index + 1]);

					WideLine3 connection = WideLine3.ShortestSegmentConnectingTwoSegments(axis1, axis2);

					shortestSegmentTracker.Consider(connection);
				}
			}

			// The grid of the first axis gives the transform, computed uncached on each call, and
			// the midpoint is mapped through it before it is returned.
			gridTransform = axes[0].Grid.ObjectPlacement.UncachedCumulativeTransform(context);
			return gridTransform.TransformCoord(shortestSegmentTracker.Shortest.Mid);
		}
	}
}

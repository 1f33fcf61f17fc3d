/*
 * Loads a trapezium profile's four dimensions from attributes 3 to 6, archives them, and
 * tessellates a four-corner polygon centred on the origin into a flat triangle soup.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcTrapeziumProfileDef)]
	public class IfcTrapeziumProfileDef : IfcParameterizedProfileDef
	{
		public const string TypeName = "IFCTRAPEZIUMPROFILEDEF";

		private double bottomXDim;
		[ApexResource(320)]
		public double BottomXDim => bottomXDim;

		private double topXDim;
		[ApexResource(321)]
		public double TopXDim => topXDim;

		private double yDim;
		[ApexResource(322)]
		public double YDim => yDim;

		private double topXOffset;
		[ApexResource(323)]
		public double TopXOffset => topXOffset;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			bottomXDim = GetDouble(3);
			topXDim = GetDouble(4);
			yDim = GetDouble(5);
			topXOffset = GetDouble(6);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref bottomXDim);
			ar.SerializeExFloat(ref topXDim);
			ar.SerializeExFloat(ref yDim);
			ar.SerializeExFloat(ref topXOffset);
		}

		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			WideMatrix43 matrix = Transform(context);
			WideVector3 normal = -matrix.ZDirection;
			double halfDx = bottomXDim * 0.5;
			double halfDy = yDim * 0.5;
			var definer = context.DDC.dc;
			definer.StartTess3(100u, 0, false, normal);

			// define the outer contour of the trapezium profile
			var xs = new[] { -halfDx, -halfDx + topXOffset, -halfDx + topXOffset + topXDim, halfDx };
			var ys = new[] { -halfDy, halfDy };
			// The corners are listed as two on y = -halfDy and then two on y = +halfDy. They are
			// mapped through the profile transform and passed as one contour.
			var pts = new WideVector2[] {
				new WideVector2(xs[1], ys[0]),
				new WideVector2(xs[2], ys[0]),
				new WideVector2(xs[3], ys[1]),
				new WideVector2(xs[0], ys[1])
			}.TransformedBy(matrix);
			definer.AddTessContour3(pts, (uint)pts.Length);

			var fts = new FlatTriangleSoup(false);
			definer.EndTess(fts);
			return fts;
		}
	}
}

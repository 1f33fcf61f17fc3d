/*
 * Loads a U-shaped profile from attributes 3 to 10, archives its eight dimensions, and tessellates
 * its outline as a straight-edged polygon. Fillet, edge radius and flange slope are not used for
 * the geometry. A positive value only sets a static flag shared by all instances.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcUShapeProfileDef)]
	public class IfcUShapeProfileDef : IfcParameterizedProfileDef
	{
		public const string TypeName = "IFCUSHAPEPROFILEDEF";

		private double depth;
		[ApexResource(320)]
		public double Depth => depth;

		private double flangeWidth;
		[ApexResource(321)]
		public double FlangeWidth => flangeWidth;

		private double webThickness;
		[ApexResource(322)]
		public double WebThickness => webThickness;

		private double flangeThickness;
		[ApexResource(323)]
		public double FlangeThickness => flangeThickness;

		private double? filletRadius;
		[ApexResource(324)]
		public double? FilletRadius => filletRadius;

		private double? edgeRadius;
		[ApexResource(325)]
		public double? EdgeRadius => edgeRadius;

		private double? flangeSlope;
		[ApexResource(326)]
		public double? FlangeSlope => flangeSlope;

		private double? centreOfGravityInX;
		[ApexResource(327)]
		public double? CentreOfGravityInX => centreOfGravityInX;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			depth = GetDouble(3);
			flangeWidth = GetDouble(4);
			webThickness = GetDouble(5);
			flangeThickness = GetDouble(6);
			filletRadius = GetOptionalDouble(7);
			edgeRadius = GetOptionalDouble(8);
			flangeSlope = GetOptionalDouble(9);
			centreOfGravityInX = GetOptionalDouble(10);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref depth);
			ar.SerializeExFloat(ref flangeWidth);
			ar.SerializeExFloat(ref webThickness);
			ar.SerializeExFloat(ref flangeThickness);
			ar.SerializeExFloat(ref filletRadius);
			ar.SerializeExFloat(ref edgeRadius);
			ar.SerializeExFloat(ref flangeSlope);
			ar.SerializeExFloat(ref centreOfGravityInX);
		}

		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			WideMatrix43 matrix = Transform(context);
			WideVector3 normal = -matrix.ZDirection;
			// The flange width spans the whole x extent, so the web sits at x = -halfDx and the
			// opening faces +x.
			double halfDx = FlangeWidth * 0.5;
			double halfDz = Depth * 0.5;
			var definer = context.DDC.dc;
			definer.StartTess3(100u, 0, false, normal);
			// Null optional values compare false, so only present, positive values reach the flag.
			if ((filletRadius > 0) || (edgeRadius > 0) || (flangeSlope > 0))
			{
				if (!suppressFilletMessage)
				{
					suppressFilletMessage = true;
				}
			}

			// define the outer contour of the U profile
			var xs = new[] { -halfDx, -halfDx + webThickness, halfDx };
			var zs = new[] { -halfDz, -halfDz + flangeThickness, -halfDz + flangeThickness, halfDz - flangeThickness, halfDz - flangeThickness, halfDz };
			// Eight corners trace the outline: along the bottom flange, in along the web's inner
			// face, out along the top flange and back down the web's outer face.
			var pts = new WideVector2[] {
				new WideVector2(xs[0], zs[0]),
				new WideVector2(xs[2], zs[0]),
				new WideVector2(xs[2], zs[1]),
				new WideVector2(xs[1], zs[2]),
				new WideVector2(xs[1], zs[3]),
				new WideVector2(xs[2], zs[4]),
				new WideVector2(xs[2], zs[5]),
				new WideVector2(xs[0], zs[5])
			}.TransformedBy(matrix);
			definer.AddTessContour3(pts, (uint)pts.Length);

			var fts = new FlatTriangleSoup(false);
			definer.EndTess(fts);
			return fts;
		}

		private static bool suppressFilletMessage;
	}
}

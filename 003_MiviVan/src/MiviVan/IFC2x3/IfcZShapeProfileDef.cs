/*
 * Loads a Z-shaped profile from attributes 3 to 8, archives its six dimensions, and tessellates
 * its outline as one eight-corner polygon. The two radii are not used for the geometry and only
 * set a static flag shared by all Z profiles.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcZShapeProfileDef)]
	public class IfcZShapeProfileDef : IfcParameterizedProfileDef
	{
		public const string TypeName = "IFCZSHAPEPROFILEDEF";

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

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			depth = GetDouble(3);
			flangeWidth = GetDouble(4);
			webThickness = GetDouble(5);
			flangeThickness = GetDouble(6);
			filletRadius = GetOptionalDouble(7);
			edgeRadius = GetOptionalDouble(8);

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
		}

		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			WideMatrix43 matrix = Transform(context);
			WideVector3 normal = -matrix.ZDirection;
			double halfTw = webThickness * 0.5;
			// Each flange spans flangeWidth with the web included, so it reaches flangeWidth minus
			// halfTw from the centre; e.g. flangeWidth 50 and webThickness 6 give halfTw 3, halfDy
			// 47 and a top flange running from -3 to 47.
			double halfDy = flangeWidth - halfTw;
			double halfDz = depth * 0.5;
			var definer = context.DDC.dc;
			definer.StartTess3(100u, 0, false, normal);
			if ((filletRadius > 0) || (edgeRadius > 0))
			{
				if (!suppressTweaksMessage)
				{
					suppressTweaksMessage = true;
				}
			}

			// define the outer contour of the Z profile
			var ys = new[] { -halfDy, -halfTw, halfTw, halfDy };
			// With depth 200 and flangeThickness 10, zs = -100, -90, 90, 100.
			var zs = new[] { -halfDz, -halfDz + flangeThickness, halfDz - flangeThickness, halfDz };
			// The outline climbs the web's right face to the top flange, which runs to +halfDy,
			// returns along the top and descends the web's left face. It ends along the bottom
			// flange, which runs to -halfDy.
			var pts = new WideVector2[] {
				new WideVector2(ys[2], zs[0]),
				new WideVector2(ys[2], zs[2]),
				new WideVector2(ys[3], zs[2]),
				new WideVector2(ys[3], zs[3]),
				new WideVector2(ys[1], zs[3]),
				new WideVector2(ys[1], zs[1]),
				new WideVector2(ys[0], zs[1]),
				new WideVector2(ys[0], zs[0])
			}.TransformedBy(matrix);
			definer.AddTessContour3(pts, (uint)pts.Length);

			var fts = new FlatTriangleSoup(false);
			definer.EndTess(fts);
			return fts;
		}

		private static bool suppressTweaksMessage;
	}
}

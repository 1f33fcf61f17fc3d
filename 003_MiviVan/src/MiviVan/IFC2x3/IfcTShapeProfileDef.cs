/*
 * Loads a T-shaped parameterized profile from attributes 3 to 12, archives its ten dimensions, and
 * builds its cross section as one straight-edged polygon tessellated into a flat triangle soup.
 * Only depth, flange width, web thickness and flange thickness shape the polygon. Radii and slopes
 * only set a shared static flag.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcTShapeProfileDef)]
	public class IfcTShapeProfileDef : IfcParameterizedProfileDef
	{
		public const string TypeName = "IFCTSHAPEPROFILEDEF";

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

		private double? flangeEdgeRadius;
		[ApexResource(325)]
		public double? FlangeEdgeRadius => flangeEdgeRadius;

		private double? webEdgeRadius;
		[ApexResource(326)]
		public double? WebEdgeRadius => webEdgeRadius;

		private double? webSlope;
		[ApexResource(327)]
		public double? WebSlope => webSlope;

		private double? flangeSlope;
		[ApexResource(328)]
		public double? FlangeSlope => flangeSlope;

		private double? centreOfGravityInY;
		[ApexResource(329)]
		public double? CentreOfGravityInY => centreOfGravityInY;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			depth = GetDouble(3);
			flangeWidth = GetDouble(4);
			webThickness = GetDouble(5);
			flangeThickness = GetDouble(6);
			filletRadius = GetOptionalDouble(7);
			flangeEdgeRadius = GetOptionalDouble(8);
			webEdgeRadius = GetOptionalDouble(9);
			webSlope = GetOptionalDouble(10);
			flangeSlope = GetOptionalDouble(11);
			centreOfGravityInY = GetOptionalDouble(12);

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
			ar.SerializeExFloat(ref flangeEdgeRadius);
			ar.SerializeExFloat(ref webEdgeRadius);
			ar.SerializeExFloat(ref webSlope);
			ar.SerializeExFloat(ref flangeSlope);
			ar.SerializeExFloat(ref centreOfGravityInY);
		}

		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			// Points are built in profile coordinates and mapped through this transform, and the
			// negated Z direction is passed as the tessellation normal.
			WideMatrix43 matrix = Transform(context);
			WideVector3 normal = -matrix.ZDirection;
			double halfDy = FlangeWidth * 0.5;
			double halfDz = Depth * 0.5;
			double halfTw = WebThickness * 0.5;
			var definer = context.DDC.dc;
			definer.StartTess3(100u, 0, false, normal);
			// A comparison with a null nullable is false, so only present, positive values set the
			// flag; the flag is static, so once set it is shared by every T profile.
			if ((filletRadius > 0) || (flangeEdgeRadius > 0) || (webEdgeRadius > 0) || (webSlope > 0) || (flangeSlope > 0))
			{
				if (!suppressTweaksMessage)
				{
					suppressTweaksMessage = true;
				}
			}

			// define the outer contour of the T profile
			var ys = new[] { -halfDy, -halfTw, -halfTw, halfTw, halfTw, halfDy };
			var zs = new[] { -halfDz, -halfDz + flangeThickness, -halfDz + flangeThickness, halfDz };
			// Eight corners trace the outline once: from the flange's bottom right corner, up the
			// right side, over the top of the web and down the left side.
			var pts = new WideVector2[] {
				new WideVector2(ys[5], zs[0]),
				new WideVector2(ys[5], zs[1]),
				new WideVector2(ys[4], zs[2]),
				new WideVector2(ys[3], zs[3]),
				new WideVector2(ys[2], zs[3]),
				new WideVector2(ys[1], zs[2]),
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

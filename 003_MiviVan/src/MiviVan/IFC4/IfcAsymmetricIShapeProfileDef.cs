/*
 * Holds the dimensions of an I-shaped profile whose two flanges can differ. AssignAttributes reads
 * them from attribute slots 3 to 14, and it must run first because the other methods only read the
 * fields it fills. Serialize passes the same twelve fields by ref to the archive in slot order,
 * after the base data. GetObjectSpacePoints builds a twelve-point outline with square corners,
 * centred on the origin. LerpWithSimilar blends every field and the placement transform of two
 * such profiles. Fillet radii, edge radii and slopes are stored, serialized and blended, but they
 * never change the outline.
 */
namespace MiviVan.IFC4 {
	using Apex;

	[Apex.ApexResource(Apex.ClassID.IfcAsymmetricIShapeProfileDef4)]
	public class IfcAsymmetricIShapeProfileDef : IfcParameterizedProfileDef {
		public const string TypeName = "IFCASYMMETRICISHAPEPROFILEDEF";
		private double? bottomFlangeFilletRadius;
		private double bottomFlangeWidth;
		private double overallDepth;
		private double webThickness;
		private double bottomFlangeThickness;
		private double topFlangeWidth;
		/// <summary>
		/// Static, so it is shared by every instance. GetObjectSpacePoints sets it to true the
		/// first time it meets a positive fillet radius or slope, and nothing here sets it back.
		/// </summary>
		private static bool suppressTweaksMessage;
		[Apex.ApexResource(330)]
		public double BottomFlangeWidth {
			get { return bottomFlangeWidth; }
		}
		[Apex.ApexResource(331)]
		public double OverallDepth {
			get { return overallDepth; }
		}
		[Apex.ApexResource(332)]
		public double WebThickness {
			get { return webThickness; }
		}
		[Apex.ApexResource(333)]
		public double BottomFlangeThickness {
			get { return bottomFlangeThickness; }
		}
		[Apex.ApexResource(334)]
		public double? BottomFlangeFilletRadius {
			get { return bottomFlangeFilletRadius; }
		}
		[Apex.ApexResource(335)]
		public double TopFlangeWidth {
			get { return topFlangeWidth; }
		}
		private double? topFlangeThickness;
		[Apex.ApexResource(336)]
		public double? TopFlangeThickness {
			get { return topFlangeThickness; }
		}
		private double? topFlangeFilletRadius;
		[Apex.ApexResource(337)]
		public double? TopFlangeFilletRadius {
			get { return topFlangeFilletRadius; }
		}
		private double? bottomFlangeEdgeRadius;
		[Apex.ApexResource(338)]
		public double? BottomFlangeEdgeRadius {
			get { return bottomFlangeEdgeRadius; }
		}
		private double? bottomFlangeSlope;
		[Apex.ApexResource(339)]
		public double? BottomFlangeSlope {
			get { return bottomFlangeSlope; }
		}
		private double? topFlangeEdgeRadius;
		[Apex.ApexResource(340)]
		public double? TopFlangeEdgeRadius {
			get { return topFlangeEdgeRadius; }
		}
		private double? topFlangeSlope;
		[Apex.ApexResource(341)]
		public double? TopFlangeSlope {
			get { return topFlangeSlope; }
		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			// The base receives compress as false, so sub-node compression, when asked for,
			// happens once at the end, after slots 3 to 14 have been read.
			base.AssignAttributes(parent, context, false);
			// Required dimensions fall back to 0 when GetDouble finds nothing. The optional slots
			// 7 and 9 to 14 go through GetOptionalDouble and keep a nullable value.
			this.bottomFlangeWidth = IfcNode.GetDouble(this, 3, 0d);
			this.overallDepth = IfcNode.GetDouble(this, 4, 0d);
			this.webThickness = IfcNode.GetDouble(this, 5, 0d);
			this.bottomFlangeThickness = IfcNode.GetDouble(this, 6, 0d);
			this.bottomFlangeFilletRadius = IfcNode.GetOptionalDouble(this, 7);
			this.topFlangeWidth = IfcNode.GetDouble(this, 8, 0d);
			this.topFlangeThickness = IfcNode.GetOptionalDouble(this, 9);
			this.topFlangeFilletRadius = IfcNode.GetOptionalDouble(this, 10);
			this.bottomFlangeEdgeRadius = IfcNode.GetOptionalDouble(this, 11);
			this.bottomFlangeSlope = IfcNode.GetOptionalDouble(this, 12);
			this.topFlangeEdgeRadius = IfcNode.GetOptionalDouble(this, 13);
			this.topFlangeSlope = IfcNode.GetOptionalDouble(this, 14);
			if ((compress == true)) {
				IfcNode.CompressSubNodes(this);
			}
		}
		/// <summary>
		/// The field order here follows the slot order of AssignAttributes and is part of the
		/// archive layout, so adding or moving a field changes what is stored.
		/// </summary>
		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.bottomFlangeWidth);
			ar.SerializeExFloat(ref this.overallDepth);
			ar.SerializeExFloat(ref this.webThickness);
			ar.SerializeExFloat(ref this.bottomFlangeThickness);
			ar.SerializeExFloat(ref this.bottomFlangeFilletRadius);
			ar.SerializeExFloat(ref this.topFlangeWidth);
			ar.SerializeExFloat(ref this.topFlangeThickness);
			ar.SerializeExFloat(ref this.topFlangeFilletRadius);
			ar.SerializeExFloat(ref this.bottomFlangeEdgeRadius);
			ar.SerializeExFloat(ref this.bottomFlangeSlope);
			ar.SerializeExFloat(ref this.topFlangeEdgeRadius);
			ar.SerializeExFloat(ref this.topFlangeSlope);
		}
		/// <summary>
		/// Example: depth 200, web 10, bottom flange 150 by 12, top flange width 100 and no top
		/// thickness. This gives halfDepth 100, topThickness 12, topInnerY -88 and bottomInnerY 88.
		/// The points run (50,-100), (50,-88), (5,-88), (5,88), (75,88), (75,100), then back up the
		/// left side to (-50,-100).
		/// </summary>
		internal override Apex.WideVector2[] GetObjectSpacePoints(RenderContext context) {
			double halfDepth = (this.OverallDepth * 0.5);
			double halfWeb = (this.WebThickness * 0.5);
			// A missing top flange thickness takes the bottom flange thickness.
			double topThickness = ((this.topFlangeThickness != null) 
						? this.topFlangeThickness.Value
						: this.BottomFlangeThickness);
			// A positive fillet radius or slope on either flange only raises the static flag once,
			// and the corners below stay sharp. The edge radii are not checked here.
			if ((((((this.topFlangeFilletRadius != null) 
				&& (this.topFlangeFilletRadius.Value > 0)) 
				|| ((this.BottomFlangeFilletRadius != null) 
				&& (this.BottomFlangeFilletRadius.Value > 0))) 
				|| ((this.topFlangeSlope != null) 
				&& (this.topFlangeSlope.Value > 0))) 
				|| ((this.bottomFlangeSlope != null) 
				&& (this.bottomFlangeSlope.Value > 0)))) {
				if ((IfcAsymmetricIShapeProfileDef.suppressTweaksMessage == false)) {
					IfcAsymmetricIShapeProfileDef.suppressTweaksMessage = true;
				}
			}
			double halfTopWidth = (this.topFlangeWidth * 0.5);
			double halfBottomWidth = (this.BottomFlangeWidth * 0.5);
			double topFlangeLeft = (0 - halfTopWidth);
			double topFlangeRight = halfTopWidth;
			double bottomFlangeLeft = (0 - halfBottomWidth);
			double bottomFlangeRight = halfBottomWidth;
			double webLeft = (0 - halfWeb);
			double webRight = halfWeb;
			double minY = (0 - halfDepth);
			double maxY = halfDepth;
			// The top flange reaches inward from minY and the bottom flange inward from maxY, and
			// the web spans the gap between these two inner lines.
			double topInnerY = (minY + topThickness);
			double bottomInnerY = (maxY - this.BottomFlangeThickness);
			// The points go round the outline in one pass: the right side of the top flange, down
			// the right of the web, across the bottom flange, then back up the left side. The last
			// edge runs from points[11] to points[0].
			Apex.WideVector2[] points = new Apex.WideVector2[12];
			points[0] = new Apex.WideVector2(topFlangeRight, minY);
			points[1] = new Apex.WideVector2(topFlangeRight, topInnerY);
			points[2] = new Apex.WideVector2(webRight, topInnerY);
			points[3] = new Apex.WideVector2(webRight, bottomInnerY);
			points[4] = new Apex.WideVector2(bottomFlangeRight, bottomInnerY);
			points[5] = new Apex.WideVector2(bottomFlangeRight, maxY);
			points[6] = new Apex.WideVector2(bottomFlangeLeft, maxY);
			points[7] = new Apex.WideVector2(bottomFlangeLeft, bottomInnerY);
			points[8] = new Apex.WideVector2(webLeft, bottomInnerY);
			points[9] = new Apex.WideVector2(webLeft, topInnerY);
			points[10] = new Apex.WideVector2(topFlangeLeft, topInnerY);
			points[11] = new Apex.WideVector2(topFlangeLeft, minY);
			return points;
		}
		public override IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction) {
			// A profile of any other type yields null instead of a blend.
			IfcAsymmetricIShapeProfileDef similar = (other as IfcAsymmetricIShapeProfileDef);
			if ((similar == null)) {
				return null;
			}
			IfcAsymmetricIShapeProfileDef result = new IfcAsymmetricIShapeProfileDef();
			result.bottomFlangeFilletRadius = this.bottomFlangeFilletRadius.Lerp(similar.bottomFlangeFilletRadius, fraction);
			result.topFlangeThickness = this.topFlangeThickness.Lerp(similar.topFlangeThickness, fraction);
			result.topFlangeFilletRadius = this.topFlangeFilletRadius.Lerp(similar.topFlangeFilletRadius, fraction);
			result.bottomFlangeEdgeRadius = this.bottomFlangeEdgeRadius.Lerp(similar.bottomFlangeEdgeRadius, fraction);
			result.bottomFlangeSlope = this.bottomFlangeSlope.Lerp(similar.bottomFlangeSlope, fraction);
			result.topFlangeEdgeRadius = this.topFlangeEdgeRadius.Lerp(similar.topFlangeEdgeRadius, fraction);
			result.topFlangeSlope = this.topFlangeSlope.Lerp(similar.topFlangeSlope, fraction);
			result.bottomFlangeWidth = this.bottomFlangeWidth.Lerp(similar.bottomFlangeWidth, fraction);
			result.overallDepth = this.overallDepth.Lerp(similar.overallDepth, fraction);
			result.webThickness = this.webThickness.Lerp(similar.webThickness, fraction);
			result.bottomFlangeThickness = this.bottomFlangeThickness.Lerp(similar.bottomFlangeThickness, fraction);
			result.topFlangeWidth = this.topFlangeWidth.Lerp(similar.topFlangeWidth, fraction);
			// Each side computes its own Transform(context), and the blend of the two goes
			// straight into the result's transform field.
			WideMatrix43 matrix = this.Transform(context);
			WideMatrix43 otherMatrix = similar.Transform(context);
			result.transform = matrix.Lerp(in otherMatrix, fraction);
			return result;
		}
	}
}

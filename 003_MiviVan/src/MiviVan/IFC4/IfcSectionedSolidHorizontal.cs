
/*
 * Builds a horizontal sectioned solid by sampling the directrix between consecutive cross-section
 * positions, blending neighbouring profiles and placing each in a frame that follows the curve.
 * Build walks the spans and hands each sample to a callback, which BuildFaceList uses to chain
 * extrusions through the shared prevSoup, so samples must arrive in order.
 */
using Apex;

namespace MiviVan.IFC4 {
	using DN = IfcNode;



	// section geometry



	
	/// <summary>IFCSECTIONEDSOLIDHORIZONTAL</summary>
	[ApexResource(ClassID.IfcSectionedSolidHorizontal)]
	public class IfcSectionedSolidHorizontal : IfcSectionedSolid {
		
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCSECTIONEDSOLIDHORIZONTAL";
	
		/// <summary>IFCSECTIONEDSOLIDHORIZONTAL.CrossSectionPositions : SET [1:?] OF IfcDistanceExpression</summary>
		[ApexResource(320)]
		public IfcDistanceExpression[] CrossSectionPositions {
			get { return DN.GetList<IfcDistanceExpression>(this, 2, false); }
		}

		/// <summary>IFCSECTIONEDSOLIDHORIZONTAL.FixedAxisVertical : OPTIONAL IFCBOOLEAN</summary>
		[ApexResource(321)]
		public bool FixedAxisVertical {
			get { return DN.GetValue(this, 3, true); }
		}

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, compress);
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
		}

		public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context) {
			var faces = new Geometry();
			FlatTriangleSoup prevSoup = null;
			Build(context, Directrix, CrossSections, CrossSectionPositions, FixedAxisVertical, (IfcProfileDef profile, in WideMatrix43 transform, int i, int j, int sections, int divisions) => {
				var soup = profile.DefineCrossSection(context);
				soup.EndSmoothingGroup();
				soup.Transform(transform);
				// The very first sample only adds its own soup; every later one bridges from
				// prevSoup, and final is set only on the very last sample.
				if (i == 1 && j == 0)
					faces.Add(soup);
				else {
					var final = i == sections - 1 && j == divisions - 1;
					faces.AddRange(prevSoup.Extrude(0d, default(WideVector3), final, profile.IsSmooth, soup).Faces);
				}
				prevSoup = soup;
			});
			faces.SetColour(representationDiffuse);
			return faces;
		}

		internal delegate void BridgeFn(IfcProfileDef profile, in WideMatrix43 transform, int i, int j, int sections, int divisions);
		internal static void Build(RenderContext context, IfcCurve directrix, IfcProfileDef[] crossSections, IfcDistanceExpression[] crossSectionPositions, bool fixedAxisVertical, BridgeFn bridge) {
			for (int i = 1; i < crossSections.Length; i++) {
				// About one step per 20 units of distance, truncated: positions 0 and 100 give 100
				// × 0.05 + 1 = 6 steps, so dD = 1/6.
				int divisions = (int)((crossSectionPositions[i].DistanceAlong - crossSectionPositions[i - 1].DistanceAlong) * .05d + 1);
				double dD = 1d / divisions;
				// dD is fixed before this, so the last span takes seven steps and reaches d = 1
				// exactly on the end section; other spans stop one step short, at 5/6 here, and
				// the next span starts at that section with d = 0.
				if (i == crossSections.Length - 1)
					divisions++;
				for (int j = 0; j < divisions; j++) {
					var d = j * dD;
					var profile = crossSections[i - 1].LerpWithSimilar(context, crossSections[i], d);
					// When blending gives nothing, the start section is used, except at the very
					// last sample, which takes the end section.
					if (profile == null) {
						if (i == crossSections.Length - 1 && j == divisions - 1)
							profile = crossSections[i];
						else
							profile = crossSections[i - 1];
					}

					var t = crossSectionPositions[i - 1].Lerp(crossSectionPositions[i], d);
					var origin = t.Evaluate(context, directrix, out var derivative, true);
					// Y is the tangent's horizontal normal, Z is vertical or tangent × Y, and X =
					// Y × Z; the matrix sends profile X, Y and Z onto Y, Z and X.
					var Y = new WideVector2(derivative.X, derivative.Y).Normalized.Perp.XY0;
					var Z = fixedAxisVertical ? new WideVector3(0d, 0d, 1d) : derivative.Normalized.Cross(Y);
					var X = Y.Cross(Z);
					var m = new WideMatrix43() {
						XDirection = Y, YDirection = Z, ZDirection = X,
						Translation = origin
					};
					bridge(profile, m, i, j, crossSections.Length, divisions);
				}
			}
		}
	}
}

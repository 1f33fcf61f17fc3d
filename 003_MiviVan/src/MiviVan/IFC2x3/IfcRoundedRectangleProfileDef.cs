/*
 * Describes a rectangle with rounded corners by adding a rounding radius to the rectangle profile
 * it extends. DefineCrossSection builds the outline with the IFC4 class's Build2D, moves it by the
 * profile transform and tessellates it into a triangle soup. GetStats derives area and perimeter
 * from the same dimensions and radius.
 */
using System;
using System.Linq;
using Apex;
using MiviVan.IFC4;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantOverride
// ReSharper disable CheckNamespace

namespace MiviVan.IFC2x3 {
    [ApexResource(ClassID.IfcRoundedRectangleProfileDef)]
    public class IfcRoundedRectangleProfileDef : IfcRectangleProfileDef {
        public const string TypeName = "IFCROUNDEDRECTANGLEPROFILEDEF";

        // ReSharper disable once InconsistentNaming
        double roundingRadius;

        //----------------------------------------------------------------------------
        [ApexResource(340)]
        public double RoundingRadius {
            get { return roundingRadius; }
        }

        //----------------------------------------------------------------------------
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            // Slot 5 holds the radius, and GetDouble is given 0 as its fallback; with a radius of
            // 0 the perimeter in GetStats reduces to 2 × (XDim + YDim).
            roundingRadius = GetDouble(5, 0);

            if (compress)
                CompressSubNodes();
        }

        //----------------------------------------------------------------------------
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.SerializeExFloat(ref roundingRadius);
        }

        //----------------------------------------------------------------------------
        internal override FlatTriangleSoup DefineCrossSection(RenderContext context) {

            // Build2D takes half-extents, so an XDim of 200 and a YDim of 100 become 100 and 50.
            var xDim = XDim * 0.5;
            var yDim = YDim * 0.5;
            var transform = Transform(context);
            var normal = -transform.ZDirection;
            var profile = MiviVan.IFC4.IfcRoundedRectangleProfileDef.Build2D(xDim, yDim, roundingRadius).Select(p => transform.TransformCoord(in p)).ToArray();

            var dc = context.DDC.dc;

            dc.StartTess3((uint)profile.Length, 0, false, normal);
            dc.AddTessContour3(profile, (uint)(profile.Length));

            var soup = new FlatTriangleSoup(false, 9);
            dc.EndTess(soup);

            return soup;
        }

        //----------------------------------------------------------------------------
	    protected override CrossSectionStats GetStats() {
		    // With XDim 200, YDim 100 and radius 10, the straight edges give (180 + 80) × 2 = 520
		    // and the four quarter arcs add 2π × 10 ≈ 62.8, for a perimeter of about 582.8.
		    return new CrossSectionStats {
			    GrossArea = XDim * YDim - FilletArea(RoundingRadius),
			    OuterPerimeter = (XDim - RoundingRadius * 2.0 + (YDim - RoundingRadius * 2.0)) * 2.0 + (Math.PI * 2.0 * RoundingRadius)
		    };
	    }
    }
}

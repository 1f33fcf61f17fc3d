/*
 * Turns a plane bounded by curves into triangles. The outer boundary and each inner boundary are
 * sampled as 3D points, and their XY parts go as contours to the display context's tessellator.
 * The resulting triangles are moved by the basis plane's placement and then coloured. The plane
 * and curves are child nodes, not fields, and the tessellator needs StartTess, then the contours,
 * then EndTess, in that order.
 */
using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
    //ENTITY IfcCurveBoundedPlane
    //  SUBTYPE OF IfcBoundedSurface;
    //      BasisSurface : IfcPlane;
    //      OuterBoundary: IfcCurve;
    //      InnerBoundaries:SET [0:?] OF IfcCurve;

    [ApexResource(ClassID.IfcCurveBoundedPlane4)]
    public class IfcCurveBoundedPlane : IfcBoundedSurface
    {
        public const string TypeName = "IFCCURVEBOUNDEDPLANE";

        /// <summary>
        /// The dimension comes from the basis plane, so that child must be present.
        /// </summary>
        public override int Dim { get { return BasisSurface.Dim; } }

        [ApexResource(310)]
        public IfcPlane BasisSurface { get { return IfcNode.GetChild<IfcPlane>(this); } }

        [ApexResource(311)]
        public IfcCurve OuterBoundary { get { return IfcNode.GetChild<IfcCurve>(this); } }

        [ApexResource(312, NonNullArray = true)]
        public IfcCurve[] InnerBoundaries
        {
            get
            {
                // GetChilds returns every IfcCurve child, the outer one included, so it is left
                // out by reference; any child that is the same object as the outer curve is
                // dropped too.
                return IfcNode.GetChilds<IfcCurve>(this).Where(c => !ReferenceEquals(c, OuterBoundary)).ToArray();
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }


        #region Prototypical Apex 1 tesselating code
        public override Apex.Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, Apex.RenderContext context)
        {
            var ddc = context.DDC;
            // very like Qt extrusion...
            {
                ddc.dc.StartTess((uint)DDC.eDDCRepresentationClasses.TESS_BR_CURVE_BOUNDED_SURFACE, 0, false);
                // basis surface isn't need in tesselation, wait until we've found fully planar example
                var outer = OuterBoundary.CurvePoints3D(context, false, 0, 1, out var parameters);
                // Only XY is passed: the contours are treated as lying in the plane's local z=0,
                // and the plane placement is applied after tessellation.
                ddc.dc.AddTessContour2(outer.Select(p=>p.XY).ToArray(), (uint)outer.Length);
                foreach (var ic in InnerBoundaries)
                {
                    var inner = ic.CurvePoints3D(context, false, 0, 1, out parameters);
                    ddc.dc.AddTessContour2(inner.Select(p=>p.XY).ToArray(), (uint)inner.Length);
                }

                var soup = new FlatTriangleSoup(colouredFaces: false, initialCapacity: 9); // 7 triangles amongst 15 indices max, doesn't need to worry about being two-sided
                ddc.dc.EndTess(soup);
                var use = DiffuseOr( representationDiffuse);
                {
                    var plane = BasisSurface.Position.Transform(context);
                    // Triangles stay in local plane coordinates until this transform moves them
                    // into place.
                    soup.Transform(plane);
                    soup.FillWithColour(use);
                    return new Geometry { soup };
                }
            }
        }
        #endregion
    }
}

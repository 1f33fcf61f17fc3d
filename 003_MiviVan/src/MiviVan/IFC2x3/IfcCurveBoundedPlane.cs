using System.Linq;
using System.Xml.Serialization;
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcCurveBoundedPlane)]
    public class IfcCurveBoundedPlane : IfcBoundedSurface
    {
        public new const string TypeName = "IFCCURVEBOUNDEDPLANE";

        /// <summary>
        /// Dimensionality follows the basis plane, relying on the rule that the plane and its
        /// boundary curves share one dimension.
        /// </summary>
        public override int Dim => BasisSurface.Dim;

        /// <summary>
        /// Part of IfcBoundedSurface type definitions.
        /// The basis surface from which the bounded surface IfcPlanarExtent is defined by the curves.
        /// </summary>
        /// <remarks>WR5: The BasisSurface shall not be an IfcCurveBoundedPlane</remarks>
        /// <remarks>WR6:The basis surface and the boundary curves shall all have the same dimensionality
        /// (IfcCartesianPoint.Dim), that is either all curves and the surface are 2D or all 3D.</remarks>
        [ApexResource(310)]
        public IfcPlane BasisSurface { get { return GetChild<IfcPlane>(this); } }

        /// <summary>
        /// Part of IfcPlanarExtent type definitions.
        /// The exterior boundary of the planar extent.
        /// </summary>
        [ApexResource(311)]
        public IfcCurve OuterBoundary { get { return GetChilds<IfcCurve>(this).First(); } }

        /// <summary>
        /// Part of IfcPlanarExtent type definitions.
        /// Zero or more interior boundaries, the holes.
        /// </summary>
        [ApexResource(312, NonNullArray = true)]
        public IfcCurve[] InnerBoundaries { get { return GetChilds<IfcCurve>(this).Skip(1).ToArray(); } }

        #region Implementation

        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            // No scalar attributes are read here; only the child nodes are compacted.
            CompressSubNodes( this );
        }

        /// <summary>
        /// Boundaries are tessellated in plane-local XY, then moved onto the plane by the basis
        /// placement.
        /// </summary>
        public override Geometry BuildFaceList( uint representationDiffuse, RenderContext context )
        {
            var ddc = context.DDC;
            ddc.dc.StartTess( 100, 0, false );

            var outerBoundaryPoints = OuterBoundary.CurvePoints3D( context );
            // Only X and Y are kept, so boundary points are taken to lie in the plane's local XY
            // plane.
            ddc.dc.AddTessContour2( outerBoundaryPoints.Select( p => p.XY ).ToArray(), (uint)outerBoundaryPoints.Length );

            foreach( var innerBound in InnerBoundaries )
            {
                // Inner boundaries are sampled with the extra false argument, unlike the outer
                // boundary.
                var cp = innerBound.CurvePoints3D( context, false );
                ddc.dc.AddTessContour2( cp.Select( p => p.XY ).ToArray(), (uint)cp.Length );
            }

            var result = new FlatTriangleSoup();
            ddc.dc.EndTess( result );

            WideMatrix43 basisTransform = BasisSurface.Position.Transform(context);
            // The transform is applied after tessellation, because the tessellator works only in
            // 2D.
            result.Transform(in basisTransform);

            var subD = DiffuseOr(representationDiffuse);     
            result.FillWithColour(subD);

            return new Geometry { result };
        }

        #endregion
    }
}

using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Part of IfcGeometricModelResource type definitions.
    /// An <see cref="IfcPolygonalBoundedHalfSpace"/> is an infinitely extended space being cut at its boundary 
    /// by the inner side of this boundary. 
    /// Topological spatial containment is used to determine the respective half space. 
    /// Its boundaries are the given boundary line, 
    /// and the boundary plane cutting through that line containing the normal of the boundary plane.<br />
    /// Definition from ISO 10303-42: A half space solid specializes a boundary plane into an unbounded space. 
    /// The plane forms the boundaries of the solid.
    /// </summary>
    [ApexResource( ClassID.IfcPolygonalBoundedHalfSpace )]
    public class IfcPolygonalBoundedHalfSpace : IfcHalfSpaceSolid
    {
        public new const string TypeName = "IFCPOLYGONALBOUNDEDHALFSPACE";

        /// <summary>
        /// Part of IfcPolygonalBoundedHalfSpace type definitions.
        /// Coordinate system for placement of boundary.
        /// The boundary curve lies within the placements XY plane.
        /// <seealso cref="IfcPolygonalBoundedHalfSpace"/> is an extension of <see cref="IfcHalfSpaceSolid"/>.
        /// </summary>
        [ApexResource( 310 )]
		public IfcAxis2Placement3D Position => GetChild<IfcAxis2Placement3D>(this);

        /// <summary>
        /// Part of IfcPolygonalBoundedHalfSpace type definitions.
        /// Line that cuts the bounding plane.
        /// The boundary curve lies within the placements XY plane. 
        /// </summary>
        [ApexResource( 311 )]
        public IfcBoundedCurve PolygonalBoundary => GetChild<IfcBoundedCurve>(this);

        /// <summary>
        /// The base class reads the agreement flag first, so the inherited attribute indices keep
        /// their positions.
        /// </summary>
        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
		{
            base.AssignAttributes( parent, context, compress );

            CompressSubNodes( this );
        }

        /// <summary>
        /// The bounded half-space is built as the extruded boundary prism minus the half-space side
        /// of the plane.
        /// </summary>
        public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
        {
            // Both parts use 100000 so the prism and the plane approximation share the same
            // near-infinite extent.
            var other = BuildHalfSpaceGeometry(representationDiffuse, context, 100000);
            var op1 = BuildExtrudedPolyLineGeometry(representationDiffuse, context, 100000);

            // Marks the render statistics as unreliable for this item, as the boolean result
            // contains huge faces.
            context.BadStats = true;
            return IfcBooleanResult.AOpB(this, op1, IfcBooleanOperator.DIFFERENCE, this, other, context.BSPRandom, this, context);
        }

        /// <summary>
        /// The face flip here is the opposite of IfcHalfSpaceSolid.BuildFaceList: faces are
        /// reversed when the flag is false.
        /// </summary>
        private Geometry BuildHalfSpaceGeometry(uint representationDiffuse, RenderContext context, double extrudeEachWay)
        {
            var r = BaseSurface.BuildFaceList(representationDiffuse, context);
            if (!AgreementFlag)
                foreach (var face in r) face.Reverse();
            return r;
        }

        private Geometry BuildExtrudedPolyLineGeometry(uint representationDiffuse, RenderContext context, double extrudeEachWay)
        {
            var result = new Geometry();

            var boundary = PolygonalBoundary;
            // A missing boundary yields an empty prism; AOpB then returns null for a difference
            // with an empty first operand.
            if (boundary == null)
                return result;

            // Counter-clockwise order makes every side wall face the same way, outwards.
            var points = boundary.AntiClockwiseCurvePoints2D(context);

            var transform = Position.Transform(context);

            var normal = new WideVector3(0, 0, 1);
            // The result of TransformNorm is not stored, so normal stays (0,0,1) and is unused
            // below.
            transform.TransformNorm(in normal);

            var noPoints = points.Length;
            var extrudeContourByDiff = DiffuseOr(representationDiffuse);

            // One quad per segment; a closing segment is made only if the curve points repeat the
            // first point at the end.
            for (var i = 1; i < noPoints; i++)
            {
                // Each wall runs from -extrudeEachWay to +extrudeEachWay in local Z, for example
                // -100000 to 100000.
                var p1Start = new WideVector3(points[i - 1].X, points[i - 1].Y, -extrudeEachWay);
                var p1End = new WideVector3(points[i - 1].X, points[i - 1].Y, extrudeEachWay);
                var p2Start = new WideVector3(points[i].X, points[i].Y, -extrudeEachWay);
                var p2End = new WideVector3(points[i].X, points[i].Y, extrudeEachWay);

                var triangle = new Geometry.LoopyFace(p1Start, p1End, p2End, p2Start) { Colour = extrudeContourByDiff };
                triangle.Transform(transform);
                result.Add(triangle);
            }

            return result;
        }
    }

    /// <summary>
    /// Part of IfcGeometricModelResource type definitions.
    /// An <see cref="IfcBoxedHalfSpace"/> is an infinitely extended space being cut at its boundary 
    /// by the inner side of a volumetric bounding box. 
    /// Topological spatial containment is used to determine the respective half space.
    /// The bounding box acts as enclosure for the unbounded space.<br />
    /// Definition from ISO 10303-42: 
    /// A half space solid specializes a boundary plane into an unbounded space.
    /// The plane forms the boundaries of the solid.
    /// </summary>
    [ApexResource( ClassID.IfcBoxedHalfSpace )]
	public class IfcBoxedHalfSpace : IfcHalfSpaceSolid
	{
        public new const string TypeName = "IFCBOXEDHALFSPACE";

        /// <summary>
        /// Part of IfcBoxedHalfSpace type definitions.
        /// A bounding box that encloses the surface.
        /// <para><see cref="IfcBoxedHalfSpace"/> is an extension of <see cref="IfcHalfSpaceSolid"/>.</para>
        /// </summary>
        [ApexResource( 310 )]
        public IfcBoundingBox Enclosure => GetChild<IfcBoundingBox>(this);

        /// <summary>
        /// The base reads the base surface and agreement flag; the enclosure is only a child node.
        /// </summary>
        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
		{
            base.AssignAttributes( parent, context, compress );

            CompressSubNodes( this );
        }
    }
}

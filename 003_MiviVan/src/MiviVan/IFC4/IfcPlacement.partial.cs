/*
 * Base for placements whose location can be an explicit point, a point on a curve, a point on a
 * surface or a point given by distance along a curve. LocationAsWideVector3 resolves whichever
 * kind is present to coordinates, and Transform turns them into a pure translation. The class also
 * limits which node types may own a placement and files placements under their own sub bucket.
 */
using MiviVan.IFC4x3rc2;
using Apex;
using System;

namespace MiviVan.IFC4
{
    public abstract class IfcPlacement : IfcGeometricRepresentationItem
    {
        /// <summary>
        /// Only the 2D axis placement reports 2; every other placement counts as 3D.
        /// </summary>
        public int Dim => this is IfcAxis2Placement2D ? 2 : 3;

        /// <summary>
        /// Node types accepted as owners of a placement, handed out through ParentTypes.
        /// </summary>
        private static readonly Type[] parentTypes = 
        {
            typeof(IfcRepresentation),
            typeof(IfcSweptAreaSolid),
            typeof(IfcRepresentationMap),
            typeof(IfcLocalPlacement),
            typeof(IfcPolygonalBoundedHalfSpace),
            typeof(IfcCsgPrimitive3D),
            typeof(IfcSurface),
            typeof(IfcBoundedCurve),
        };

        public override Type[] ParentTypes => parentTypes;

        [ApexResource(301)]
        public IfcPoint Location => this.GetChild<IfcPoint>();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // These slots keep the archive layout. Writing emits a default vector and a zero byte,
            // and reading consumes them into locals that are dropped.
            Vector3 pos = new Vector3();
            pos.Serialize(ar);

            byte b = 0;
            ar.Serialize(ref b);
        }

        public override string ToString()
        {
            return base.ToString();
        }

        public WideVector3 LocationAsWideVector3(RenderContext context, out WideVector3? tangent)
        {
            // Only the distance-expression case sets a tangent; every other case leaves it null.
            tangent = default(WideVector3?);

            var location = Location;

            if (location is IfcCartesianPoint cp)
                return cp.ToWideVector3();

            if (location is IfcPointOnCurve poc)
                return poc.BasisCurve.UToPoint(context, poc.PointParameter);

            if (location is IfcPointOnSurface pos)
            {
                var surface = pos.BasisSurface;

                // The surface supplies its own sampling context, which UVToPoint needs to evaluate
                // the U and V parameters.
                var sampleContext = surface.GetSampleContext(context);
                var uv = new WideVector2(pos.PointParameterU, pos.PointParameterV);

                var point = surface.UVToPoint(uv, sampleContext);
                return point;
            }

            if (location is IfcPointByDistanceExpression ipbd)
            {
                // The returned tangent is normalized before it is handed out.
                var pos2 = ipbd.Evaluate(context, ipbd.BasisCurve, out var tangent2, true);
                tangent = tangent2.Normalized;
                return pos2;
            }

            // Any other point kind, or a null location, ends here.
            throw new NotSupportedException();

        }

        [ApexResource(-1)]
        public virtual WideMatrix43 Transform(RenderContext context)
        {
            // The tangent is discarded, so the matrix only translates; overrides can build a
            // fuller frame.
            var pos = LocationAsWideVector3(context, out var _);
            return WideMatrix43.Translated(pos);
        }

        internal override SubBucket SubBucket => SubBucket.Placements;
    }

}

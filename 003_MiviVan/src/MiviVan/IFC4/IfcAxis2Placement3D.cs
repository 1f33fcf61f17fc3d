/*
 * Builds and caches the 4×3 matrix that places an element in 3D. The matrix starts from the
 * location's translation and takes its X and Z directions from the optional reference direction
 * and axis children, with default directions standing in for whichever one is absent. The result
 * is renormalised from Z and X so the frame is orthogonal. The first call to Transform computes
 * the matrix and stores it, and every later call returns that stored value.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcAxis2Placement3D4)]
    public class IfcAxis2Placement3D : IfcPlacement
    {
        public const string TypeName = "IFCAXIS2PLACEMENT3D";

        [ApexResource(320)]
        public IfcDirection Axis { get { return IfcNull.SetOptionalValueAsNull<IfcDirection>(this, 1) as IfcDirection; } }

        [ApexResource(321)]
        public IfcDirection RefDirection { get { return IfcNull.SetOptionalValueAsNull<IfcDirection>(this, 2) as IfcDirection; } }

        [DontSerializeTest]
        WideMatrix43? transform;

        void CacheTransform(RenderContext context)
        {
            if (!transform.HasValue)
            {
                var location = LocationAsWideVector3(context, out var locationDimention);
                var locationTranslation = WideMatrix43.Translated(location);
                var refDirection = RefDirection;
                var axis = Axis;
                // When both children are present, the file's directions are used as given; the
                // renormalisation at the end still makes them orthogonal and unit length.
                if (refDirection != null && axis != null)
                {
                    locationTranslation.XDirection = refDirection.DirectionRatiosAsWideVector3;
                    locationTranslation.ZDirection = axis.DirectionRatiosAsWideVector3;
                }
                else if (refDirection != null)
                {
                    locationTranslation.XDirection = refDirection.DirectionRatiosAsWideVector3;
                    // With only a reference direction, Z takes the default axis;
                    // renormalisation below projects X to be perpendicular.
                    locationTranslation.ZDirection = WideMatrix43.Translated(location).ZDirection;
                }
                else if (axis != null)
                {
                    locationTranslation.ZDirection = axis.DirectionRatiosAsWideVector3;
                    // Likewise X takes the default axis, projected below, when only the axis is given;
                    // an axis along the default X takes +Y instead, so the frame is not degenerate.
                    var z = locationTranslation.ZDirection.Normalized;
                    locationTranslation.XDirection = System.Math.Abs(z.X) > 0.999999 ? new WideVector3(0, 1, 0) : WideMatrix43.Translated(location).XDirection;
                }
                // Runs in every branch, including when neither child is present, so the cached
                // matrix is always the renormalised frame and never the raw directions.
                locationTranslation = locationTranslation.RenormalizedFromZX();
                transform = locationTranslation;
            }
        }

        [ApexResource(-1)]
        public override WideMatrix43 Transform(RenderContext context)
        {
            CacheTransform(context);
            // Value cannot be empty here, because CacheTransform assigns the field whenever it had
            // no value.
            return transform.Value;
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Axis and RefDirection are not copied here; their getters read child slots 1 and 2 on
            // each access.
            base.AssignAttributes(parent, context, compress);
        }
    }
}

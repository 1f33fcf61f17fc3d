/*
 * A placement whose Transform builds a frame at the origin from LocationAsWideVector3. Axis, the
 * first direction child, gives Z, and RefDirection, the second, gives X. When RefDirection is
 * absent, the direction that LocationAsWideVector3 returns is used as X. With no directions at all
 * the result is a plain translation.
 */
using System;
using Apex;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcAxis2PlacementLinear_4x3rc2)]
    public partial class IfcAxis2PlacementLinear : MiviVan.IFC4.IfcPlacement
    {
        public new const string TypeName = "IFCAXIS2PLACEMENTLINEAR";

        #region Attributes

        /// <summary>
        /// Fetched from the children on each access, not stored.
        /// </summary>
        [ApexResource(320)]
        public MiviVan.IFC4.IfcDirection Axis => GetChild<MiviVan.IFC4.IfcDirection>();


        #endregion
        #region Nodes (by method pointer)

        [ApexResource(321)]
        public MiviVan.IFC4.IfcDirection RefDirection => GetChild<MiviVan.IFC4.IfcDirection>(1);

        #endregion
        /// <summary>
        /// Adds nothing to the base, since both directions are read from child nodes when needed.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
        public override WideMatrix43 Transform(RenderContext context)
        {
            WideVector3? dummy;
            // Also outputs a direction, used below as X when there is no RefDirection child.
            var origin = LocationAsWideVector3(context, out dummy);

            var axis = Axis;
            var refDirection = RefDirection;
            var refDirectionVec = refDirection?.UnitDirection ?? dummy;

            if (axis == null && refDirectionVec == null)
                return WideMatrix43.Translated(origin);

            WideVector3 uZ, uX, uY;

            if (refDirectionVec != null)
            {
                uX = refDirectionVec.Value;
                if (axis != null)
                {
                    uZ = axis.UnitDirection;
                    uY = WideVector3.Cross(uZ, uX);
                    uY = uY.Normalized;
                    uX = WideVector3.Cross(uY, uZ);
                    uX = uX.Normalized;
                }
                else
                {
                    // X is kept exactly. Y starts as (0, 1, 0) and is swapped for a perpendicular
                    // of X when |dot| > 0.99, because a near-parallel pair would give a near-zero
                    // cross product.
                    uY = new WideVector3(0, 1, 0);
                    if (Math.Abs(uX.Dot(uY)) > 0.99)
                        uY = uX.ExampleNonUnitPerpendicular;
                    uZ = WideVector3.Cross(uX, uY);
                    uZ = uZ.Normalized;
                    uY = WideVector3.Cross(uZ, uX);
                    uY = uY.Normalized;
                }
            }
            else
            {
                // Axis only: Z is kept exactly, and a temporary Y, replaced when nearly parallel
                // to Z, gives X = Y×Z and then Y = Z×X.
                var uh = axis.UnitDirection;

                uY = new WideVector3(0, 1, 0);
                if (Math.Abs(uh.Dot(uY)) > 0.99)
                    uY = uh.ExampleNonUnitPerpendicular;
                uX = WideVector3.Cross(uY, uh);
                uX = uX.Normalized;
                uY = WideVector3.Cross(uh, uX);
                uY = uY.Normalized;
                uZ = uh;
            }

            return new WideMatrix43 { XDirection = uX, YDirection = uY, ZDirection = uZ, Translation = origin };
        }
    }
}

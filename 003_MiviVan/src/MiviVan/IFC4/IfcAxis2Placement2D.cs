/*
 * Builds a 2D placement's transform: a translation to the location whose x axis is replaced by
 * RefDirection when one is given, then rebuilt as an orthonormal frame from its x and z axes.
 */
using System;
using Apex;


namespace MiviVan.IFC4
{
    //ENTITY IfcAxis2Placement2D

    [ApexResource(ClassID.IfcAxis2Placement2D4)]
    public class IfcAxis2Placement2D : IfcPlacement
    {
        public const string TypeName = "IFCAXIS2PLACEMENT2D";

        [ApexResource(320)]
        public IfcDirection RefDirection { get { return GetOptionalChild<IfcDirection>(this); } }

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

        [ApexResource(-1)]
        public override WideMatrix43 Transform(RenderContext context)
        {
            Nullable<WideVector3> _;
            var location = LocationAsWideVector3(context, out _);
            var matrix = WideMatrix43.Translated(location);
            // With no RefDirection the x axis stays as Translated made it.
            if (RefDirection != null)
            {
                matrix.XDirection = RefDirection.DirectionRatiosAsWideVector3;
            }
            // Renormalising is needed because RefDirection's ratios are used as read, not scaled
            // to unit length.
            return matrix.RenormalizedFromXZ();
        }
    }
}

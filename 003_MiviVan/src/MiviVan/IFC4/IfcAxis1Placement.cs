/*
 * Turns a one-axis placement into a transform: the rotation is built from the optional Axis
 * direction, or from +Z when there is none, and the placement's location is then added as a
 * translation.
 */
using Apex;

namespace MiviVan.IFC4
{
    //ENTITY IfcAxis1Placement

    [ApexResource(ClassID.IfcAxis1Placement4)]
    public class IfcAxis1Placement : IfcPlacement
    {
        public const string TypeName = "IFCAXIS1PLACEMENT";

        [ApexResource(320)]
        public IfcDirection Axis { get { return GetOptionalChild<IfcDirection>(this); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base is asked not to compress, so sub-node compression happens once, here, and
            // only when the caller requests it.
            base.AssignAttributes(parent, context, false);
            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override WideMatrix43 Transform(RenderContext context)
        {
            WideVector3 axis = (Axis == null ? new WideVector3(0, 0, 1) : Axis.UnitDirection);
            var result = axis.GetExampleTransformMatrixGood(false);

            WideVector3? eh;
            // Translation is applied after the axis matrix, so the axis frame is moved to the
            // location.
            result = result.Translate(LocationAsWideVector3(context, out eh));
            return result;
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

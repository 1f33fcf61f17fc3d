/*
 * Describes a half-space solid that also has a bounding-box child. All of its data is read and
 * archived by the base class, and it adds only the Enclosure accessor, which reads the child node
 * each time it is called.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcBoxedHalfSpace4)]
    public class IfcBoxedHalfSpace : IfcHalfSpaceSolid
    {
        public const string TypeName = "IFCBOXEDHALFSPACE";

        [ApexResource(320)]
        public IfcBoundingBox Enclosure { get { return GetChild<IfcBoundingBox>(this); } }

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
    }
}

/*
 * Edge whose parent edge is read from a child node. It reads no attributes of its own, compresses
 * sub-nodes after the base read when asked, and its Serialize writes nothing beyond the base.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcSubedge)]
    public class IfcSubedge : IfcEdge
    {
        public const string TypeName = "IFCSUBEDGE";

        [Apex.ApexResource(320)]
        public IfcEdge ParentEdge
        {
            get
            {
                return GetChild<IfcEdge>();
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

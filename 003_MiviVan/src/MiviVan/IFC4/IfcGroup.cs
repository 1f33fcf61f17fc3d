/*
 * A concrete group node with no attributes of its own: it reads the base object attributes,
 * compresses its sub-nodes when requested and is filed under Bucket.Groups.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcGroup4)]
    // ReSharper disable once InconsistentNaming
    public class IfcGroup : IfcObject, IIfcGroup
    {
        public const string TypeName = "IFCGROUP";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
            {
                this.CompressSubNodes();
            }
        }

        internal override Bucket Bucket => Bucket.Groups;
    }
}

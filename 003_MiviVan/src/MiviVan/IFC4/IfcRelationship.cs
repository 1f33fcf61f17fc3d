/*
 * The base for relationships: it forwards attribute reading to IfcRoot with compression off and
 * files relationships under Bucket.Relations.
 */
namespace MiviVan.IFC4
{
    public abstract class IfcRelationship : IfcRoot, IIfcRelationship
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }

        internal override Bucket Bucket => Bucket.Relations;
    }
}

/*
 * An abstract decomposition relationship with no attributes of its own; reading goes to
 * IfcRelationship without compression.
 */
namespace MiviVan.IFC4
{
    using Apex;

    // ReSharper disable once InconsistentNaming
    public abstract class IfcRelDecomposes : IfcRelationship
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }

    }
}

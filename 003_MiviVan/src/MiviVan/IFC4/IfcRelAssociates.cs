/*
 * A relationship whose related objects are definition selects. Attribute 4 is resolved through
 * IfcSelect into IfcDefinitionSelect children, which RelatedObjects returns; no fields are
 * serialized beyond the base.
 */
namespace MiviVan.IFC4
{
    using Apex;

    // ReSharper disable once InconsistentNaming
    public abstract class IfcRelAssociates : IfcRelationship
    {
        [ApexResource(320)]
        public IfcDefinitionSelect[] RelatedObjects => this.GetChilds<IfcDefinitionSelect>();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            IfcSelect.AssignAttributes<IfcDefinitionSelect>(this, 4, context, compress);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

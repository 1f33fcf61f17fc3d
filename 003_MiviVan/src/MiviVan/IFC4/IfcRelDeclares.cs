/*
 * Declares definitions within a context. The definitions at attribute position 5 become child
 * nodes, RelatedDefinitions returns all of them as an array, and RelatingContext returns the
 * single IfcContext child.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelDeclares4)]
    public class IfcRelDeclares : IfcRelationship
    {
        public new const string TypeName = "IFCRELDECLARES";

        [ApexResource(320)]
        public IfcContext RelatingContext { get { return GetChild<IfcContext>(); } }

        [ApexResource(321)]
        public IfcDefinitionSelect[] RelatedDefinitions { get { return GetChilds<IfcDefinitionSelect>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Position 5 holds the list of declared definitions that RelatedDefinitions collects.
            AssignAttributes<IfcDefinitionSelect>(5, context, compress);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

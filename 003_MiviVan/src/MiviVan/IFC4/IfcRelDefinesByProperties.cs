/*
 * Relates objects to a property set definition. The definition at attribute position 5 becomes a
 * child node; RelatedObjects returns all IfcObjectDefinition children and
 * RelatingPropertyDefinition returns the select child.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelDefinesByProperties4)]
    public class IfcRelDefinesByProperties : IfcRelDefines
    {
        public new const string TypeName = "IFCRELDEFINESBYPROPERTIES";

        [ApexResource(320)]
        public IfcObjectDefinition[] RelatedObjects { get { return GetChilds<IfcObjectDefinition>(); } }

        [ApexResource(321)]
        public IfcPropertySetDefinitionSelect RelatingPropertyDefinition { get { return GetChild<IfcPropertySetDefinitionSelect>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Position 5 holds the relating property definition reference, which is stored as a
            // child for the getter to find.
            AssignAttributes<IfcPropertySetDefinitionSelect>(5, context, compress);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

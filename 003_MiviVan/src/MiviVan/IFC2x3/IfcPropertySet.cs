/*
 * Property set whose IfcProperty child nodes are exposed as HasProperties, matching IfcProperty's
 * declared parent type.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcPropertySet)]
    public class IfcPropertySet : IfcPropertySetDefinition
    {
        public const string TypeName = "IFCPROPERTYSET";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Compression happens only when the caller asks for it.
            if (compress)
                CompressSubNodes();
        }

        [ApexResource(310)]
        public IfcProperty[] HasProperties => GetChilds<IfcProperty>();
    }
}

/*
 * A product representation for a material. The base reads the name and description, and the
 * represented material is looked up as a child node when RepresentedMaterial is read; nothing
 * extra is archived.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMaterialDefinitionRepresentation4)]
    public class IfcMaterialDefinitionRepresentation : IfcProductRepresentation
    {
        public const string TypeName = "IFCMATERIALDEFINITIONREPRESENTATION";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
		}
        [ApexResource(320)]
        public IfcMaterial RepresentedMaterial { get { return GetChild<IfcMaterial>(); } }
    }
}

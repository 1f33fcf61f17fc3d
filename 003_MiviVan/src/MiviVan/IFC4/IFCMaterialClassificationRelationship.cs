/*
 * Links a material to one or more classifications. Attribute 0 is attached as select children,
 * which MaterialClassifications returns as an array, and the classified material is found as a
 * child by type. With no fields of its own, Serialize adds nothing beyond the base.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcMaterialClassificationRelationship4)]
    public class IfcMaterialClassificationRelationship : IfcEntity
	{
        public const string TypeName = "IFCMATERIALCLASSIFICATIONRELATIONSHIP";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            IfcSelect.AssignAttributes<IfcClassificationSelect>(this, 0, context, compress);
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
		}
        [ApexResource(310)]
        public IfcClassificationSelect[] MaterialClassifications { get { return GetChilds<IfcClassificationSelect>(); } }
        [ApexResource(311)]
        public IfcMaterial ClassifiedMaterial { get { return GetChild<IfcMaterial>(); } }
    }
}

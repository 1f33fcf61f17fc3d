/*
 * Links a material to objects. The material reference at attribute position 5 becomes a child
 * node, and ToString appends that material's Value to the base text.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelAssociatesMaterial4)]
    public class IfcRelAssociatesMaterial : IfcRelAssociates
    {
        public new const string TypeName = "IFCRELASSOCIATESMATERIAL";

        [ApexResource(330)]
        public IfcMaterialSelect RelatingMaterial { get { return GetChild<IfcMaterialSelect>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            AssignAttributes<IfcMaterialSelect>(5, context, compress);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }


        public override string ToString()
        {
            // Reads RelatingMaterial.Value, so this needs the material child to be present.
            return base.ToString() + " for " + RelatingMaterial.Value;
        }
    }
}

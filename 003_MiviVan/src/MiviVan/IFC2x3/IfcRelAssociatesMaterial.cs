/*
 * Maps a material association: the base relationship attributes are read first, then the material
 * select at attribute index 5, which RelatingMaterial exposes and ToString names.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResourceAttribute(ClassID.IfcRelAssociatesMaterial)]
    public class IfcRelAssociatesMaterial : IfcRelAssociates
    {
        /// <summary>
        /// The IFC type name for this class: IfcRelAssociatesMaterial.
        /// </summary>
        new public const string TypeName = "IFCRELASSOCIATESMATERIAL";


        [ApexResourceAttribute(320)]
        public IfcMaterialSelect RelatingMaterial
        {
            get
            {
                return GetChild<IfcMaterialSelect>();
            }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passing false defers compression, so CompressSubNodes below runs once, after the
            // material child is added, whatever compress holds.
            base.AssignAttributes(parent, context, false);
            AssignAttributes<IfcMaterialSelect>(5, context, compress);
            CompressSubNodes();
        }

        public override string ToString()
        {
            // If Value is null, the text just ends after " for ".
            return base.ToString() + " for " + RelatingMaterial.Value?.ToString();
        }

    }
}

/*
 * A list of materials held as child nodes, in the Material bucket. AssignAttributes only
 * compresses the sub-nodes, and the provider gives the first material.
 */
using Apex;
using System.Linq;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcMaterialList)]
    public class IfcMaterialList : IfcEntity, IIfcMaterialProvider
    {
        public const string TypeName = "IFCMATERIALLIST";

        [ApexResource(301)]
        public IfcMaterial[] Materials
        {
            get
            {
                return GetChilds<IfcMaterial>();
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            CompressSubNodes();
        }

        public IfcMaterial ProvideMaterial()
        {
            // An empty list yields null; otherwise the first child material is returned.
            return Materials.FirstOrDefault();
        }

        internal override Bucket Bucket
        {
            get { return Bucket.Material; }
        }
    }
}

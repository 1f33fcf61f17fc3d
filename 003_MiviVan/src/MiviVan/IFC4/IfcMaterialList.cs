/*
 * A list of materials kept as child nodes; as a material provider it supplies only the first one.
 * It has no fields, so Serialize adds nothing to the base.
 */
using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcMaterialList4)]
    public class IfcMaterialList : IfcEntity, IIfcMaterialProvider
    {
        public const string TypeName = "IFCMATERIALLIST";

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
        [ApexResource(310)]
        public IfcMaterial[] Materials { get { return GetChilds<IfcMaterial>(); } }

        public IfcMaterial ProvideMaterial()
        {
            // First throws InvalidOperationException when the list holds no materials.
            return Materials.First();
        }

        internal override Bucket Bucket => Bucket.Material;
    }
}

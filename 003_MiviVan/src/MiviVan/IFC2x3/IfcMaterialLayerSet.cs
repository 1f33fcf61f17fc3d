/*
 * An ordered set of material layers with an optional name, in the Material bucket. The layers come
 * from the child nodes, and the name comes from attribute 1. As a provider it returns the material
 * of the first layer, so a usage that points at the set resolves through it.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcMaterialLayerSet)]
    public class IfcMaterialLayerSet : IfcEntity, IIfcMaterialProvider
    {
        public const string TypeName = "IFCMATERIALLAYERSET";

        public override Type[] ParentTypes { get { return new Type[]{typeof(IfcMaterialLayerSetUsage) }; } }


        [ApexResource(301)]
        public IfcMaterialLayer[] MaterialLayers
        {
            get
            {
                // This is read from the children on each access; ProvideMaterial reads it twice.
                return GetChilds<IfcMaterialLayer>();
            }
        }

        private string layerSetName;     // OPTIONAL genlib-optional : FIXED
        [ApexResource(302)]
        public string LayerSetName
        {
            get { return layerSetName; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);

            // Index 0 is the layer list, which is read from the children; a missing name becomes
            // "".
            layerSetName = GetValue(1, "");

            CompressSubNodes();
        }


        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref layerSetName);
        }
        public IfcMaterial ProvideMaterial()
        {
            // An empty set yields null; for layers [A, B] the result is A's material, which may
            // itself be null.
            if (MaterialLayers.Length == 0)
            {
                return null;
            }
            return MaterialLayers[0].ProvideMaterial();
        }

        internal override Bucket Bucket
        {
            get { return Bucket.Material; }
        }
    }
}

/*
 * Describes how a material layer set is applied: a direction, a sense and an offset come from
 * attributes 1 to 3, while the layer set itself is a required child. It is a material provider in
 * the Material bucket. ProvideMaterial passes the request along a chain, from this usage to its
 * layer set, then to that set's first layer, and finally to that layer's material. Serialize
 * passes the two enums and the offset after the base data.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcMaterialLayerSetUsage)]
    public class IfcMaterialLayerSetUsage : IfcEntity, IIfcMaterialProvider
    {
        public const string TypeName = "IFCMATERIALLAYERSETUSAGE";


        [ApexResource(301)]
        public IfcMaterialLayerSet ForLayerSet
        {
            get
            {
                // This uses GetChild rather than GetOptionalChild, because the layer set is
                // treated as required.
                return GetChild<IfcMaterialLayerSet>();
            }
        }

        /// <summary>
        /// Both enums are stored as sbytes from GetEnum and cast back to their types in the
        /// getters.
        /// </summary>
        private sbyte layerSetDirection;			// MANDATORY		
        [ApexResource(302)]
        public IfcLayerSetDirectionEnum LayerSetDirection
        {
            get
            {
                return (IfcLayerSetDirectionEnum)layerSetDirection;
            }
        }
        private sbyte directionSense;			// MANDATORY		
        [ApexResource(303)]
        public IfcDirectionSenseEnum DirectionSense
        {
            get
            {
                return (IfcDirectionSenseEnum)directionSense;
            }
        }
        private double offsetFromReferenceLine;			// MANDATORY		
        [ApexResource(304)]
        public double OffsetFromReferenceLine
        {
            get { return offsetFromReferenceLine; }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);

            // Index 0 is the layer set reference, which ForLayerSet resolves from the children.
            layerSetDirection = GetEnum<IfcLayerSetDirectionEnum>(1);
            directionSense = GetEnum<IfcDirectionSenseEnum>(2);
            offsetFromReferenceLine = GetDouble(3);

            CompressSubNodes();
        }


        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref layerSetDirection);
            ar.Serialize(ref directionSense);
            // The offset uses SerializeExFloat, like the layer thickness in IfcMaterialLayer.
            ar.SerializeExFloat(ref offsetFromReferenceLine);
        }

        public IfcMaterial ProvideMaterial()
        {
            // For a set with layers [A, B], this returns A's material; an empty set yields null.
            return ForLayerSet.ProvideMaterial();
        }

        internal override Bucket Bucket
        {
            get { return Bucket.Material; }
        }
    }
}

/*
 * Extends mechanical material properties with concrete data: two optional measures, a pore ratio
 * and three descriptive texts read from attributes 6 to 11. The base reads its attributes first
 * with compression off, and this class compresses sub-nodes once at the end if the caller asked.
 * Serialize appends the six fields after the base data in the order they are read, the nullable
 * doubles through SerializeExFloat and the strings through Serialize.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcMechanicalConcreteMaterialProperties)]
    public class IfcMechanicalConcreteMaterialProperties : IfcMechanicalMaterialProperties
    {
        public new const string TypeName = "IFCMECHANICALCONCRETEMATERIALPROPERTIES";

        double? compressiveStrength;    // Optional
        double? maxAggregateSize;       // Optional
        string admixturesDescription;   // Optional
        string workability;             // Optional
        double? protectivePoreRatio;    // Optional 
        string waterImpermeability;     // Optional

        [ApexResource(330)]
        public double? CompressiveStrength
        {
            get { return compressiveStrength; }
        }

        [ApexResource(331)]
        public double? MaxAggregateSize
        {
            get { return maxAggregateSize; }
        }

        [ApexResource(332)]
        public string AdmixturesDescription
        {
            get { return admixturesDescription; }
        }

        [ApexResource(333)]
        public string Workability
        {
            get { return workability; }
        }

        [ApexResource(334)]
        public double? ProtectivePoreRatio
        {
            get { return protectivePoreRatio; }
        }

        [ApexResource(335)]
        public string WaterImpermeability
        {
            get { return waterImpermeability; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // The numeric attributes go into nullable fields so that an absent value can be held
            // as null, while the texts use GetOptionalValue with a fallback.
            compressiveStrength = GetOptionalDouble(6);
            maxAggregateSize = GetOptionalDouble(7);
            admixturesDescription = GetOptionalValue(8, "");
            workability = GetOptionalValue(9, "");
            protectivePoreRatio = GetOptionalDouble(10);
            waterImpermeability = GetOptionalValue(11, "");

            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // The order of these six calls fixes where each value sits in the archive after the
            // base data.
            ar.SerializeExFloat(ref compressiveStrength);
            ar.SerializeExFloat(ref maxAggregateSize);
            ar.Serialize(ref admixturesDescription);
            ar.Serialize(ref workability);
            ar.SerializeExFloat(ref protectivePoreRatio);
            ar.Serialize(ref waterImpermeability);
        }
    }
}

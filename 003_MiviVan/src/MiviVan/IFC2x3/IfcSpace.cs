/*
 * Space element, marked IIfcDefaultToHidden, that reads a required interior or exterior enum at
 * attribute 9 and an optional elevation with flooring at attribute 10.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcSpace)]
    public class IfcSpace : IfcSpatialStructureElement, IIfcDefaultToHidden
    {
        public const String TypeName = "IFCSPACE";

        private Nullable<Double> elevationWithFlooring;
        // required
        private SByte interiorOrExteriorSpace;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Reading follows the attribute indexes, and the enum is kept as its SByte value and
            // cast back on access.
            interiorOrExteriorSpace = GetEnum<IfcInternalOrExternalEnum>(9);
            // A missing elevation stays null instead of becoming 0.
            elevationWithFlooring = GetOptionalDouble(10);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The enum byte is archived before the nullable elevation, and changing this order
            // changes the archive layout.
            ar.Serialize(ref interiorOrExteriorSpace);
            ar.SerializeExFloat(ref elevationWithFlooring);
        }

        [ApexResource(340)]
        public IfcInternalOrExternalEnum InteriorOrExteriorSpace => (IfcInternalOrExternalEnum)interiorOrExteriorSpace;

        [ApexResource(341)]
        public Nullable<Double> ElevationWithFlooring => elevationWithFlooring;
    }
}

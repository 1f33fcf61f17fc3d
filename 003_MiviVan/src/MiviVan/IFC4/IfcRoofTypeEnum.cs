/*
 * Named roof shapes numbered 0 to 14 in declaration order. FREEFORM at 12 is a separate member
 * from USERDEFINED at 13, and NOTDEFINED is 14.
 */
namespace MiviVan.IFC4 // IfcRoofTypeEnum
{

    public enum IfcRoofTypeEnum
    {
        FLAT_ROOF,
        SHED_ROOF,
        GABLE_ROOF,
        HIP_ROOF,
        HIPPED_GABLE_ROOF,
        GAMBREL_ROOF,
        MANSARD_ROOF,
        BARREL_ROOF,
        RAINBOW_ROOF,
        BUTTERFLY_ROOF,
        PAVILION_ROOF,
        DOME_ROOF,
        FREEFORM,
        USERDEFINED,
        NOTDEFINED,
    }
}

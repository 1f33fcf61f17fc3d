/*
 * Named objective kinds numbered from 0 in declaration order, ending with USERDEFINED at 11 and
 * NOTDEFINED at 12; reordering would change any value kept as an integer.
 */
namespace MiviVan.IFC4 // IfcObjectiveEnum
{

    public enum IfcObjectiveEnum
    {
        CODECOMPLIANCE,
        CODEWAIVER,
        DESIGNINTENT,
        EXTERNAL,
        HEALTHANDSAFETY,
        MERGECONFLICT,
        MODELVIEW,
        PARAMETER,
        REQUIREMENT,
        SPECIFICATION,
        TRIGGERCONDITION,
        USERDEFINED,
        NOTDEFINED,
    }
}

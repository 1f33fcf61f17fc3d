/*
 * Named referent kinds. The members after NOTDEFINED (4) run from REFERENCEMARKER at 5 to POSITION
 * at 9.
 */
namespace MiviVan.IFC4 // IfcReferentTypeEnum
{

    public enum IfcReferentTypeEnum
    {
        KILOPOINT,
        MILEPOINT,
        STATION,
        USERDEFINED,
        NOTDEFINED,
        REFERENCEMARKER,
        LANDMARK,
        BOUNDARY,
        INTERSECTION,
        POSITION,
    }
}

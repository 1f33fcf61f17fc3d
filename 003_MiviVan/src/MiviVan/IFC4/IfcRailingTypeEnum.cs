/*
 * Named railing kinds; FENCE follows NOTDEFINED, so its value is 5.
 */
namespace MiviVan.IFC4 // IfcRailingTypeEnum
{

    public enum IfcRailingTypeEnum
    {
        HANDRAIL,
        GUARDRAIL,
        BALUSTRADE,
        USERDEFINED,
        NOTDEFINED,
        FENCE,
    }
}

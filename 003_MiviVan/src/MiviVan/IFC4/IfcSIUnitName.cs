/*
 * Unit names listed alphabetically and numbered 0 to 29 by position. There is no USERDEFINED or
 * NOTDEFINED member, so an unset value reads as AMPERE, and adding a unit mid-list would renumber
 * the units after it.
 */
namespace MiviVan.IFC4 // IfcSIUnitName
{

    public enum IfcSIUnitName
    {
        AMPERE,
        BECQUEREL,
        CANDELA,
        COULOMB,
        CUBIC_METRE,
        DEGREE_CELSIUS,
        FARAD,
        GRAM,
        GRAY,
        HENRY,
        HERTZ,
        JOULE,
        KELVIN,
        LUMEN,
        LUX,
        METRE,
        MOLE,
        NEWTON,
        OHM,
        PASCAL,
        RADIAN,
        SECOND,
        SIEMENS,
        SIEVERT,
        SQUARE_METRE,
        STERADIAN,
        TESLA,
        VOLT,
        WATT,
        WEBER,
    }
}

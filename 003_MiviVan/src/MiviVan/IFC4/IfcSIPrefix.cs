/*
 * Prefixes whose numbers come from explicit initializers rather than from position, so (int)KILO
 * is 3 and (int)MILLI is -3. The values skip integers, so KILO + 1 gives 4, which names no member.
 */
namespace MiviVan.IFC4 // IfcSIPrefix
{

    public enum IfcSIPrefix
    {
        EXA = 18,
        PETA = 15,
        TERA = 12,
        GIGA = 9,
        MEGA = 6,
        KILO = 3,
        HECTO = 2,
        DECA = 0,
        DECI = -1,
        CENTI = -2,
        MILLI = -3,
        MICRO = -6,
        NANO = -9,
        PICO = -12,
        FEMTO = -15,
        ATTO = -18,
    }
}

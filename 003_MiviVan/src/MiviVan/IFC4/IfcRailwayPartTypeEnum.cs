/*
 * Named railway part kinds, numbered from 0 in declaration order.
 */
namespace MiviVan.IFC4 // IfcRailwayPartTypeEnum
{

    public enum IfcRailwayPartTypeEnum
    {
        TRACKSTRUCTURE,
        TRACKSTRUCTUREPART,
        LINESIDESTRUCTUREPART,
        DILATATIONSUPERSTRUCTURE,
        PLAINTRACKSUPERSTRUCTURE,
        /// <summary>
        /// This alias shares PLAINTRACKSUPERSTRUCTURE's value 4, so LINESIDESTRUCTURE continues at
        /// 5 and both names parse to the same value.
        /// </summary>
        PLAINTRACKSUPESTRUCTURE = PLAINTRACKSUPERSTRUCTURE,
        LINESIDESTRUCTURE,
        SUPERSTRUCTURE,
        TURNOUTSUPERSTRUCTURE,
        USERDEFINED,
        NOTDEFINED,
    }
}

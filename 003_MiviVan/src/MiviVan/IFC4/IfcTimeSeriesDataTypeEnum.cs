/*
 * Named time series data kinds numbered 0 to 6, ending with NOTDEFINED and having no USERDEFINED
 * member.
 */
namespace MiviVan.IFC4 // IfcTimeSeriesDataTypeEnum
{

    public enum IfcTimeSeriesDataTypeEnum
    {
        CONTINUOUS,
        DISCRETE,
        DISCRETEBINARY,
        PIECEWISEBINARY,
        PIECEWISECONSTANT,
        PIECEWISECONTINUOUS,
        NOTDEFINED,
    }
}

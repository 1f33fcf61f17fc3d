/*
 * Named non-fixed transport kinds numbered 0 to 8. USERDEFINED is 7 and NOTDEFINED 8 here, unlike
 * 5 and 6 in the fixed transport enum.
 */
namespace MiviVan.IFC4 // IfcTransportElementNonFixedTypeEnum
{

    public enum IfcTransportElementNonFixedTypeEnum
    {
        VEHICLE,
        VEHICLETRACKED,
        ROLLINGSTOCK,
        VEHICLEWHEELED,
        VEHICLEAIR,
        CARGO,
        VEHICLEMARINE,
        USERDEFINED,
        NOTDEFINED,
    }
}

/*
 * Named protective device kinds. USERDEFINED (7) and NOTDEFINED (8) fall mid-list, so
 * ANTI_ARCING_DEVICE, SPARKGAP and VOLTAGELIMITER take the values 9 to 11.
 */
namespace MiviVan.IFC4 // IfcProtectiveDeviceTypeEnum
{

    public enum IfcProtectiveDeviceTypeEnum
    {
        CIRCUITBREAKER,
        EARTHLEAKAGECIRCUITBREAKER,
        EARTHINGSWITCH,
        FUSEDISCONNECTOR,
        RESIDUALCURRENTCIRCUITBREAKER,
        RESIDUALCURRENTSWITCH,
        VARISTOR,
        USERDEFINED,
        NOTDEFINED,
        ANTI_ARCING_DEVICE,
        SPARKGAP,
        VOLTAGELIMITER,
    }
}

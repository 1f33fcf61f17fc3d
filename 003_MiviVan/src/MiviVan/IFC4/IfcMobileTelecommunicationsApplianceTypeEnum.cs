/*
 * Named appliance kinds, numbered from 0 in declaration order.
 */
namespace MiviVan.IFC4 // IfcMobileTelecommunicationsApplianceTypeEnum
{

    public enum IfcMobileTelecommunicationsApplianceTypeEnum
    {
        E_UTRAN_NODE_B,
        REMOTE_RADIO_UNIT,
        ACCESSPOINT,
        BASETRANSCEIVERSTATION,
        REMOTERADIOUNIT,
        /// <summary>
        /// REMOTEUNIT shares REMOTERADIOUNIT's value 4, and BASEBANDUNIT continues at 5. .NET does
        /// not specify which of the two names ToString returns for 4.
        /// </summary>
        REMOTEUNIT = REMOTERADIOUNIT,
        BASEBANDUNIT,
        MASTERUNIT,
        USERDEFINED,
        NOTDEFINED,
        GATEWAY_GPRS_SUPPORT_NODE,
        SUBSCRIBERSERVER,
        MOBILESWITCHINGCENTER,
        MSCSERVER,
        PACKETCONTROLUNIT,
        SERVICE_GPRS_SUPPORT_NODE,
    }
}

/*
 * Named switching devices, numbered from 0. USERDEFINED (9) and NOTDEFINED (10) come before RELAY
 * at 11 and START_AND_STOP_EQUIPMENT at 12.
 */
namespace MiviVan.IFC4 // IfcSwitchingDeviceTypeEnum
{

    public enum IfcSwitchingDeviceTypeEnum
    {
        CONTACTOR,
        DIMMERSWITCH,
        EMERGENCYSTOP,
        KEYPAD,
        MOMENTARYSWITCH,
        SELECTORSWITCH,
        STARTER,
        SWITCHDISCONNECTOR,
        TOGGLESWITCH,
        USERDEFINED,
        NOTDEFINED,
        RELAY,
        START_AND_STOP_EQUIPMENT,
    }
}

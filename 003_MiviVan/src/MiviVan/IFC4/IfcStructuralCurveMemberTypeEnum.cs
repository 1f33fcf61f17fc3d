/*
 * Named curve member kinds numbered 0 to 6 in declaration order, with USERDEFINED at 5 and
 * NOTDEFINED at 6.
 */
namespace MiviVan.IFC4 // IfcStructuralCurveMemberTypeEnum
{

    public enum IfcStructuralCurveMemberTypeEnum
    {
        RIGID_JOINED_MEMBER,
        PIN_JOINED_MEMBER,
        CABLE,
        TENSION_MEMBER,
        COMPRESSION_MEMBER,
        USERDEFINED,
        NOTDEFINED,
    }
}

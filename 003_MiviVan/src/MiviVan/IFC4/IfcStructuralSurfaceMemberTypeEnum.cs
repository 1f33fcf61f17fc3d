/*
 * Named surface member kinds numbered 0 to 4, with USERDEFINED at 3 and NOTDEFINED at 4.
 */
namespace MiviVan.IFC4 // IfcStructuralSurfaceMemberTypeEnum
{

    public enum IfcStructuralSurfaceMemberTypeEnum
    {
        BENDING_ELEMENT,
        MEMBRANE_ELEMENT,
        SHELL,
        USERDEFINED,
        NOTDEFINED,
    }
}

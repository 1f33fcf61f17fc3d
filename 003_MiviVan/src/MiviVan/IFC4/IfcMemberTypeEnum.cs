/*
 * Named member kinds, numbered from 0 in declaration order; USERDEFINED is 12 and NOTDEFINED 13,
 * so members after them, such as STIFFENING_RIB, take later numbers starting at 14.
 */
namespace MiviVan.IFC4 // IfcMemberTypeEnum
{

    public enum IfcMemberTypeEnum
    {
        BRACE,
        CHORD,
        COLLAR,
        MEMBER,
        MULLION,
        PLATE,
        POST,
        PURLIN,
        RAFTER,
        STRINGER,
        STRUT,
        STUD,
        USERDEFINED,
        NOTDEFINED,
        STIFFENING_RIB,
        ARCH_SEGMENT,
        SUSPENSION_CABLE,
        SUSPENDER,
        STAY_CABLE,
        STRUCTURALCABLE,
        TIEBAR,
    }
}

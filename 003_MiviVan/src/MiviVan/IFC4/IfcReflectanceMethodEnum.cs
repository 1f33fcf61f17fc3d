/*
 * Named reflectance methods numbered 0 to 9, ending with NOTDEFINED and having no USERDEFINED
 * member.
 */
namespace MiviVan.IFC4 // IfcReflectanceMethodEnum
{

    public enum IfcReflectanceMethodEnum
    {
        BLINN,
        FLAT,
        GLASS,
        MATT,
        METAL,
        MIRROR,
        PHONG,
        PLASTIC,
        STRAUSS,
        NOTDEFINED,
    }
}

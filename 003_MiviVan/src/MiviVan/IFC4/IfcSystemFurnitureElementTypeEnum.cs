/*
 * Named furniture element kinds; SUBRACK follows NOTDEFINED, so its value is 4.
 */
namespace MiviVan.IFC4 // IfcSystemFurnitureElementTypeEnum
{

    public enum IfcSystemFurnitureElementTypeEnum
    {
        PANEL,
        WORKSURFACE,
        USERDEFINED,
        NOTDEFINED,
        SUBRACK,
    }
}

/*
 * Two length choices: PROJECTED_LENGTH at 0, which is the default, and TRUE_LENGTH at 1.
 */
namespace MiviVan.IFC4 // IfcProjectedOrTrueLengthEnum
{

    public enum IfcProjectedOrTrueLengthEnum
    {
        PROJECTED_LENGTH,
        TRUE_LENGTH,
    }
}

/*
 * Two bar surface kinds: PLAIN at 0, which is the default, and TEXTURED at 1.
 */
namespace MiviVan.IFC4 // IfcReinforcingBarSurfaceEnum
{

    public enum IfcReinforcingBarSurfaceEnum
    {
        PLAIN,
        TEXTURED,
    }
}

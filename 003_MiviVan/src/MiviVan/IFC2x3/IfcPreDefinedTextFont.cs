using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Pre-defined text fonts
    /// </summary>
    /// <remarks>Pre-defined text fonts are used to support text fonts provided to AP214, including those defined in IGES and PDES.
    /// 
    /// HISTORY New select in IFC2.0.</remarks>
    public abstract class IfcPreDefinedTextFont : IfcPreDefinedItem
    {
    }
}

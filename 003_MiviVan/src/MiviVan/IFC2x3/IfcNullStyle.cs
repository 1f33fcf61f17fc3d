using Apex;

namespace MiviVan.IFC2x3
{
    /// <remarks>>
    /// HISTORY New entity in IFC2x3
    /// </remarks>
    [ApexResourceAttribute(ClassID.IfcNullStyle)]
    public class IfcNullStyle : IfcPresentationStyle
    {
        /// <summary>
        /// The IFC type name for this class: IfcNullStyle.
        /// </summary>
        new public const string TypeName = "IFCNULLSTYLE";
        
    }
}

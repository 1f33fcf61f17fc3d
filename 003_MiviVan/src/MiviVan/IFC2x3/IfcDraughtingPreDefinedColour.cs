using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Draughting pre-defined colour
    /// </summary>
    /// <remarks>>A pre-defined colour that refers to the DraughtingPreDefinedColours, defined for IGES and PDES. The definitions of colours are based on ISO 14172
    /// 
    /// </remarks>
    [ApexResourceAttribute(ClassID.IfcDraughtingPreDefinedColour)]
    public class IfcDraughtingPreDefinedColour : IfcPreDefinedColour
    {
        /// <summary>
        /// The IFC type name for this class: IfcDraughtingPreDefinedColour.
        /// </summary>
        new public const string TypeName = "IFCDRAUGHTINGPREDEFINEDCOLOUR";
    }
}

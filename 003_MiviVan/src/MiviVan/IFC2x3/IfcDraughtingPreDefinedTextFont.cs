using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Draughting pre-defined text font
    /// </summary>
    /// <remarks>The definitions of draughting pre-defined text fonts are based on those used in IGES and PDES. All of these text fonts are defined in terms of straight lines. The size of the font is determined by an imaginary box, which height equals the double sided value of the text literal, which height is the size, while the width of the box relates to the character of specific letter ("W") for the actual text font. Also the characters body is defined as the letters of the Roman alphabet minus the tails.
    /// 
    /// HISTORY New enumeration in IFC2.0.</remarks>
    [ApexResourceAttribute(ClassID.IfcDraughtingPreDefinedTextFont)]
    public class IfcDraughtingPreDefinedTextFont : IfcPreDefinedTextFont
    {
        /// <summary>
        /// The IFC type name for this class: IfcDraughtingPreDefinedTextFont.
        /// </summary>
        new public const string TypeName = "IFCDRAUGHTINGPREDEFINEDTEXTFONT";

    }
}

using System;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Select of either a specification of the colour or a pre-defined colour for presentation purposes.
    /// </summary>
    /// <remarks>The select is used within the curve style as well as the definition of a styled text to provide access to the given colour.</remarks>
    [ApexResourceAttribute(ClassID.IfcColour)]
    public class IfcColour : IfcSelect
    {
        /// <summary>
        /// Gets the ParentTypes.
        /// </summary>
        /// <remarks>IFCPARENTATTRIBUTEORDER
        /// 
        /// </remarks>
        public override Type[] ParentTypes
        {
            get
            {
                // A colour select may appear under a curve style or a text style for a defined
                // font.
                return new Type[] { typeof(IfcCurveStyle) , typeof(IfcTextStyleForDefinedFont) };
            }
        }

        
    }
}

using System;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Select of either a curve font , a pre-defined font or a curve font and scaling that may be applied to a curve style.
    /// </summary>
    /// <remarks>The selection is used within the curve style, when and IfcXCurve is associated with the attribute "CurveFont" instead of the individual definition of the  curve font.</remarks>
    [ApexResourceAttribute(ClassID.IfcCurveStyleFontSelect)]
    public class IfcCurveStyleFontSelect : IfcSelect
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
                // Curve style font selects are legal only within the curve font select of a curve
                // style.
                return new Type[] { typeof(IfcCurveFontOrScaledCurveFontSelect) };
            }
        }



    }
}

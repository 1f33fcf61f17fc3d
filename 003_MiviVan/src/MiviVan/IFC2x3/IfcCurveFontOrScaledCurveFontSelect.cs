using System;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Selection between a curve font, a pre-defined font or a curve font and scaling, that may be applied to a curve style.
    /// </summary>
    /// <remarks>This enables the specification of the curve font within the curve style.</remarks>
    [ApexResourceAttribute(ClassID.IfcCurveFontOrScaledCurveFontSelect)]
    public class IfcCurveFontOrScaledCurveFontSelect : IfcSelect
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
                // This select is legal only under a curve style.
                return new Type[] { typeof(IfcCurveStyle) };
            }
        }
    }
}

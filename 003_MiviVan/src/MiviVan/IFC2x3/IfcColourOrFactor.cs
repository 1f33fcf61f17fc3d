using System;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Selection between colour or factor for resulting surface style.
    /// </summary>
    [ApexResourceAttribute(ClassID.IfcColourOrFactor)]
    public class IfcColourOrFactor : IfcSelect
    {

        /// <summary>
        /// Gets the valid parent types for this type.
        /// </summary>
        public override Type[] ParentTypes
        {
            get
            {
                // Colour-or-factor values are legal only within surface style rendering.
                return new Type[] { typeof(IfcSurfaceStyleRendering) };
            }
        }


    }
}

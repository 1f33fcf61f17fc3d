using System;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Pre-defined  colours
    /// </summary>
    /// <remarks>The pre-defined colours are supplemented by concrete pre-defined colours covering the pre-defined colours from IGES and PDES.For usage in IFC models, only the values of Red = 0.0 to 1.0, Green = 0.0 to 1.0, Blue = 0.0 to 1.0 are provided. Implementations may choose to retrieve exact values for best possible approximation.Only the following enumeration items use a value for one of the rgb component that is site standard dependent, as given below:
    /// 
    /// For IfcGreenBlue the Green component may deviate between 0.0 to 0.49, while the Blue component is set to 1.0.
    /// For IfcRed the Red component may deviate between 0.0 to 0.49.
    /// 
    /// For the decoding of the chromatic values, please refer to the values of the American and European, as well as the specific values such as the Conrac or Neutral. For details, refer to IGES V5.3, Color definition.</remarks>
    public abstract class IfcPreDefinedColour : IfcPreDefinedItem
    {
        /// <summary>
        /// Gets the ParentTypes.
        /// </summary>
        /// <remarks>>The optional ParentTypes for an entity provides an indicator of the legal uses of the entity in the context of other entities in the IFC specification. This includes the parent type for an entity, the type of entities to which an entity may aggregate, and the value type for a type definition.</remarks>
        public override Type[] ParentTypes
        {
            get
            {
                // Pre-defined colours are legal only inside a colour select.
                return new Type[] { typeof(IfcColour) };
            }
        }



    }
}

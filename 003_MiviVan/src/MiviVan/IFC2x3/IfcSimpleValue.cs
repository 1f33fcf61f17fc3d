using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Defined select between all IfcSimpleType types, containing either a boolean,  number, real, logical, binary value or a string literal. 
    /// </summary>
    /// <remarks>The IfcSimpleValue is identical to the EXPRESS built-in select HLevel_2 SetOfBoolean, SetOfLogical, SetOfNumber, SetOfReal, SetOfString or SetOfBinary.The choices are based on the fundamental pre-defined types established in STEP/EXPRESS, enhanced by the number data type in ISO 10303-21.</remarks>
    [ApexResourceAttribute(ClassID.IfcSimpleValue)]
    public class IfcSimpleValue : IfcSelect
    {
    }
}

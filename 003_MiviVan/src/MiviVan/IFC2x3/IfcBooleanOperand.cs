using System;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Part of IfcGeometricModelResource type definition.
    /// An IfcBooleanOperand is an abstract super type of <see cref="IfcRepresentationItem"/>, 
    /// which can be valid operands (first or second) in any instance of <see cref="IfcBooleanResult"/>.
    /// </summary>
    /// <example>In the test case <a href="../examples/index.htm#E_2X_BooleanExtrudedOpenings">BooleanExtrudedOpenings</a> 
    /// 18 <see cref="IfcBooleanResult"/> instances are defined.<br />
    /// The instance #93: <see cref="IfcBooleanResult"/> is one example:
    /// <code>
    /// Instance #93= IFCBOOLEANRESULT(.DIFFERENCE., #91, #90);
    /// </code>
    /// It is a resulting object of the Boolean operation DIFFERENCE for the two operands #90 
    /// and #91. First Operand is the swept area extrusion <see cref="IfcExtrudedAreaSolid"/> instance #91, 
    /// while the second operand is the opening representation <see cref="IfcExtrudedAreaSolid"/> instance #90
    /// (the openings are expected to be subtracted from the base wall shape).
    /// <code>
    /// Instance #90 = IFCEXTRUDEDAREASOLID(#89, #80, #84, 300.0000);
    /// Instance #91 = IFCEXTRUDEDAREASOLID(#87, $, #84, 5000.0000);
    /// </code>
    /// </example>
    [ApexResource( ClassID.IfcBooleanOperand )]
	public class IfcBooleanOperand : IfcSelect
	{
        /// <summary>
        /// Operands are held only by boolean results or clipping results.
        /// </summary>
        public override Type[] ParentTypes => new[] { typeof( IfcBooleanClippingResult ), typeof( IfcBooleanResult ) };
    }
}

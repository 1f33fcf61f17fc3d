using System;
using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// Part of IfcGeometricModelResource type definitions.
	/// An <see cref="IfcCsgPrimitive3D"/> is a primitive 3D solid. The primitive solid always has its typical
	/// geometrical property values and a position and orientation definiton. 
	/// This is defined by a local coordinate system, 
	/// which is defined by the <see cref="IfcAxis2Placement3D"/>. <br />
	/// The supertype is used to define the common attributes only.<br />
	/// Definition from ISO10303-42: Part42 of STEP provides 2 general solid representations. 
	/// which are boundary representation (B-Rep) and constructive solid geometry (CSG). 
	/// <see cref="IfcCsgPrimitive3D"/> is used to represent the CSG primitives, 
	/// other CSG primitives are: <seealso cref="IfcBlock"/>, <seealso cref="IfcSphere"/>, 
	/// <seealso cref="IfcRightCircularCone"/>, <seealso cref="IfcRightCircularCylinder"/>, 
	/// <seealso cref="IfcRectangularPyramid"/><br />
	/// <seealso cref="IfcCsgPrimitive3D"/> <br />
	/// XML: .../lexical/ifccsgprimitive3d.htm
	/// </summary>
	public abstract class IfcCsgPrimitive3D : IfcGeometricRepresentationItem
    {
        /// <summary>
        /// Primitives may stand alone in a representation or act as boolean operands.
        /// </summary>
        public override Type[] ParentTypes => new[] { typeof(IfcRepresentation), typeof(IfcBooleanOperand) };

        /// <summary>
        /// Part of IfcCsgPrimitive3D type definitions.
        /// The position of the solid. 
        /// </summary>
        /// <remarks><see cref="IfcCsgPrimitive3D"/> is extended by 
        /// <see cref="IfcBlock"/>, <see cref="IfcRectangularPyramid"/>, 
        /// <see cref="IfcRightCircularCone"/>, <see cref="IfcRightCircularCylinder"/>, 
        /// <see cref="IfcSphere"/></remarks>
        [ApexResource( 301 )]
        public IfcAxis2Placement3D Position => GetChild<IfcAxis2Placement3D>( this );
    }
}

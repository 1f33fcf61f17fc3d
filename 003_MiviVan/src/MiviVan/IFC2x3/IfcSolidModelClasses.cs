using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Part of IfcGeometricModelResource type definitions.
    /// An <see cref="IfcSphere"/>: sphere solids are defined by a position and radius. 
    /// No assumptions are made as to the use of this definition, 
    /// for example, can be used to build a complete sphere, a hemisphere or an arbitrary sector of a sphere.<br />
    /// The standard model sphere is positioned with its center on the origin 
    /// and circles of zero latitude forming a circle in the x-y plane.
    /// </summary>
    /// <example>An example for an IfcSphere with an <see cref="IfcAxis2Placement3D"/> at position -3, 5, 9,
    /// with a Radius of 6, viewed from positive Z.
    /// <code>#3 = IFCSPHERE(#4, 6.)
    /// #4 = IFCAXIS2PLACEMENT3D(#5, $, $)
    /// #5 = IFCCARTESIANPOINT((-3., 5., 9.))
    /// </code>
    /// </example>
    [ApexResource( ClassID.IfcSphere )]
    public class IfcSphere : IfcCsgPrimitive3D
	{
        public new const string TypeName = "IFCSPHERE";

        /// <summary>
        /// Read from attribute 1, after the position at index 0.
        /// </summary>
        private double radius;

        /// <summary>
        /// Part of IfcSphere type definitions.
        /// Radius of the sphere.
        /// </summary>
        [ApexResource( 311 )]
        public double Radius => radius;

        /// <summary>
        /// Attribute indices follow the file order, with 0 taken by the position.
        /// </summary>
        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            radius = GetDouble( this, 1 );
            CompressSubNodes( this );
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Fields are written in the same order as they are read back, so the order must stay
            // unchanged.
            ar.SerializeExFloat(ref radius);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
        {
            // The sphere is tessellated at the BSP unit scale so its faces fit the boolean
            // partitioning used on it.
            return Solids.BuildSphere(Position.Transform(context), DiffuseOr(representationDiffuse), BSPTree.BspUnits, radius);
        }
    }

    /// <summary>
	/// Part of IfcGeometricModelResource type definitions.
	/// An <see cref="IfcRightCircularCone"/> is a straight cone with a circular base, i.e. a right circular cone.
	/// 
	/// The standard model of an <see cref="IfcRightCircularCone"/> has its bottom surface at z = 0 and its axis
	/// coincide with the local z-axis.
	/// The large radius lies in the defining XY-plane. The direction of the local X-axis gives the base for the angle
	/// parameter starting with 0.0 at IfcAxis2Placement3D.RefDirection and running counter-clockwise.
	/// The local z-axis is the base for the latitude parameter with 0.0 in the x-y plane.
	/// The apex of the cone is in local positive z direction, the direction of the normal of the bottom is in
	/// negative z direction.<br />
	/// Definition from IAI: 
	/// <seealso cref="IfcRightCircularCone"/> is an extension of IfcGeometricRepresentationItem.<br />
	/// http://www.buildingsmart-tech.org/ifc/IFC2x4/alpha/html/ifcgeometricmodelresource/lexical/ifcrightcircularcone.htm
	/// </summary>
	[ApexResource( ClassID.IfcRightCircularCone )]
    public class IfcRightCircularCone : IfcCsgPrimitive3D
	{
        public new const string TypeName = "IFCRIGHTCIRCULARCONE";

        private double height;
        private double bottomRadius;

		/// <summary>
		/// Part of IfcRightCircularCone type definitions.
		/// Extent of the cone along the positive local z axis
		/// </summary>
		[ApexResource( 310 )]
        public double Height => height;

        /// <summary>
        /// Part of IfcRightCircularCone type definitions.
        /// Radius of the bottom face, i.e. the radius of the cone at its bottom.
        /// </summary>
        /// <remarks>WR1 : The value of BottomRadius shall be larger than zero.</remarks>
        [ApexResource( 311 )]
        public double BottomRadius => bottomRadius;

        /// <summary>
        /// Height is attribute 1 and bottom radius attribute 2; swapping them would silently
        /// produce the wrong shape.
        /// </summary>
        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            height = GetDouble( this, 1 );
            bottomRadius = GetDouble( this, 2 );
            CompressSubNodes( this );
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The write order, height then bottom radius, must match the read order of the
            // archive.
            ar.SerializeExFloat(ref height);
            ar.SerializeExFloat(ref bottomRadius);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
        {
            var pos = Position.Transform(context);
            // Building is shared with the IFC4 cone so both schema versions give identical
            // geometry.
            return IFC4.IfcRightCircularCone.BuildFaceList(pos, height, bottomRadius, DiffuseOr(representationDiffuse), context);
        }
    }
    
    /// <summary>
    /// Part of IfcGeometricModelResource type definitions.
    /// An <see cref="IfcRightCircularCylinder"/> describes a cylinder 
    /// with a circular base which is perpendicular to the height.
    /// 
    /// The standard model of a right circular cylinder has its bottom surface at z = 0 and its axis 
    /// corresponds to the local z-axis. Circles of zero height form a circle in the x-y plane 
    /// with a Radius of 1.0 with origin 0.0.<br />
    /// Definition from IAI: 
    /// <seealso cref="IfcRightCircularCylinder"/> is an extension of <see cref="IfcGeometricRepresentationItem"/>.
    /// </summary>
    [ApexResource( ClassID.IfcRightCircularCylinder )]
    public class IfcRightCircularCylinder: IfcCsgPrimitive3D
    {
        public new const string TypeName = "IFCRIGHTCIRCULARCYLINDER";

        private double height;
        private double radius;

        /// <summary>
        /// Part of IfcRightCircularCylinder type definitions.
        /// Extent of the cylinder along the positive local z axis
        /// </summary>
        [ApexResource( 310 )]
        public double Height => height;

        /// <summary>
        /// Part of IfcRightCircularCylinder type definitions.
        /// Radius of the cylinder.
        /// </summary>
        /// <remarks>WR1 : The value of Radius shall be larger than zero.</remarks>
        [ApexResource( 311 )]
        public double Radius => radius;

        /// <summary>
        /// Height is attribute 1 and radius attribute 2, the same order as the cone.
        /// </summary>
        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            height = GetDouble( this, 1 );
            radius = GetDouble( this, 2 );
            CompressSubNodes( this );
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The write order, height then radius, must stay fixed for stored data to read back.
            ar.SerializeExFloat(ref height);
            ar.SerializeExFloat(ref radius);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
        {
            var pos = Position.Transform(context);
            // Reuses the IFC4 builder, passing the context for tessellation settings.
            return IFC4.IfcRightCircularCylinder.BuildFaceList(pos, height, radius, DiffuseOr(representationDiffuse), context);
        }
    }

    /// <summary>
    /// Part of IfcGeometricModelResource type definitions.
    /// An <see cref="IfcRectangularPyramid"/> describes a primitive solid with a rectangular base 
    /// symmetric to the x and y axes.
    /// 
    /// The standard model of a rectangular pyramid has its base area at z = 0 and its axis coincide 
    /// with the z-axis. The orientation of the local x and y axes determine the orientation of the base.
    /// 
    /// The XDim parameter is the measurement of the x side, the YDim parameter is the measurement 
    /// of the y side and the Height parameter is the height of the pyramid measured along the positive z axis.<br />
    /// Definition from IAI: 
    /// <seealso cref="IfcRectangularPyramid"/> is an extension of <see cref="IfcGeometricRepresentationItem"/>.
    /// </summary>
    [ApexResource( ClassID.IfcRectangularPyramid )]
	public class IfcRectangularPyramid : IfcCsgPrimitive3D
	{
        public new const string TypeName = "IFCRECTANGULARPYRAMID";

        private double xLength;
        private double yLength;
        private double height;

		/// <summary>
		/// Part of IfcRectangularPyramid type definitions.
		/// Extent of the pyramid along its local x axis. Value must be greater than zero.
		/// </summary>
		[ApexResource( 310 )]
        public double XLength => xLength;

        /// <summary>
        /// Part of IfcRectangularPyramid type definitions.
        /// Extent of the pyramid along its local Y axis. Value must be greater than zero.
        /// </summary>
        [ApexResource( 311 )]
        public double YLength => yLength;
		/// <summary>
        /// Part of IfcRectangularPyramid type definitions.
        /// Extent of the pyramid along its local Z axis. Value must be greater than zero.
        /// </summary>
        [ApexResource( 312 )]
        public double Height => height;

        /// <summary>
        /// Attributes 1 to 3 are X, Y and height; index 0 is the position.
        /// </summary>
        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            xLength = GetDouble( this, 1 );
            yLength = GetDouble( this, 2 );
            height = GetDouble( this, 3 );
            CompressSubNodes( this );
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The three extents are written in read order; reordering would break stored archives.
            ar.SerializeExFloat(ref xLength);
            ar.SerializeExFloat(ref yLength);
            ar.SerializeExFloat(ref height);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
        {
            var pos = Position.Transform(context);
            // Unlike cone and cylinder, no render context is passed, since a pyramid has only flat
            // faces.
            return IFC4.IfcRectangularPyramid.BuildFaceList(pos, xLength, yLength, height, DiffuseOr(representationDiffuse));
        }
    }

    /// <summary>
	/// Part of IfcGeometricModelResource type definitions.
	/// An <see cref="IfcBlock"/> describes a primitive solid with a rectangular base 
	/// rotated symmetrically to the Z axes.
	/// XDim is along local X, YDim is along local Y and ZDim is along local Z.
	/// </summary>
	[ApexResource( ClassID.IfcBlock )]
    public class IfcBlock : IfcCsgPrimitive3D
	{
        public new const string TypeName = "IFCBLOCK";

        private double xLength;
        private double yLength;
        private double zLength;

		/// <summary>
		/// Part of IfcBlock type definitions.
		/// Its extent along its local X axis. Value must be greater than zero.
		/// </summary>
		[ApexResource( 310 )]
        public double XLength => xLength;

        /// <summary>
        /// Part of IfcBlock type definitions.
        /// Its extent along its local Y axis. Value must be greater than zero.
        /// </summary>
        [ApexResource( 311 )]
        public double YLength => yLength;

        /// <summary>
        /// Part of IfcBlock type definitions.
        /// Its extent along its local Z axis. Value must be greater than zero.
        /// </summary>
        [ApexResource( 312 )]
        public double ZLength => zLength;

        /// <summary>
        /// Attributes 1 to 3 map to X, Y and Z extents in that order.
        /// </summary>
        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
        {
            xLength = GetDouble( this, 1 );
            yLength = GetDouble( this, 2 );
            zLength = GetDouble( this, 3 );
            CompressSubNodes( this );
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The serialisation order X, Y, Z must match the read order.
            ar.SerializeExFloat(ref xLength);
            ar.SerializeExFloat(ref yLength);
            ar.SerializeExFloat(ref zLength);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
        {
            // The placement is resolved first, and the IFC4 builder places the block with it.
            var transform = Position.Transform(context);

            return IFC4.IfcBlock.BuildFaceList(transform, xLength, yLength, zLength, DiffuseOr(representationDiffuse));
        }
    }
}

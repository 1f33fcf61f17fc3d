using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Part of IfcGeometricModelResource type definitions.
    /// An <see cref="IfcElementarySurface"/> defines a surface that has the basic shape of an elementary surface.
    /// </summary>
    /// <remarks>The orientation of the surface is derived through the cartesian coordinate system defined by
    /// the Position attribute.
    /// http://www.buildingsmart-tech.org/ifc/IFC2x/beta1/rel20/htm/ifcgeometricmodelresource/lexical/ifcelementarysurface.htm
    /// </remarks>
    /// <remarks>For the positioning of the surface a 3D axis placement is used instead of a 2D.
    /// The additional constrain (WR1), that allows only placements with the RefDirection restricted to X=0 and Y=0
    /// is replaced by guidelines about the usage of that standard 3D placement for 2D purposes.</remarks>
    /// <remarks><see cref="IfcElementarySurface"/> is extended by <see cref="IfcCylindricalSurface"/>,
    /// <see cref="IfcPlane"/>, <see cref="IfcSphericalSurface"/>, <see cref="IfcToroidalSurface"/>.
    /// 
    /// Supertype of: <see cref="IfcCylindricalSurface"/>, <see cref="IfcPlane"/>, <see cref="IfcSphericalSurface"/>,
    /// <see cref="IfcToroidalSurface"/>.</remarks>
    public abstract class IfcElementarySurface : IfcSurface
	{
        /// <summary>
        /// Part of IfcElementarySurface type definitions.
        /// The position object that provides the definition (location, X-axis and Y-axis respectively).
        /// The Z-axis defines the surface normal.
        /// </summary>
        [ApexResource( 301 )]
        public IfcAxis2Placement3D Position => GetChild<IfcAxis2Placement3D>(this);

        /// <summary>
        /// An unbounded surface is drawn as a huge square in its local XY plane, placed by
        /// Position.
        /// </summary>
        public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
        {
            WideMatrix43 transform = Position.Transform( context );
            return GetPlaneApproximation(representationDiffuse, ref transform);
        }

        /// <summary>
        /// A copy of the face grown by size about its middle.
        /// </summary>
        static Geometry.LoopyFace ScaleFaceAboutCenter( Geometry.LoopyFace face, double size )
        {
            var scaled = ( Geometry.LoopyFace )face.Clone( );
            var middle = scaled.AveragePoint( );
            scaled.AddOffset( -middle );
            scaled.Scale( new WideVector3( size, size, size ) );
            scaled.AddOffset( middle );
            return scaled;
        }

        public static Geometry GetPlaneApproximation( uint diffuse, ref WideMatrix43 transform )
        {
            // The unit square spans -1 to 1 in local X and Y at Z 0, wound counter-clockwise seen
            // from +Z.
            var face = new Geometry.LoopyFace( new System.Collections.Generic.List<WideVector3> {
                    new WideVector3( -1, -1, 0 ),
                    new WideVector3( 1, -1, 0 ),
                    new WideVector3( 1, 1, 0 ),
                    new WideVector3( -1, 1, 0 )
                }, transform ) { Colour = diffuse };

            // After scaling, the square spans about -100000 to 100000, so it cuts through any
            // ordinary model as an infinite plane would.
            const double size = 100000;
            // Exaggerate face by huge amounts in each direction
            face = ScaleFaceAboutCenter(face, size);

            var g = new Geometry
            {
                face
            };
            return g;
        }
    }
}

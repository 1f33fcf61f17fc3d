using System.Xml.Serialization;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Part of IfcGeometricModelResource type definitions.
    /// An <see cref="IfcSweptSurface"/> defines a surface that has the shape of any possible swept profile.
    /// </summary>
    /// <remarks>Due to the restriction to planar cartesian coordinates, only the <see cref="IfcSurfaceOfLinearExtrusion"/>
    /// and <see cref="IfcSurfaceOfRevolution"/> surface elements are provided in this version of the product model.
    /// 
    /// Supertype of: <see cref="IfcSurfaceOfLinearExtrusion"/>, <see cref="IfcSurfaceOfRevolution"/></remarks>
    public abstract class IfcSweptSurface : IfcSurface
    {
        /// <summary>
        /// Part of IfcSurface type definitions.
        /// The curve that defines the swept area, using only basic and derived curves (as defined in Section 4.2.3)
        /// as generating curves.
        /// </summary>
        [ApexResource(301)]
        public IfcProfileDef SweptCurve => GetChild<IfcProfileDef>( this );

        /// <summary>
        /// Part of IfcSurface type definitions.
        /// The position of the surface, which also defines the planar cartesian coordinate system of the surface.
        /// </summary>
        [ApexResource(302)]
        public IfcAxis2Placement3D Position => GetChild<IfcAxis2Placement3D>( this );
    }
}

using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Part of IfcGeometricModelResource type definitions.
    /// An <see cref="IfcBoundedSurface"/> defines a pice of a surface that is mathematically unbounded by an area on the
    /// surface.
    /// </summary>
    /// <remarks><see cref="IfcBoundedSurface"/> is extended by <see cref="IfcCurveBoundedPlane"/>.
    /// 
    /// Supertype of: <see cref="IfcCurveBoundedPlane"/></remarks>
    /// <remarks>Please refer to ISO 10303-42 and a publication of the Open Geometry Consortium for a description of
    /// boundary representations of solids and surfaces.</remarks>
    [ApexResource(ClassID.IfcBoundedSurface)]
    public class IfcBoundedSurface : IfcSurface
    {
        public new const string TypeName = "IFCBOUNDEDSURFACE";

        /// <summary>
        /// An abstract bounded surface has no placement to take a dimension from, so it reports
        /// zero.
        /// </summary>
        public override int Dim => 0;
    }
}

using System;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Part of IfcGeometricModelResource type definitions.
    /// An <see cref="IfcSurface" /> is a two-dimensional geometric primitive bound by explicit or implicit boundaries
    /// and defined in three-dimensional space.
    /// </summary>
    /// <remarks>
    /// <see cref="IfcSurface" /> is extended by <see cref="IfcBoundedSurface" />,
    /// <see cref="IfcElementarySurface" />, <see cref="IfcSweptSurface" />.
    /// </remarks>
    public abstract class IfcSurface : IfcGeometricRepresentationItem
	{
        /// <summary>
        /// Each concrete surface reports the coordinate dimension of its placement.
        /// </summary>
        public abstract int Dim { get; }

        /// <summary>
        /// Surfaces may appear directly in a representation or as the base of a half-space.
        /// </summary>
        public override Type[] ParentTypes => new[] { typeof( IfcRepresentation ), typeof( IfcHalfSpaceSolid ) };
    }
}

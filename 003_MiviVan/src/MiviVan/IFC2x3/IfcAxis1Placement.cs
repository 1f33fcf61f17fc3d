using System.Xml.Serialization;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Part of IfcGeometryResource type definitions.
    /// An <see cref="IfcPlacement"/> defines a point in the coordinate system by an <see cref="IfcCartesianPoint"/>.
    /// </summary>
    /// <remarks><see cref="IfcPlacement"/> is extended by <see cref="IfcAxis1Placement"/>,
    /// <see cref="IfcAxis2Placement2D"/>, <see cref="IfcAxis2Placement3D"/>.
    /// 
    /// Definition from IAI: An axis placement is normally defined by a point on a given coordinate system,
    /// normally defined by the supertype <see cref="IfcPlacement"/>. Instances might be also defined by a
    /// four-dimensional point for a specific four-dimensional placement, or by a complex point on a datum,
    /// typically used for annotation placement.
    /// </remarks>
    [ApexResource( ClassID.IfcAxis1Placement )]
	public class IfcAxis1Placement: IfcPlacement
	{
        public new const string TypeName = "IFCAXIS1PLACEMENT";

        /// <summary>
        /// Part of IfcAxis1Placement type definitions.
        /// The direction of the positive axis Z2. The directions X2 and Y2 shall be derived from the referenced object
        /// coordinate system in an application specific way, or if not relevant, may be chosen arbitrarily.
        /// If omitted the direction of the positive axis Z2 is derived from the referenced coordinate system.
        /// </summary>
        [ApexResource( 310 )]
		public IfcDirection Axis => GetOptionalChild<IfcDirection>( this );
    }
}

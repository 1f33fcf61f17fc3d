using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Part of IfcGeometricModelResource type definitions.
    /// An <see cref="IfcSurfaceOfRevolution"/> defines a surface that has the shape of any possible revolved profile.
    /// </summary>
    [ApexResource( ClassID.IfcSurfaceOfRevolution )]
    public class IfcSurfaceOfRevolution: IfcSweptSurface
	{
		public new const string TypeName = "IFCSURFACEOFREVOLUTION";

		/// <summary>
		/// Dimensionality comes from the inherited 3D Position, not from AxisPosition.
		/// </summary>
		public override int Dim => Position.Dim;

        /// <summary>
        /// Part of IfcSurfaceOfRevolution type definitions.
        /// Axis placement at which the axis of revolution of the generating curve passes through.
        /// </summary>
        [ApexResource( 310 )]
		public IfcAxis1Placement AxisPosition => GetChild<IfcAxis1Placement>( this );
	}
}

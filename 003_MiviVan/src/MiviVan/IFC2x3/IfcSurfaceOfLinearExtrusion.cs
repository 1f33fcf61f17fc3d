using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Part of IfcGeometricModelResource type definitions.
    /// An <see cref="IfcSurfaceOfLinearExtrusion"/> defines a surface that has the shape of an extruded profile.
    /// </summary>
    [ApexResource( ClassID.IfcSurfaceOfLinearExtrusion )]
	public class IfcSurfaceOfLinearExtrusion: IfcSweptSurface
	{
		public new const string TypeName = "IFCSURFACEOFLINEAREXTRUSION";

        /// <summary>
        /// Dimensionality follows the placement of the swept surface.
        /// </summary>
        public override int Dim => Position.Dim;

        /// <summary>
        /// Part of IfcSurfaceOfLinearExtrusion type definitions.
        /// Direction in which the generating curve is extruded.
        /// </summary>
        [ApexResource(310)]
        public IfcDirection ExtrudedDirection => GetChild<IfcDirection>(this);

        private double depth;

        /// <summary>
        /// Part of IfcSurfaceOfLinearExtrusion type definitions.
        /// The distance the generating curve is extruded along the extruded direction.
        /// </summary>
        [ApexResource(311)]
        public double Depth => depth;

        /// <summary>
        /// Depth is read from attribute index 3; indices 0 to 2 hold the swept curve, position and
        /// direction.
        /// </summary>
        public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
		{
            depth = GetDouble(this, 3);
            CompressSubNodes( this );
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Depth is written after the base data, so reading must keep this same order.
            ar.SerializeExFloat(ref depth);
        }
    }
}

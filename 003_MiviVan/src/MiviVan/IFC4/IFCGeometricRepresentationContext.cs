/*
 * Adds a coordinate dimension, a precision and a world coordinate placement to the base context's
 * identifier and type. The base reads attributes 0 and 1, then this class reads 2 to 4. The
 * placement at 4 is attached as a child node, and WorldCoordinateSystem later finds it by type.
 * Only the two scalar fields are archived here.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcGeometricRepresentationContext4)]
    public class IfcGeometricRepresentationContext : IfcRepresentationContext
    {
        public const string TypeName = "IFCGEOMETRICREPRESENTATIONCONTEXT";

        private int coordinateSpaceDimension;
        /// <summary>
        /// Null when the optional precision attribute is absent.
        /// </summary>
        private double? precision;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            coordinateSpaceDimension = GetInt(2);
            precision = GetOptionalDouble(3);
            IfcSelect.AssignAttributes<IfcAxis2Placement>(this, 4, context, compress);
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref coordinateSpaceDimension);
            ar.SerializeExFloat(ref precision);
		}

        [ApexResource(320)]
        public int CoordinateSpaceDimension { get { return coordinateSpaceDimension; } }
        [ApexResource(321)]
        public double? Precision { get { return precision; } }
        [ApexResource(322)]
        public IfcAxis2Placement WorldCoordinateSystem { get { return GetChild<IfcAxis2Placement>(); } }
        [ApexResource(323)]
        public IfcDirection TrueNorth { get { return GetOptionalChild<IfcDirection>(); } }
        /// <summary>
        /// Neither AssignAttributes nor Serialize here touches MapConversion.
        /// </summary>
        public IfcMapConversion MapConversion { get; set; }
    }
}

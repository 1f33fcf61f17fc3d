/*
 * Adds a coordinate space dimension and an optional precision to a representation context, read
 * from attributes 2 and 3 after the base has read identifier and type. The world coordinate system
 * and the true north direction are looked up among the child nodes on each access.
 */
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
    using Apex;

    [ApexResource(ClassID.IfcGeometricRepresentationContext)]
    public class IfcGeometricRepresentationContext : IfcRepresentationContext
    {
        public const string TypeName = "IFCGEOMETRICREPRESENTATIONCONTEXT";

        int coordinateSpaceDimension;
        double? precision;

        [ApexResource(311, Calculated = true)]
        public int CoordinateSpaceDimension { get { return coordinateSpaceDimension; } }
        [ApexResource(312, Calculated = true)]
        public double? Precision { get { return precision; } }
        [ApexResource(313, Calculated = true)]
        public IfcPlacement WorldCoordinateSystem { get { return GetChild<IfcPlacement>(this); } }
        [ApexResource(314, Calculated = true)]
        public IfcDirection TrueNorth { get { return GetOptionalChild<IfcDirection>(this); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // The dimension defaults to 0 when the attribute is absent.
            coordinateSpaceDimension = GetInt(this, 2, 0);
            precision = GetOptionalDouble(this, 3);
            if (compress)
                CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Serialize reads and writes the dimension and precision after the base fields, so
            // storing and loading must keep this order.
            ar.Serialize(ref coordinateSpaceDimension);
            ar.SerializeExFloat(ref precision);
        }

        public override string ToString()
        {
            return base.ToString() + "=" + coordinateSpaceDimension + "D";
        }
    }
}

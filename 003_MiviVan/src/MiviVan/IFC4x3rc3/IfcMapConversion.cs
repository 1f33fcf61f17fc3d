using Apex;
using MiviVan.IFC4;
using System.Linq;

namespace MiviVan.IFC4x3rc3
{
    /// <summary>
    /// Specifies the Cartesian transformation operator used to transform from one Cartesian coordinate system to another. The transformation operator represents a translation and a set of mutually perpendicular axis scalings to convert a vector defined in one Cartesian coordinate system into another.
    /// </summary>
    [ApexResource(ClassID.IfcMapConversion_4x3rc3)]
    public class IfcMapConversion : MiviVan.IFC4.IfcMapConversion
    {
        /// <summary>
        /// Tag that the exchange-file parser matches to pick this class.
        /// </summary>
        new public const string TypeName = "IFCMAPCONVERSION";

        private double? scaleY;
        private double? scaleZ;

        [ApexResource(330)]
        public new double? ScaleY => scaleY;

        [ApexResource(332)]
        public new double? ScaleZ => scaleZ;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Indices 8 and 9 follow the attributes read by the base class.
            scaleY = GetOptionalDouble(this, 8);
            scaleZ = GetOptionalDouble(this, 9);

            if (compress) CompressSubNodes(this);
        }

        /// <summary>
        /// Read and write share this method, so the base must always come first and the field order
        /// must not change.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref scaleY);
            ar.Serialize(ref scaleZ);
        }
        /// <summary>
        /// A missing Y or Z scale falls back to ScaleX. For example, ScaleX 0.5 with neither set
        /// scales by (0.5, 0.5, 0.5). The scaling is composed first, then the turn about Z by the
        /// x-axis direction (XAxisAbscissa, XAxisOrdinate), then the translation by Eastings,
        /// Northings and OrthogonalHeight.
        /// </summary>
        public override WideMatrix43 Transform => WideMatrix43.Scaled(new WideVector3(ScaleX, scaleY ?? ScaleX, scaleZ ?? ScaleX)).RotateZ(System.Math.Atan2(XAxisOrdinate ?? 0.0, XAxisAbscissa ?? 1.0)).Translate(new WideVector3(Eastings, Northings, OrthogonalHeight));
    }
}

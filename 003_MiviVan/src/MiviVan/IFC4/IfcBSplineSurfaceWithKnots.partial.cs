/*
 * Holds the knot data of a B-spline surface taken from an IFC entity. AssignAttributes lets the
 * base surface read its attributes first, then pulls the U and V multiplicities, the U and V knot
 * values and the knot type from attributes 7 through 11. Serialize writes or reads the same values
 * through an Archive whose version decides the layout. The knot type is kept as a raw sbyte and
 * exposed cast to IfcKnotType.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcBSplineSurfaceWithKnots4)]
    public class IfcBSplineSurfaceWithKnots : IfcBSplineSurface
    {
        public const string TypeName = "IFCBSPLINESURFACEWITHKNOTS";

        private int[] uMultiplicities;
        private int[] vMultiplicities;
        private double[] uKnots;
        private double[] vKnots;
        private sbyte knotSpec;

        public override int Dim => 0;

        [ApexResource(320)]
        public int[] UMultiplicities => uMultiplicities;

        [ApexResource(321)]
        public int[] VMultiplicities => vMultiplicities;

        [ApexResource(322)]
        public double[] UKnots => uKnots;

        [ApexResource(323)]
        public double[] VKnots => vKnots;

        [ApexResource(324)]
        public IfcKnotType KnotSpec => (IfcKnotType)knotSpec;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Compression is held back here and done once at the end, after this class has read
            // its own attributes.
            base.AssignAttributes(parent, context, false);

            uMultiplicities = this.GetIntList(7);
            vMultiplicities = this.GetIntList(8);
            uKnots = this.GetDoubleList(9);
            vKnots = this.GetDoubleList(10);
            knotSpec = this.GetEnum<IfcKnotType>(11);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Archives older than V11 hold two ints and two floats in these slots; they pass
            // through throwaway locals, so the knot arrays stay unset when such an archive is
            // read.
            if (ar.Version >= ApexVersion.V11)
            {
                ar.Serialize(ref uMultiplicities);
                ar.Serialize(ref vMultiplicities);
                ar.SerializeUpgradedFloatArray(ref uKnots);
                ar.SerializeUpgradedFloatArray(ref vKnots);
            }
            else
            {
                int i = 0;
                ar.Serialize(ref i);
                ar.Serialize(ref i);
                float f = 0F;
                ar.Serialize(ref f);
                ar.Serialize(ref f);
            }

            // The knot type follows in every version, after either branch.
            ar.Serialize(ref knotSpec);
        }
    }
}

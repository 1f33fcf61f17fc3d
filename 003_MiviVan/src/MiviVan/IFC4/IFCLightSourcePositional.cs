/*
 * A positional light reads a radius and three attenuation coefficients from attributes 5 to 8,
 * after the base light attributes. The position at 4 is reached as a child point. The four values
 * are archived after the base intensities, in the same order as they are read.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcLightSourcePositional4)]
    public class IfcLightSourcePositional : IfcLightSource
    {
        public const string TypeName = "IFCLIGHTSOURCEPOSITIONAL";

        double radius;
        double constantAttenuation;
        double distanceAttenuation;
        double quadricAttenuation;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Radius is read with GetFloat while the others use GetDouble, but the result is still
            // held in a double field.
            radius = GetFloat(5);
            constantAttenuation = GetDouble(6);
            distanceAttenuation = GetDouble(7);
            quadricAttenuation = GetDouble(8);
            if (compress)
                CompressSubNodes();
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref radius);
            ar.SerializeExFloat(ref constantAttenuation);
            ar.SerializeExFloat(ref distanceAttenuation);
            ar.SerializeExFloat(ref quadricAttenuation);
        }
        [ApexResource(320)]
        public IfcCartesianPoint Position { get { return GetChild<IfcCartesianPoint>(); } }
        [ApexResource(321)]
        public double Radius { get { return radius; } }
        [ApexResource(322)]
        public double ConstantAttenuation { get { return constantAttenuation; } }
        [ApexResource(323)]
        public double DistanceAttenuation { get { return distanceAttenuation; } }
        [ApexResource(324)]
        public double QuadricAttenuation { get { return quadricAttenuation; } }
    }
}

/*
 * Shared base for light sources. It reads the name from attribute 0 and the two optional
 * intensities from 2 and 3, and leaves the colour at 1 as a child reached through LightColour. It
 * does not compress sub-nodes itself, so each concrete light does that after adding its own
 * attributes. Serialize archives only the two intensities.
 */
using Apex;

namespace MiviVan.IFC4
{
    public abstract class IfcLightSource : IfcGeometricRepresentationItem
    {
        double? ambientIntensity;
        double? intensity;

        [ApexResource(309)]
        public override string Name { get => base.Name; set => base.Name = value; }
        [ApexResource(310)]
        public IfcColourRgb LightColour { get { return GetChild<IfcColourRgb>(); } }
        [ApexResource(311)]
        public double? AmbientIntensity { get { return ambientIntensity; } }
        [ApexResource(312)]
        public double? Intensity { get { return intensity; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            Name= GetOptionalValue(0, "");
            ambientIntensity = GetOptionalDouble(2);
            intensity = GetOptionalDouble(3);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref ambientIntensity);
            ar.SerializeExFloat(ref intensity);
        }
    }
}

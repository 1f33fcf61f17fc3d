/*
 * Abstract light source that stores an optional name and two optional intensities, read from
 * attribute positions 0, 2 and 3. Its colour comes from a child node on each access. Serialize
 * writes the ambient intensity and then the intensity after the base data.
 */
namespace MiviVan.IFC2x3
{
    public abstract class IfcLightSource : IfcGeometricRepresentationItem
    {
        /// <summary>
        /// This field and intensity are nullable, so a value missing from the source can be held as
        /// null rather than a number.
        /// </summary>
        private double? ambientIntensity;

        private double? intensity;

        [Apex.ApexResource(309)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        [Apex.ApexResource(310)]
        public IfcColourRgb LightColour
        {
            get
            {
                return GetChild<IfcColourRgb>();
            }
        }

        [Apex.ApexResource(311)]
        public double? AmbientIntensity
        {
            get
            {
                return ambientIntensity;
            }
        }

        [Apex.ApexResource(312)]
        public double? Intensity
        {
            get
            {
                return intensity;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            Name = GetOptionalValue(0);
            ambientIntensity = GetOptionalDouble(2);
            intensity = GetOptionalDouble(3);
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref ambientIntensity);
            ar.SerializeExFloat(ref intensity);
        }
    }
}


/*
 * Holds a model-to-metre scale factor alongside fixed metric constants, so that lengths and areas
 * given in model units become metres when multiplied by the scale or by its square.
 */
namespace Apex
{
    #region units
    public class BSPUnits
    {
        private double scale;
        public double ModelScale
        {
            get
            {
                return this.scale;
            }
            set
            {
                // Setting the scale also refreshes the squared factor. For example, a scale of
                // 0.001 gives ModelScaleSq 1e-6 for area conversions.
                this.scale = value;
                this.ModelScaleSq = this.scale * this.scale;
                // Each assignment of the scale resets PlaneThickness to 100 microns (1e-4 metres),
                // discarding any value set earlier. The scale itself plays no part in this value.
                this.PlaneThickness = 100.0 * this.Micron;
            }
        }

        public double ModelScaleSq { get; private set; }

        public double Micron => 1.0e-6;

        public double MicronSq => 1.0e-12;

        public double Milli => 0.001;

        public double MilliSq => 1.0e-6;

        public double Metre => 1.0;

        public double MetreSq => 1.0;

        public double PlaneThickness { get; set; }

        public double ModelUnitsToMetres(double modelUnits)
        {
            return modelUnits * this.ModelScale;
        }

        public double ModelUnitsSqToMetresSq(double modelUnitsSq)
        {
            return modelUnitsSq * this.ModelScaleSq;
        }

        public BSPUnits(double modelScale)
        {
            this.ModelScale = modelScale;
        }
    }
    #endregion
}

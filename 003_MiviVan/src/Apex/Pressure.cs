/*
 * Pressure unit converter whose internal unit and default output unit are both N/m². Each unit has
 * a scale factor relative to that internal unit. Unit names are held in one ¦-separated string
 * whose order matches the PRESSURE enum.
 */
using System.Drawing.Design;

namespace Apex
{
    internal class PressureConverter : UnitConverter
    {
        private enum PRESSURE
        {
            Pascal, NPerM2, PoundPerInch2
        }
        /// <summary>
        /// Entry order must match the PRESSURE values: Pa, N/m², psi.
        /// </summary>
        private static string unitStrings = "Pa¦" + "N/m²¦" + "psi¦";

        public PressureConverter()
        {
            outUnit = (int)PRESSURE.NPerM2;
        }

        protected override int GetInternalUnit()
        {
            return (int)PRESSURE.NPerM2;
        }

        protected override string GetUnitStrings()
        {
            return unitStrings;
        }
        protected override double GetUnitFactor(int unit)
        {
            PRESSURE area = (PRESSURE)unit;
            switch (area)
            {
                case PRESSURE.Pascal:
                    return 1.0;
                case PRESSURE.NPerM2:
                    return 1.0;
                case PRESSURE.PoundPerInch2:
                    // About 0.000145 psi per pascal.
                    return 0.000145;
                default:
                    // Any value outside the enum is treated like the internal unit.
                    return 1.0;
            }
        }
    }
}

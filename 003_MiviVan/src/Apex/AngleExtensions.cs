/*
 * Converts angles between degrees and radians, and wraps radians into the range (-π, π], with
 * float and double versions of each.
 */
using MiviVan;
using static Apex.Plan;
using System;

namespace Apex
{
    public static class AngleExtensions
    {
        /// <summary>A whole turn in radians, as the float the drawing calls take.</summary>
        public const float TwoPI = (float)(2 * Math.PI);

        public static float DegreesToRadians(this float degrees) => degrees * ((float)Math.PI / 180);
        public static double DegreesToRadians(this double degrees) => degrees * (Math.PI / 180);

        public static float RadiansToDegrees(this float radians) => radians * (180 / (float)Math.PI);
        public static double RadiansToDegrees(this double radians) => radians * (180 / Math.PI);

        public static float StandardizeRadians(this float angle)
        {
            // The % operator keeps the sign of the angle, so the result lies in (-2π, 2π). One
            // turn is then added or taken away to land in (-π, π]. For example, 4 becomes 4 - 2π ≈
            // -2.28, and -π becomes +π.
            angle %= 2 * (float)Math.PI;
            return angle > (float)Math.PI ? angle - 2 * (float)Math.PI : (angle <= -(float)Math.PI ? angle + 2 * (float)Math.PI : angle);
        }
        public static double StandardizeRadians(this double angle)
        {
            // Same wrapping as the float version: 7 % 2π ≈ 0.717, which is already in range and is
            // kept.
            angle %= 2 * Math.PI;
            return angle > Math.PI ? angle - 2 * Math.PI : ((angle <= -Math.PI) ? angle + 2 * Math.PI : angle);
        }
    }
}

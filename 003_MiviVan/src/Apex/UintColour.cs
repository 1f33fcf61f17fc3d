/*
 * Helpers for colours packed into a uint with one byte per channel: blending two colours, choosing
 * a contrasting one and testing visibility. Lerp blends all four bytes the same way, so it works
 * whatever the channel order. Contrast and Visible take the top byte as alpha.
 */
using MiviVan;
using static Apex.Plan;

namespace Apex
{
    internal static class UintColour
    {
        public static uint Lerp(this uint colFrom, uint colTo, float fraction)
        {
            byte fromR = (byte)(colFrom >> 24);
            byte fromG = (byte)(colFrom >> 16);
            byte fromB = (byte)(colFrom >> 8);
            byte fromA = (byte)colFrom;
            byte toR = (byte)(colTo >> 24);
            byte toG = (byte)(colTo >> 16);
            byte toB = (byte)(colTo >> 8);
            byte toA = (byte)colTo;
            // fraction in 16.16 fixed point: 0.5 becomes 32768, so blending from 0x00 to 0xFF
            // gives 255 * 32768 >> 16 = 127.
            int frac = (int)(fraction * 65536);
            
            int r = fromR + ((toR - fromR) * frac >> 16);
            int g = fromG + ((toG - fromG) * frac >> 16);
            int b = fromB + ((toB - fromB) * frac >> 16);
            int a = fromA + ((toA - fromA) * frac >> 16);
            // Inside [0, 1], each result already lies between its two bytes. Outside it, results
            // can leave 0-255: from 100 to 200 at fraction 2 gives 300, which is clamped to 255.
            if (fraction < 0 || fraction > 1)
            {
                if (r < 0)
                    r = 0;
                if (g < 0)
                    g = 0;
                if (b < 0)
                    b = 0;
                if (a < 0)
                    a = 0;
            }
            if (fraction < 0 || fraction > 1)
            {
                if (r > 0xff)
                    r = 0xff;
                if (g > 0xff)
                    g = 0xff;
                if (b > 0xff)
                    b = 0xff;
                if (a > 0xff)
                    a = 0xff;
            }
            return (uint)(r << 24 | g << 16 | b << 8 | a);
        }
        public static uint Contrast(this uint col)
        {
            byte oldA = (byte)(col >> 24);
            byte oldR = (byte)(col >> 16);
            byte oldG = (byte)(col >> 8);
            byte oldB = (byte)col;
            // Each colour byte below 128 becomes 0xFF and each other byte becomes 0, keeping
            // alpha: 0x8020C07F becomes 0x80FF00FF.
            byte r = oldR < 128 ? (byte)0xff : (byte)0x00;
            byte g = oldG < 128 ? (byte)0xff : (byte)0x00;
            byte b = oldB < 128 ? (byte)0xff : (byte)0x00;
            return (uint)oldA << 24 | (uint)r << 16 | (uint)g << 8 | b;
        }

        /// <summary>
        /// Visible means the top (alpha) byte is non-zero.
        /// </summary>
        public static bool Visible(uint col) => (col >> 24) != 0;
    }
}

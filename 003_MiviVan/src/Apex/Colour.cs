/*
 * Provides colour helpers: DistinctHues yields an endless series of hues in [0, 1], and HSLToColor
 * and GetHSL convert between HSL and RGB using sextant arithmetic. The ColourExtensions class
 * packs colours into unsigned ARGB words and blends two colours into an opaque result. GetHSL maps
 * pure red to h = 1, and HSLToColor's default case turns that back into red, so a round trip is
 * preserved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Apex
{
	public static class Colour
    {
        /// <summary>
        /// The first value is 0; after that, intervals are split breadth-first through a queue,
        /// giving 0.5, 0.25, 0.75, 0.125, 0.375 and so on. Each new hue therefore falls midway
        /// between two earlier ones. The sequence never ends, so callers must take only a finite
        /// prefix.
        /// </summary>
        public static IEnumerable<float> DistinctHues()
        {
            yield return 0f;
            Queue<PointF> q = new Queue<PointF>();
            q.Enqueue(new PointF(0f, 1f));
            while (true)
            {
                PointF range = q.Dequeue();
                float halfWay = (range.X + range.Y) * 0.5f;
                yield return halfWay;
                q.Enqueue(new PointF(range.X, halfWay));
                q.Enqueue(new PointF(halfWay, range.Y));
            }
        }
        public static Color HSLToColor(double h,double s, double l)
        {
           {
                // q is the largest channel and p = 2l − q is the smallest. q can only be zero or
                // below when l is zero or below, which gives black.
                double q = l <= 0.5 ? l * (1.0 + s) : l + s - l * s;
                if (q <= 0) // Achromatic, i.e., grey.
                {
                    int v = (int)(l * 255.0);
                    return Color.FromArgb(v, v, v);
                }
                double p = l + l - q;
                double sixthDifValue = (q - p) / q;

                h *= 6.0;                  // sextant 
                int i = (int)h;
                double f = h - i;    // fractionalpart of h 
                p *= 255.0;
                q *= 255.0;
                // For even sextants the middle channel rises from p, and for odd ones it falls
                // from q. For example, h = 0, s = 1, l = 0.5 gives q = 255, p = 0, i = 0 and t =
                // 0, which is red. The value h = 1/6 gives i = 1 and f = 0, so t = q and the
                // result is yellow.
                double tq = (q * sixthDifValue) * f;
                double t = (i & 1) == 0 ? p + tq : q - tq;

                switch (i)
                {
                    case 0:
                        return Color.FromArgb((int)q, (int)t, (int)p);
                    case 1:
                        return Color.FromArgb((int)t, (int)q, (int)p);
                    case 2:
                        return Color.FromArgb((int)p, (int)q, (int)t);
                    case 3:
                        return Color.FromArgb((int)p, (int)t, (int)q);
                    case 4:
                        return Color.FromArgb((int)t, (int)p, (int)q);
                    case 5:
                        return Color.FromArgb((int)q, (int)p, (int)t);
                    // This branch is reached when h = 1 (i = 6), and it gives the same result as
                    // sextant 0.
                    default:
                        return Color.FromArgb((int)q, (int)t, (int)p);
                }
            }
        }
        public static void GetHSL(Color rgb, out double h, out double s, out double l)
        {
            double dr = (double)rgb.R / 255f;
            double dg = (double)rgb.G / 255f;
            double db = (double)rgb.B / 255f;

            h = 0;s = 0;
            double max = Math.Max(dr, dg);
            max = Math.Max(max, db);
            double min = Math.Min(dr, dg);
            min = Math.Min(min, db);

            // Luminosity is the average of the max and min rgb color intensities.
            l = (min + max) / 2;
            // Black (l = 0) and greys (delta = 0) return with h and s left at 0.
            if ( l <=0) return;
            // Saturation
            double delta = max - min;
            s = delta;
            if (s > 0)
                s /= l <= 0.5 ? (max + min) : (2 - max - min);
            else
                return;

            // Hue
            double dr2 = (max - dr) / delta;
            double dg2 = (max - dg) / delta;
            double db2 = (max - db) / delta;
            
            if (dr == max)
                h = dg == min ? 5.0 + db2 : 1.0 - dg2;
            else if (dg == max)
                h = db == min ? 1.0 + dr2 : 3.0 - db2;
            else // (rgb.B == max)
                h = dr == min ? 3.0 + dg2 : 5.0 - dr2;
            // The sextant value lies in 1..6; dividing by 6 brings it into [0, 1]. For pure red,
            // this gives 5 + 1 = 6, so h = 1.
            h = h / 6;
        }
    }
    public static class ColourExtensions
    {
        public static UInt32 ARGB(this Color color)
        {
            return (UInt32)color.ToArgb();
        }
        public static UInt32 ARGB(this Color color,UInt32 alpha)
        {
            // The low 8 bits of alpha replace the top byte of ToArgb's 0xAARRGGBB value, because
            // higher bits shift out of the uint.
            return (UInt32)(alpha << 24 | (0xff_ff_ff & (uint)color.ToArgb()));
        }
	    
		public static Color InterpolateTowards(this Color start, Color end, float fraction)
		{
			int r = start.R + (int)((end.R - start.R) * fraction);
			int g = start.G + (int)((end.G - start.G) * fraction);
			int b = start.B + (int)((end.B - start.B) * fraction);
			// An arithmetic shift gives −1 for negatives, so the mask clears them to 0. For
			// example, R from 200 toward 0 at fraction 1.5 gives −100, which becomes 0. Fractions
			// outside 0..1 therefore extrapolate, and then clamp to 0..255. The start alpha is
			// dropped and the result is opaque.
			r &= ~(r >> 31);
			g &= ~(g >> 31);
			b &= ~(b >> 31);
			if (r > 255) r = 255;
			if (g > 255) g = 255;
			if (b > 255) b = 255;
			return Color.FromArgb(r,g,b);
		}
	}
}

/*
 * Yields a run of distinct colours by counting an RGB triple down from white like an odometer,
 * with red changing fastest: the first call gives (254,255,255), and once red passes 0 it returns
 * to 255 while green drops by one.
 */
using System;
using System.Drawing;

namespace PowerNet3
{
   static class DistinctColorProvider
    {
        static int Red=255, Green=255, Blue = 255;

        public static  Color GetNextColour()
        {
            if (Red > 0)
            {
                Red--;
            }
            else
            {
                Red = 255;
                if (Green > 0)
                {
                    Green--;
                }
                else
                {
                       
                    Green = 255;
                    if (Blue > 0)
                    {
                        Blue--;
                    }
                    else
                    {
                        Blue = 255;
                        // Reached only when all three channels are at 0; the counter is reset to
                        // white before throwing.
                        throw new System.Exception("16 million link limit exceeded. Link detection is now unreliable");
                      
                    }
                }
            }
            return Color.FromArgb(Red, Green, Blue);
        }

        public static void MoveToStart()
        {
            Red = 255; Green = 255; Blue = 255;
        }
    }
}

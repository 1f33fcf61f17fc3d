/*
 * Hands out colours from a pool of 100 that is filled on first use with randomly picked known
 * colours whose brightness is below 0.75, then steps through the pool in order and wraps around;
 * MoveToStart restarts at the first slot.
 */
using System;

using System.Drawing;

namespace PowerNet3
{
   static class ColourCycle
    {
       static System.Random randomGen = new Random();

        static KnownColor[] AllKnownColourNames = (KnownColor[])Enum.GetValues(typeof(KnownColor));

        static private Color[] Pool = new Color[100];
        static int CurIndx = -1;

        static bool Initialised = false;

        internal static void RegenerateColourPool()
        {
            Initialised = true;

            // Fills from the slot after CurIndx up to index 99 and skips bright picks, so it loops
            // until enough darker ones arrive; it ends with CurIndx at 99, so the next
            // GetNextColour wraps to slot 0.
            while (CurIndx < ColourCycle.Pool.GetUpperBound(0))
            {
                Color RndColour = RandomColour();
                float L = RndColour.GetBrightness();
                if (L < (float)0.75)
                {
                    CurIndx = CurIndx + 1;
                    Pool[CurIndx] = RndColour;
                }
            }
        }

        public static Color GetNextColour()
        {
            if (Initialised == false)
                RegenerateColourPool();


                CurIndx++;
                if (CurIndx >= Pool.Length)
                    CurIndx = 0;

                return Pool[CurIndx];
        }


        /// <summary>
        /// Move to the start of the next colour cycle
        /// </summary>
        public static void MoveToStart()
        {
            CurIndx = -1;
        }


        public static Color RandomColour()
        {
            // Picks allow repeats, so the pool can hold the same colour twice.
            KnownColor nextKnownColour = AllKnownColourNames[randomGen.Next(AllKnownColourNames.Length)];
            return Color.FromKnownColor(nextKnownColour);
        }
    }
}

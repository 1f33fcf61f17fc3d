/*
 * Loads a fixed list of pattern bitmaps into numbered texture slots through the device context,
 * then keeps a table mapping each nth entry to a slot index, where maxTextureSlots means no
 * pattern. The constructor runs the loading once. GetPatternForNth reads the table, and
 * LinkPattern changes one entry and can push the table to the device again.
 */
using System;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using static Apex.DirectX;

namespace Apex
{
    class PatternTextureLookup : TextureLookup
    {
        public PatternTextureLookup(TextureLookupManager manager, DDC ddc, int maxTextureSlots, TextureType type)
            : base(manager, ddc, maxTextureSlots, type)
        {
            LinkPatterns(ddc.dc);
        }

        public int GetPatternForNth(int nth)
        {
            // Out-of-range indices return the same maxTextureSlots value that marks an unassigned
            // entry, so for example nth = -1 reads as no pattern.
            if (nth < 0 || nth >= nthToTexSlot.Length) return maxTextureSlots;
            return nthToTexSlot[nth];
        }

        private bool LinkPatterns(IDC dc)
        {
            Stopwatch sw = Stopwatch.StartNew();
            var patterns = new List<string>();
            patterns.Add("_96dpi.35-White.bmp");
            patterns.Add("_96dpi.00.bmp");
            patterns.Add("_96dpi.01.bmp");
            patterns.Add("_96dpi.02.bmp");
            patterns.Add("_96dpi.03-ChessX1.bmp");
            patterns.Add("_96dpi.04.bmp");
            patterns.Add("_96dpi.05.bmp");
            patterns.Add("_96dpi.06.bmp");
            patterns.Add("_96dpi.06a-Black.bmp");
            patterns.Add("_96dpi.07-Brick.bmp");
            patterns.Add("_96dpi.08.bmp");
            patterns.Add("_96dpi.09.bmp");
            patterns.Add("_96dpi.10.bmp");
            patterns.Add("_96dpi.11.bmp");
            patterns.Add("_96dpi.12.bmp");
            patterns.Add("_96dpi.13.bmp");
            patterns.Add("_96dpi.14-Weave.bmp");
            patterns.Add("_96dpi.15.bmp");
            patterns.Add("_96dpi.16.bmp");
            patterns.Add("_96dpi.17.bmp");
            patterns.Add("_96dpi.18.bmp");
            patterns.Add("_96dpi.19.bmp");
            patterns.Add("_96dpi.20-ChessX4.bmp");
            patterns.Add("_96dpi.21-DiagonalChessX8.bmp");
            patterns.Add("_96dpi.22.bmp");
            patterns.Add("_96dpi.23.bmp");
            patterns.Add("_96dpi.23a.bmp");
            patterns.Add("_96dpi.24.bmp");
            patterns.Add("_96dpi.24a.bmp");
            patterns.Add("_96dpi.25.bmp");
            patterns.Add("_96dpi.26.bmp");
            patterns.Add("_96dpi.27.bmp");
            patterns.Add("_96dpi.28.bmp");
            patterns.Add("_96dpi.29.bmp");
            patterns.Add("_96dpi.29a-BackSlash.bmp");
            patterns.Add("_96dpi.30.bmp");
            patterns.Add("_96dpi.30a-BackSlashBold.bmp");
            patterns.Add("_96dpi.31.bmp");
            patterns.Add("_96dpi.32.bmp");
            patterns.Add("_96dpi.33.bmp");
            patterns.Add("_96dpi.34.bmp");
            patterns.Add("_96dpi.35-white.bmp");

            Vector2[] sizes = new Vector2[maxTextureSlots];
            int idx = 0;
            bool found = true;
            foreach (var pat in patterns)
            {
                // With 42 names in the list, a smaller slot limit leaves the later names unloaded.
                if (idx >= maxTextureSlots) break;
                try
                {
                    UInt16Pair denom = new UInt16Pair();
                    dc.FillTextureSlot(idx, pat, TextureType.Pattern, ref denom);
                    // A zero first denominator marks the result as failed, but the slot is still
                    // recorded with that repeat size.
                    if (denom.First < 1) found = false;
                    sizes[idx] = new Vector2((float)denom.First, (float)denom.Second);
                    var ts = new TextureSlot() { FileName = pat, refCount = 1, Loaded = true, Repeat = sizes[idx] };
                    textureSlots.Add(ts);
                }
                catch
                {
                    found = false;
                    System.Windows.Forms.MessageBox.Show("Pattern " + pat + " not found");
                }
                ++idx;
            }          

            // Every entry starts at the no-pattern value, so nothing shows a pattern until
            // LinkPattern assigns one.
            for (int i = 0; i < nthToTexSlot.Length; i++) nthToTexSlot[i] = maxTextureSlots;
            dc.UploadTextureSettings(nthToTexSlot.ToArray(), nthToTexSlot.Length, sizes, sizes.Length, TextureType.Pattern);
            long ms = sw.ElapsedMilliseconds;
            // Multiplying by 0.001 turns milliseconds into seconds, so 1500 ms prints as 1.5.
            DirectX.General.ConsoleWriteLine(String.Format("patterns init: {0} secs", ms * 0.001));

            return found;
        }

        public void LinkPattern(int nth, int iPattern, bool upload = true)
        {
            var view = manager.PlanView;
            if (view != null) view.RequestRepaint();
            // The bound check lets iPattern equal maxTextureSlots, the no-pattern value, and
            // clamps anything outside to it; with 64 slots, 500 becomes 64.
            if (iPattern < 0 || iPattern > maxTextureSlots) iPattern = maxTextureSlots;
            nthToTexSlot[nth] = iPattern;
            // Passing false changes only the local table, and the device sees it at the next
            // Upload.
            if (upload) Upload(ddc.dc);
        }
    }
}

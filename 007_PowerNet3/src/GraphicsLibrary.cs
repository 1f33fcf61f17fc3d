using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace PowerNet3
{

    /// <summary>This class impliments name colour pools that could save some resource allocation 
    /// and garbage collection</summary>
    public static class GraphicsLibrary
    {
        /// <summary>
        /// The pools are plain lists searched one item at a time, so each lookup costs O(n) in the
        /// pool size. Nothing here locks them, so they assume single-threaded use.
        /// </summary>
        private static List<Pen> PoolDrawingPens = new List<Pen>();
        private static List<SolidBrush> PoolBrushes = new List<SolidBrush>();
        private static List<NamedPattern> NamedPatterns = new List<NamedPattern>();

        /// <summary>Needed as poolbrushes don't currently get disposed and otherwise show up 
        /// as "leaky" pools in a memory analyser</summary>
        public static void PreDispose()
        {
            // This only empties the lists; the GDI+ objects are not disposed here. The texture
            // pattern pool is left untouched.
            PoolDrawingPens.Clear();
            PoolBrushes.Clear();
        }

        /// <summary>
        /// A pen is matched on both colour name and width. A new width for an existing colour adds
        /// a second pen for that colour.
        /// </summary>
        public static Pen GetPenFromName(string PenName, int PenWidth)
        {
            // not really enough pens to bother about using a hash lookup here
            Pen PenToReturn = null;
            foreach (Pen PenInPool in PoolDrawingPens)
            {
                // Color.Name of a pen built by FromName is the name passed in. An unknown name
                // becomes a transparent colour that keeps that name, so it still matches on the
                // next call.
                if (PenInPool.Color.Name == PenName)
                {
                    if (PenInPool.Width == PenWidth)
                        return PenInPool;
                }
            }
            // The pooled pen is shared with other callers. Anyone who disposes it or changes it
            // affects every later user.
            PenToReturn = new Pen(Color.FromName(PenName), PenWidth);
            PoolDrawingPens.Add(PenToReturn);
            return PenToReturn;
        }
        public static Brush GetBrushFromName(string ColourName)
        {
            // The match is on Color.Name, so for a colour name this is an exact match on the name
            // string.
            foreach (SolidBrush aBrush in PoolBrushes)
            { if (aBrush.Color.Name == ColourName) return aBrush; }

            SolidBrush NewBrush = new SolidBrush(Color.FromName(ColourName));
            PoolBrushes.Add(NewBrush);
            return NewBrush;
        }
        public static Brush GetBrushFromColor(Color CustomColor)
        {
            // Color equality also compares the name state, so a brush built from a named colour
            // will not match the same RGB value given as an ARGB colour, and a second brush is
            // added.
            foreach (SolidBrush aBrush in PoolBrushes)
            { if (aBrush.Color == CustomColor) return aBrush; }

            SolidBrush NewBrush = new SolidBrush(CustomColor);
            PoolBrushes.Add(NewBrush);
            return NewBrush;
        }
        /// <summary>
        /// Builds and caches a tiled brush in which the template's black pixels become the
        /// foreground colour and its white pixels become the background colour. One brush is kept
        /// per combination of pattern and both colours.
        /// </summary>
        public static TextureBrush GetTextureBrushfromTeamplanPattern(Teamplan.ppPattern PAtNo, Color ForegroundColour, Color BackgroundColour)
        {
            foreach (NamedPattern ExistingPattern in NamedPatterns)
            {
                // Colour equality follows the same rule as in GetBrushFromColor, so a named colour
                // and its ARGB equivalent are cached as separate entries.
                if (ExistingPattern.TPPattern == PAtNo && ExistingPattern.ForeColour == ForegroundColour && ExistingPattern.BackColour == BackgroundColour)
                    return ExistingPattern.TBrush;
            }
            // if control drops through then it doesn't know this pattern
            Image BwThumbTemplate = TeamplanConversions.GetFillPatternImageFromTeamplanPatternEnum(PAtNo);
            // The template is copied so that the recolouring does not alter the shared resource
            // image. For patterns that give a null template, this constructor throws.
            Image BwThumb = new Bitmap(BwThumbTemplate);
            Graphics g = Graphics.FromImage(BwThumb);
            Rectangle DestRect = new Rectangle(0, 0, BwThumb.Width, BwThumb.Height);
            ColorMap ForegroundColourMap = new ColorMap();
            ForegroundColourMap.OldColor = Color.Black;
            ForegroundColourMap.NewColor = ForegroundColour;
            ColorMap BackgroundColourMap = new ColorMap();
            BackgroundColourMap.OldColor = Color.White;
            BackgroundColourMap.NewColor = BackgroundColour;
            ColorMap[] RemapTable = { ForegroundColourMap, BackgroundColourMap };
            System.Drawing.Imaging.ImageAttributes Attrs = new System.Drawing.Imaging.ImageAttributes();
            Attrs.SetRemapTable(RemapTable, System.Drawing.Imaging.ColorAdjustType.Bitmap);
            // The bitmap is drawn onto itself through the remap table. Only pure black and pure
            // white pixels change; every other pixel keeps its colour.
            g.DrawImage(BwThumb, DestRect, 0, 0, BwThumb.Width, BwThumb.Height, GraphicsUnit.Pixel, Attrs);

            // The brush is built after the remap has been drawn, so it takes the recoloured
            // pixels.
            TextureBrush NetTB = new TextureBrush(BwThumb, WrapMode.Tile);

            // as we have to build it, we might as well keep it
            NamedPattern aPattern = new NamedPattern();
            aPattern.BackColour = BackgroundColour;
            aPattern.ForeColour = ForegroundColour;
            aPattern.TBrush = NetTB;
            aPattern.TPPattern = PAtNo;
            NamedPatterns.Add(aPattern);
            return aPattern.TBrush;
        }
    }
    /// <summary>Used to stash a repository of designed texturebrushs, presents a reverse method of lookup to GetTextureBrushfromTeamplanPattern</summary>
    internal class NamedPattern
    {
        /// <summary>
        /// The brush is owned by the cache and handed out to callers, who share it.
        /// </summary>
        internal TextureBrush TBrush;
        internal Teamplan.ppPattern TPPattern;
        internal Color ForeColour;
        internal Color BackColour;
    }
}

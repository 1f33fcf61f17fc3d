/*
 * Converts Teamplan.ppColour and Teamplan.ppPattern enum values into System.Drawing colours and
 * fill-pattern images. Colours go through a 72-slot array of ColourDef records that
 * buildColourTranslationTable fills, with each slot indexed by the enum member's integer value.
 * GetNetColourFromTeamplanColour then reads the red, green and blue of that slot. So
 * buildColourTranslationTable must be called before the first colour lookup: until then the array
 * is null and any lookup throws a NullReferenceException. Patterns need no set-up: a switch
 * returns a bitmap resource, or null for ppCLEAR, ppNULL, ppSOLID and unlisted values, and
 * GraphicsLibrary.GetTextureBrushfromTeamplanPattern recolours that bitmap into a cached tiled
 * brush.
 */
using System.Drawing;

namespace PowerNet3
{
    /// <summary>This is a container for conversions between PowerNet3 drawing styles and those 
    /// as used in Teamplan/Mirilio, using only enums and constants derived from Teamplan</summary>
	public static class TeamplanConversions
    {
        /// <summary>
        /// Holds one colour's record: the name and number stored with it, its hex text, and its
        /// red, green and blue components. Because it is a struct, a value read out of
        /// ColourTranslationTable is a separate copy of the array slot. That is why
        /// buildColourTranslationTable assigns every edited copy back into the array.
        /// </summary>
        private struct ColourDef
        {
            internal string NameMirilio;   // as defined in Teamplan, see almost all files 'predef_cols'
            internal int ValueMirilio;     // as defined in Teamplan, see alsways 'PSDEFS00.SYS'
            internal string HexVal;     // the valuse of the colour in hex
            /// <summary>
            /// R, G and B are ints but go straight into Color.FromArgb, which throws
            /// ArgumentException for anything outside 0 to 255. Every value assigned in
            /// buildColourTranslationTable lies inside that range, and any new entry must too.
            /// </summary>
            internal int R;             // the red value
            internal int G;             // the green value 
            internal int B;             // the blue value
        }
        /// <summary>
        /// Null until buildColourTranslationTable runs, and then 72 entries addressed by
        /// (int)Teamplan.ppColour. Calling the builder again puts a freshly filled array in place
        /// and leaves the old array unchanged.
        /// </summary>
        private static ColourDef[] ColourTranslationTable;
        /// <summary>
        /// Converts by direct array indexing, with no search. For ppRED, the slot (int)ppRED holds
        /// R=255, G=0, B=0, which gives an opaque red. The result comes from Color.FromArgb, so it
        /// compares unequal to the named Color.Red even though the components match, and its Name
        /// is the ARGB hex text. GraphicsLibrary.GetBrushFromColor matches on Color equality, so it
        /// pools these colours separately from named ones.
        /// </summary>
        public static Color GetNetColourFromTeamplanColour(Teamplan.ppColour TPcolor)
        {
            // An enum value whose integer is negative or 72 or more falls outside the array and
            // throws IndexOutOfRangeException. An in-range value that no block in
            // buildColourTranslationTable assigns keeps a default slot with zero components, so it
            // comes out black.
            int MirilioColourChartIndex = (int)TPcolor;
            // The three-argument FromArgb sets alpha to 255, so every colour returned here is
            // fully opaque. NameMirilio, ValueMirilio and HexVal play no part in the result.
            Color NetColor = Color.FromArgb(ColourTranslationTable[MirilioColourChartIndex].R, ColourTranslationTable[MirilioColourChartIndex].G, ColourTranslationTable[MirilioColourChartIndex].B);
            return NetColor;
        }
        /// <summary>
        /// Fills the table with 72 read-modify-write blocks, one for each named ppColour member. It
        /// must run before GetNetColourFromTeamplanColour is used. Each call allocates a new array,
        /// so a repeat call rebuilds the same contents from scratch instead of patching the
        /// existing array.
        /// </summary>
        public static void buildColourTranslationTable()
        {
            // 72 slots, so every ppColour member used as an index below must have an integer value
            // from 0 to 71. A member valued 72 or more would throw IndexOutOfRangeException during
            // this build, before any lookup happens.
            ColourTranslationTable = new ColourDef[72];
            // A single scratch struct is reused for every colour. Each block copies the slot's
            // current contents into it, sets all six fields and then assigns it back. Without that
            // final assignment the edits would stay in the local copy, and the slot would keep
            // zero components and read as black.
            ColourDef aCol;

            // Slots are addressed by the enum's value rather than by ValueMirilio, so the order of
            // these blocks does not matter.
            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppWHITE];
            aCol.NameMirilio = "WHITE";
            aCol.ValueMirilio = 0;
            aCol.HexVal = "ffffff";
            // Components are decimal ints, and HexVal repeats them as two hex digits each, so
            // "ffffff" corresponds to 255, 255, 255.
            aCol.R = 255; aCol.G = 255; aCol.B = 255;
            ColourTranslationTable[(int)Teamplan.ppColour.ppWHITE] = aCol;

            // The pattern recolouring in GraphicsLibrary swaps Color.Black and Color.White
            // directly. It does not read these BLACK and WHITE table entries.
            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppBLACK];
            aCol.NameMirilio = "BLACK";
            aCol.ValueMirilio = 1;
            aCol.HexVal = "000000";
            // The leading zeros in 000, 095, 047 and similar literals do not make them octal,
            // because C# has no octal integer literals. 000 is simply 0.
            aCol.R = 000; aCol.G = 000; aCol.B = 000;
            ColourTranslationTable[(int)Teamplan.ppColour.ppBLACK] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppRED];
            aCol.NameMirilio = "RED";
            aCol.ValueMirilio = 2;
            aCol.HexVal = "ff0000";
            aCol.R = 255; aCol.G = 000; aCol.B = 000;
            ColourTranslationTable[(int)Teamplan.ppColour.ppRED] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppGREEN];
            aCol.NameMirilio = "GREEN";
            aCol.ValueMirilio = 3;
            aCol.HexVal = "00ff00";
            aCol.R = 000; aCol.G = 255; aCol.B = 000;
            ColourTranslationTable[(int)Teamplan.ppColour.ppGREEN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppBLUE];
            aCol.NameMirilio = "BLUE";
            aCol.ValueMirilio = 4;
            aCol.HexVal = "0000ff";
            aCol.R = 000; aCol.G = 000; aCol.B = 255;
            ColourTranslationTable[(int)Teamplan.ppColour.ppBLUE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppCYAN];
            aCol.NameMirilio = "CYAN";
            aCol.ValueMirilio = 5;
            aCol.HexVal = "00ffff";
            aCol.R = 000; aCol.G = 255; aCol.B = 255;
            ColourTranslationTable[(int)Teamplan.ppColour.ppCYAN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppYELLOW];
            aCol.NameMirilio = "YELLOW";
            aCol.ValueMirilio = 6;
            aCol.HexVal = "ffff00";
            aCol.R = 255; aCol.G = 255; aCol.B = 000;
            ColourTranslationTable[(int)Teamplan.ppColour.ppYELLOW] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppMAGENTA];
            aCol.NameMirilio = "MAGENTA";
            aCol.ValueMirilio = 7;
            aCol.HexVal = "ff00ff";
            aCol.R = 255; aCol.G = 000; aCol.B = 255;
            ColourTranslationTable[(int)Teamplan.ppColour.ppMAGENTA] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppLGREY];
            aCol.NameMirilio = "LGREY";
            aCol.ValueMirilio = 8;
            // c8 in hex is 12 × 16 + 8 = 200, which matches the three components set on the next
            // line.
            aCol.HexVal = "c8c8c8";
            aCol.R = 200; aCol.G = 200; aCol.B = 200;
            ColourTranslationTable[(int)Teamplan.ppColour.ppLGREY] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDGREY];
            aCol.NameMirilio = "DGREY";
            aCol.ValueMirilio = 9;
            aCol.HexVal = "808080";
            // 80 in hex is 128, so DGREY sits halfway between black and white with 128 in every
            // component.
            aCol.R = 128; aCol.G = 128; aCol.B = 128;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDGREY] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_RED];
            aCol.NameMirilio = "DARK_RED";
            aCol.ValueMirilio = 10;
            aCol.HexVal = "800000";
            aCol.R = 128; aCol.G = 000; aCol.B = 000;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_RED] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_GREEN];
            aCol.NameMirilio = "DARK_GREEN";
            aCol.ValueMirilio = 11;
            aCol.HexVal = "008000";
            aCol.R = 000; aCol.G = 128; aCol.B = 000;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_GREEN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_BLUE];
            aCol.NameMirilio = "DARK_BLUE";
            aCol.ValueMirilio = 12;
            aCol.HexVal = "000080";
            aCol.R = 000; aCol.G = 000; aCol.B = 128;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_BLUE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_CYAN];
            aCol.NameMirilio = "DARK_CYAN";
            aCol.ValueMirilio = 13;
            aCol.HexVal = "008080";
            aCol.R = 000; aCol.G = 128; aCol.B = 128;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_CYAN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_YELLOW];
            aCol.NameMirilio = "DARK_YELLOW";
            aCol.ValueMirilio = 14;
            aCol.HexVal = "808000";
            aCol.R = 128; aCol.G = 128; aCol.B = 000;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_YELLOW] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_MAGENTA];
            aCol.NameMirilio = "DARK_MAGENTA";
            aCol.ValueMirilio = 15;
            aCol.HexVal = "800080";
            aCol.R = 128; aCol.G = 000; aCol.B = 128;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_MAGENTA] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppWHEAT];
            aCol.NameMirilio = "WHEAT";
            aCol.ValueMirilio = 16;
            aCol.HexVal = "8d8dBf"; // the original code had this wrong looked like teamplan default
            aCol.R = 216; aCol.G = 216; aCol.B = 191;
            ColourTranslationTable[(int)Teamplan.ppColour.ppWHEAT] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_GOLDENROD];
            aCol.NameMirilio = "MEDIUM_GOLDENROD";
            aCol.ValueMirilio = 17;
            aCol.HexVal = "ffffc0";
            aCol.R = 255; aCol.G = 255; aCol.B = 192;
            ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_GOLDENROD] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppGOLDENROD];
            aCol.NameMirilio = "GOLDENROD";
            aCol.ValueMirilio = 18;
            aCol.HexVal = "dbdb70";
            aCol.R = 219; aCol.G = 219; aCol.B = 112;
            ColourTranslationTable[(int)Teamplan.ppColour.ppGOLDENROD] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppKHAKI];
            aCol.NameMirilio = "KHAKI";
            aCol.ValueMirilio = 19;
            aCol.HexVal = "9f9f5f";
            // 095 is decimal 95, which is 5f in hex and matches the last two digits of "9f9f5f".
            // 159 is 9f, matching the first four digits.
            aCol.R = 159; aCol.G = 159; aCol.B = 095;
            ColourTranslationTable[(int)Teamplan.ppColour.ppKHAKI] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_FOREST_GREEN];
            aCol.NameMirilio = "MEDIUM_FOREST_GREEN";
            aCol.ValueMirilio = 20;
            aCol.HexVal = "6b8e23";
            // "6b8e23" splits into 6b, 8e and 23, which are 107, 142 and 35, as assigned here.
            aCol.R = 107; aCol.G = 142; aCol.B = 035;
            ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_FOREST_GREEN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppFOREST_GREEN];
            aCol.NameMirilio = "FOREST_GREEN";
            // This ValueMirilio matches MEDIUM_FOREST_GREEN's. Since the slot comes from the enum,
            // the duplicate has no effect on lookups.
            aCol.ValueMirilio = 20;
            aCol.HexVal = "238e23";
            aCol.R = 35; aCol.G = 142; aCol.B = 035;
            ColourTranslationTable[(int)Teamplan.ppColour.ppFOREST_GREEN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_OLIVE_GREEN];
            aCol.NameMirilio = "DARK_OLIVE_GREEN";
            aCol.ValueMirilio = 22;
            aCol.HexVal = "4f4f2f";
            aCol.R = 79; aCol.G = 79; aCol.B = 047;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_OLIVE_GREEN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_PURPLE];
            aCol.NameMirilio = "DARK_PURPLE23";
            aCol.ValueMirilio = 23;
            aCol.HexVal = "420b42";
            aCol.R = 66; aCol.G = 11; aCol.B = 066;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_PURPLE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppSPRING_GREEN];
            aCol.NameMirilio = "SPRING_GREEN";
            aCol.ValueMirilio = 24;
            aCol.HexVal = "00ff7f";
            aCol.R = 000; aCol.G = 255; aCol.B = 127;
            ColourTranslationTable[(int)Teamplan.ppColour.ppSPRING_GREEN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_SPRING_GREEN];
            aCol.NameMirilio = "MEDIUM_SPRING_GREEN";
            aCol.ValueMirilio = 25;
            aCol.HexVal = "7fff00";
            aCol.R = 127; aCol.G = 255; aCol.B = 000;
            ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_SPRING_GREEN] = aCol; ;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppYELLOW_GREEN];
            aCol.NameMirilio = "YELLOW_GREEN";
            aCol.ValueMirilio = 26;
            aCol.HexVal = "99cc32";
            aCol.R = 153; aCol.G = 204; aCol.B = 050;
            ColourTranslationTable[(int)Teamplan.ppColour.ppYELLOW_GREEN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppGREEN_YELLOW];
            aCol.NameMirilio = "GREEN_YELLOW";
            aCol.ValueMirilio = 27;
            aCol.HexVal = "93db70";
            aCol.R = 147; aCol.G = 219; aCol.B = 112;
            ColourTranslationTable[(int)Teamplan.ppColour.ppGREEN_YELLOW] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppPALE_GREEN];
            aCol.NameMirilio = "PALE_GREEN";
            aCol.ValueMirilio = 28;
            aCol.HexVal = "8fbc8f";
            aCol.R = 143; aCol.G = 188; aCol.B = 143;
            ColourTranslationTable[(int)Teamplan.ppColour.ppPALE_GREEN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppLIME_GREEN];
            aCol.NameMirilio = "LIME_GREEN";
            aCol.ValueMirilio = 29;
            aCol.HexVal = "32cc32";
            // 050 is decimal 50, or 32 in hex, and 204 is cc, which together give "32cc32".
            aCol.R = 050; aCol.G = 204; aCol.B = 50;
            ColourTranslationTable[(int)Teamplan.ppColour.ppLIME_GREEN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppSEA_GREEN];
            aCol.NameMirilio = "SEA_GREEN";
            aCol.ValueMirilio = 30;
            aCol.HexVal = "238e6b";
            aCol.R = 35; aCol.G = 142; aCol.B = 107;
            ColourTranslationTable[(int)Teamplan.ppColour.ppSEA_GREEN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppVERY_DARK_GREEN];
            aCol.NameMirilio = "VERY_DARK_GREEN";
            aCol.ValueMirilio = 31;
            aCol.HexVal = "2f4f2f";
            aCol.R = 47; aCol.G = 79; aCol.B = 47;
            ColourTranslationTable[(int)Teamplan.ppColour.ppVERY_DARK_GREEN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppAQUAMARINE];
            aCol.NameMirilio = "AQUAMARINE";
            aCol.ValueMirilio = 32;
            aCol.HexVal = "70db93";
            aCol.R = 112; aCol.G = 219; aCol.B = 147;
            ColourTranslationTable[(int)Teamplan.ppColour.ppAQUAMARINE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_AQUAMARINE];
            aCol.NameMirilio = "MEDIUM_AQUAMARINE";
            aCol.ValueMirilio = 33;
            aCol.HexVal = "32cc99";
            aCol.R = 50; aCol.G = 204; aCol.B = 153;
            ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_AQUAMARINE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppCADET_BLUE];
            aCol.NameMirilio = "CADET_BLUE";
            aCol.ValueMirilio = 34;
            aCol.HexVal = "5f9f9f";
            aCol.R = 95; aCol.G = 159; aCol.B = 159;
            ColourTranslationTable[(int)Teamplan.ppColour.ppCADET_BLUE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppLIGHT_STEEL_BLUE];
            aCol.NameMirilio = "LIGHT_STEEL_BLUE";
            aCol.ValueMirilio = 35;
            aCol.HexVal = "8f8fbc";
            aCol.R = 143; aCol.G = 143; aCol.B = 188;
            ColourTranslationTable[(int)Teamplan.ppColour.ppLIGHT_STEEL_BLUE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppSKY_BLUE];
            aCol.NameMirilio = "SKY_BLUE";
            aCol.ValueMirilio = 36;
            aCol.HexVal = "3299cc";
            aCol.R = 50; aCol.G = 153; aCol.B = 204;
            ColourTranslationTable[(int)Teamplan.ppColour.ppSKY_BLUE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppSTEEL_BLUE];
            aCol.NameMirilio = "STEEL_BLUE";
            aCol.ValueMirilio = 37;
            aCol.HexVal = "236b8e";
            aCol.R = 35; aCol.G = 107; aCol.B = 142;
            ColourTranslationTable[(int)Teamplan.ppColour.ppSTEEL_BLUE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppCORNFLOWER_BLUE];
            aCol.NameMirilio = "CORNFLOWER_BLUE";
            aCol.ValueMirilio = 38;
            aCol.HexVal = "42426f";
            aCol.R = 66; aCol.G = 66; aCol.B = 111;
            ColourTranslationTable[(int)Teamplan.ppColour.ppCORNFLOWER_BLUE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppMIDNIGHT_BLUE];
            aCol.NameMirilio = "MIDNIGHT_BLUE";
            aCol.ValueMirilio = 39;
            aCol.HexVal = "2f2f4f";
            aCol.R = 47; aCol.G = 47; aCol.B = 79;
            ColourTranslationTable[(int)Teamplan.ppColour.ppMIDNIGHT_BLUE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppLIGHT_BLUE];
            aCol.NameMirilio = "LIGHT_BLUE";
            aCol.ValueMirilio = 40;
            aCol.HexVal = "bfd8d8";
            aCol.R = 191; aCol.G = 216; aCol.B = 216;
            ColourTranslationTable[(int)Teamplan.ppColour.ppLIGHT_BLUE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppTURQUOISE];
            aCol.NameMirilio = "TURQUOISE";
            aCol.ValueMirilio = 41;
            aCol.HexVal = "9cceff";
            aCol.R = 156; aCol.G = 206; aCol.B = 255;
            ColourTranslationTable[(int)Teamplan.ppColour.ppTURQUOISE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_TURQUOISE];
            aCol.NameMirilio = "MEDIUM_TURQUOISE";
            aCol.ValueMirilio = 42;
            aCol.HexVal = "70dbdb";
            aCol.R = 112; aCol.G = 219; aCol.B = 219;
            ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_TURQUOISE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppSLATE_BLUE];
            aCol.NameMirilio = "SLATE_BLUE";
            aCol.ValueMirilio = 43;
            aCol.HexVal = "007fff";
            // 7f in hex is 127, so "007fff" gives 0, 127 and 255.
            aCol.R = 000; aCol.G = 127; aCol.B = 255;
            ColourTranslationTable[(int)Teamplan.ppColour.ppSLATE_BLUE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_TURQUOISE];
            aCol.NameMirilio = "DARK_TURQUOISE";
            aCol.ValueMirilio = 44;
            aCol.HexVal = "7093db";
            aCol.R = 112; aCol.G = 147; aCol.B = 219;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_TURQUOISE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_ORCHID];
            aCol.NameMirilio = "MEDIUM_ORCHID";
            aCol.ValueMirilio = 45;
            aCol.HexVal = "9370db";
            aCol.R = 147; aCol.G = 112; aCol.B = 219;
            ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_ORCHID] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_ORCHID];
            aCol.NameMirilio = "DARK_ORCHID";
            aCol.ValueMirilio = 46;
            aCol.HexVal = "9932cc";
            aCol.R = 153; aCol.G = 50; aCol.B = 204;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_ORCHID] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppNAVY];
            aCol.NameMirilio = "NAVY";
            aCol.ValueMirilio = 47;
            aCol.HexVal = "23238e";
            aCol.R = 35; aCol.G = 35; aCol.B = 142;
            ColourTranslationTable[(int)Teamplan.ppColour.ppNAVY] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppTHISTLE];
            aCol.NameMirilio = "THISTLE";
            aCol.ValueMirilio = 48;
            aCol.HexVal = "dbbfdb";
            aCol.R = 219; aCol.G = 191; aCol.B = 219;
            ColourTranslationTable[(int)Teamplan.ppColour.ppTHISTLE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppPLUM];
            aCol.NameMirilio = "PLUM";
            aCol.ValueMirilio = 49;
            aCol.HexVal = "eaadea";
            aCol.R = 234; aCol.G = 173; aCol.B = 234;
            ColourTranslationTable[(int)Teamplan.ppColour.ppPLUM] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppORCHID];
            aCol.NameMirilio = "ORCHID";
            aCol.ValueMirilio = 50;
            aCol.HexVal = "db70db";
            aCol.R = 219; aCol.G = 112; aCol.B = 219;
            ColourTranslationTable[(int)Teamplan.ppColour.ppORCHID] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppBLUE_VIOLET];
            aCol.NameMirilio = "BLUE_VIOLET";
            aCol.ValueMirilio = 51;
            aCol.HexVal = "9f5f9f";
            aCol.R = 159; aCol.G = 95; aCol.B = 159;
            ColourTranslationTable[(int)Teamplan.ppColour.ppBLUE_VIOLET] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_VIOLET_RED];
            aCol.NameMirilio = "MEDIUM_VIOLET_RED";
            aCol.ValueMirilio = 52;
            aCol.HexVal = "db7093";
            aCol.R = 219; aCol.G = 112; aCol.B = 147;
            ColourTranslationTable[(int)Teamplan.ppColour.ppMEDIUM_VIOLET_RED] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppVIOLET_RED];
            aCol.NameMirilio = "VIOLET_RED";
            aCol.ValueMirilio = 53;
            aCol.HexVal = "cc3299";
            aCol.R = 204; aCol.G = 50; aCol.B = 153;
            ColourTranslationTable[(int)Teamplan.ppColour.ppVIOLET_RED] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_SLATE_BLUE];
            aCol.NameMirilio = "DARK_SLATE_BLUE";
            aCol.ValueMirilio = 54;
            aCol.HexVal = "6b238e";
            aCol.R = 107; aCol.G = 35; aCol.B = 142;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_SLATE_BLUE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppVIOLET];
            aCol.NameMirilio = "VIOLET";
            aCol.ValueMirilio = 55;
            aCol.HexVal = "4f2f4f";
            aCol.R = 79; aCol.G = 47; aCol.B = 79;
            ColourTranslationTable[(int)Teamplan.ppColour.ppVIOLET] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppPINK];
            aCol.NameMirilio = "PINK";
            aCol.ValueMirilio = 56;
            aCol.HexVal = "bc8f8f";
            aCol.R = 188; aCol.G = 143; aCol.B = 143;
            ColourTranslationTable[(int)Teamplan.ppColour.ppPINK] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppTANNED];
            aCol.NameMirilio = "TANNED";
            aCol.ValueMirilio = 57;
            aCol.HexVal = "d99370";
            aCol.R = 217; aCol.G = 147; aCol.B = 112;
            ColourTranslationTable[(int)Teamplan.ppColour.ppTANNED] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppGOLD];
            aCol.NameMirilio = "GOLD";
            aCol.ValueMirilio = 58;
            aCol.HexVal = "cc7f32";
            aCol.R = 204; aCol.G = 127; aCol.B = 50;
            ColourTranslationTable[(int)Teamplan.ppColour.ppGOLD] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppORANGE];
            aCol.NameMirilio = "ORANGE";
            aCol.ValueMirilio = 59;
            aCol.HexVal = "ff7f00";
            aCol.R = 255; aCol.G = 127; aCol.B = 000;
            ColourTranslationTable[(int)Teamplan.ppColour.ppORANGE] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppCORAL];
            aCol.NameMirilio = "CORAL";
            aCol.ValueMirilio = 60;
            aCol.HexVal = "cc3232";
            aCol.R = 204; aCol.G = 50; aCol.B = 50;
            ColourTranslationTable[(int)Teamplan.ppColour.ppCORAL] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppBROWN];
            aCol.NameMirilio = "BROWN";
            aCol.ValueMirilio = 61;
            aCol.HexVal = "a52a2a";
            aCol.R = 165; aCol.G = 42; aCol.B = 42;
            ColourTranslationTable[(int)Teamplan.ppColour.ppBROWN] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppMAROON];
            aCol.NameMirilio = "MAROON";
            aCol.ValueMirilio = 62;
            aCol.HexVal = "8e236b";
            aCol.R = 142; aCol.G = 35; aCol.B = 107;
            ColourTranslationTable[(int)Teamplan.ppColour.ppMAROON] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppINDIAN_RED];
            aCol.NameMirilio = "INDIAN_RED";
            aCol.ValueMirilio = 63;
            // 10 in hex is 16, so "ff1010" keeps full red with 16 for green and 16 for blue.
            aCol.HexVal = "ff1010";
            aCol.R = 255; aCol.G = 16; aCol.B = 16;
            ColourTranslationTable[(int)Teamplan.ppColour.ppINDIAN_RED] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDEEP_PINK];
            aCol.NameMirilio = "DEEP_PINK";
            aCol.ValueMirilio = 64;
            aCol.HexVal = "ff007f";
            aCol.R = 255; aCol.G = 000; aCol.B = 127;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDEEP_PINK] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppSIENNA];
            aCol.NameMirilio = "SIENNA";
            aCol.ValueMirilio = 65;
            aCol.HexVal = "8e6b23";
            aCol.R = 142; aCol.G = 107; aCol.B = 35;
            ColourTranslationTable[(int)Teamplan.ppColour.ppSIENNA] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppFIREBRICK];
            aCol.NameMirilio = "FIREBRICK";
            aCol.ValueMirilio = 66;
            aCol.HexVal = "8e2323";
            aCol.R = 142; aCol.G = 35; aCol.B = 35;
            ColourTranslationTable[(int)Teamplan.ppColour.ppFIREBRICK] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppSALMON];
            aCol.NameMirilio = "SALMON";
            aCol.ValueMirilio = 67;
            aCol.HexVal = "6f4242";
            aCol.R = 111; aCol.G = 66; aCol.B = 66;
            ColourTranslationTable[(int)Teamplan.ppColour.ppSALMON] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppLIGHT_GREY];
            aCol.NameMirilio = "LIGHT_GREY";
            aCol.ValueMirilio = 68;
            aCol.HexVal = "c0c0c0";
            // LIGHT_GREY is a separate enum member from LGREY and holds 192 rather than 200, so
            // the two slots give different greys.
            aCol.R = 192; aCol.G = 192; aCol.B = 192;
            ColourTranslationTable[(int)Teamplan.ppColour.ppLIGHT_GREY] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppGREY];
            aCol.NameMirilio = "GREY";
            aCol.ValueMirilio = 69;
            aCol.HexVal = "a8a8a8";
            aCol.R = 168; aCol.G = 168; aCol.B = 168;
            ColourTranslationTable[(int)Teamplan.ppColour.ppGREY] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDIM_GREY];
            aCol.NameMirilio = "DIM_GREY";
            aCol.ValueMirilio = 70;
            aCol.HexVal = "545454";
            aCol.R = 84; aCol.G = 84; aCol.B = 84;
            ColourTranslationTable[(int)Teamplan.ppColour.ppDIM_GREY] = aCol;

            aCol = ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_SLATE_GREY];
            aCol.NameMirilio = "DARK_SLATE_GREY";
            aCol.ValueMirilio = 71;
            aCol.HexVal = "2f4f4f";
            aCol.R = 47; aCol.G = 79; aCol.B = 79;
            // This is the final block, and its ValueMirilio of 71 is the highest in the table,
            // equal to the array's last index.
            ColourTranslationTable[(int)Teamplan.ppColour.ppDARK_SLATE_GREY] = aCol;
        }
        /// <summary>
        /// Looks up the bitmap resource for a fill pattern. Each listed pattern returns the
        /// matching property of Resources.Common.
        /// GraphicsLibrary.GetTextureBrushfromTeamplanPattern copies the returned image into a new
        /// Bitmap and redraws that copy with exact black remapped to the foreground colour and
        /// exact white to the background. Any other shade in the image stays as it is. Because it
        /// passes the result straight into new Bitmap, it needs a pattern that yields an image here
        /// rather than null.
        /// </summary>
        public static Image GetFillPatternImageFromTeamplanPatternEnum(Teamplan.ppPattern PattNo)
        {
            // Switching on enum members needs no table built in advance, so this mapping works
            // from the first call, unlike the colour lookup.
            switch (PattNo)
            {
                // The resource property for ppBALLS is spelled ppBalls. Resource property names
                // are case-sensitive identifiers, so this case must use that exact spelling.
                case Teamplan.ppPattern.ppBALLS:
                    return Resources.Common.ppBalls;
                // Each numbered family member maps one-to-one to its own resource. A ppPattern
                // member with no case here falls to the default branch and gets null without any
                // error.
                case Teamplan.ppPattern.ppBRICKS_1:
                    return Resources.Common.ppBRICKS_1;
                case Teamplan.ppPattern.ppBRICKS_2:
                    return Resources.Common.ppBRICKS_2;
                case Teamplan.ppPattern.ppBRICKS_3:
                    return Resources.Common.ppBRICKS_3;
                case Teamplan.ppPattern.ppCARET:
                    return Resources.Common.ppCARET;
                case Teamplan.ppPattern.ppCHECK_1:
                    return Resources.Common.ppCHECK_1;
                case Teamplan.ppPattern.ppCHECK_2:
                    return Resources.Common.ppCHECK_2;
                case Teamplan.ppPattern.ppCHESS_1:
                    return Resources.Common.ppCHESS_1;
                case Teamplan.ppPattern.ppCHESS_2:
                    return Resources.Common.ppCHESS_2;
                case Teamplan.ppPattern.ppCLEAR:    // for some reson teamplan doesn't use solid here
                    return null;
                case Teamplan.ppPattern.ppCROSSHATCH_1:
                    return Resources.Common.ppCROSSHATCH_1;
                case Teamplan.ppPattern.ppCROSSHATCH_2:
                    return Resources.Common.ppCROSSHATCH_2;
                case Teamplan.ppPattern.ppCROSSHATCH_3:
                    return Resources.Common.ppCROSSHATCH_3;
                case Teamplan.ppPattern.ppCROSSHATCH_4:
                    return Resources.Common.ppCROSSHATCH_4;
                case Teamplan.ppPattern.ppCROSSHATCH_5:
                    return Resources.Common.ppCROSSHATCH_5;
                case Teamplan.ppPattern.ppDOT_CHECK:
                    return Resources.Common.ppDOT_CHECK;
                case Teamplan.ppPattern.ppDOTS_1:
                    return Resources.Common.ppDOTS_1;
                case Teamplan.ppPattern.ppDOTS_2:
                    return Resources.Common.ppDOTS_2;
                case Teamplan.ppPattern.ppDOTS_3:
                    return Resources.Common.ppDOTS_3;
                case Teamplan.ppPattern.ppDOTS_4:
                    return Resources.Common.ppDOTS_4;
                case Teamplan.ppPattern.ppDOTS_5:
                    return Resources.Common.ppDOTS_5;
                case Teamplan.ppPattern.ppEGYPT:
                    return Resources.Common.ppEGYPT;
                case Teamplan.ppPattern.ppHATCH_1:
                    return Resources.Common.ppHATCH_1;
                // The _R patterns are separate resources in their own right. Nothing here mirrors
                // or rotates the plain hatch image at run time.
                case Teamplan.ppPattern.ppHATCH_1_R:
                    return Resources.Common.ppHATCH_1_R;
                case Teamplan.ppPattern.ppHATCH_2:
                    return Resources.Common.ppHATCH_2;
                case Teamplan.ppPattern.ppHATCH_2_R:
                    return Resources.Common.ppHATCH_2_R;
                case Teamplan.ppPattern.ppHATCH_3:
                    return Resources.Common.ppHATCH_3;
                case Teamplan.ppPattern.ppHATCH_3_R:
                    return Resources.Common.ppHATCH_3_R;
                case Teamplan.ppPattern.ppHATCH_4:
                    return Resources.Common.ppHATCH_4;
                case Teamplan.ppPattern.ppHATCH_4_R:
                    return Resources.Common.ppHATCH_4_R;
                case Teamplan.ppPattern.ppHERRING:
                    return Resources.Common.ppHERRING;
                case Teamplan.ppPattern.ppHORIZONTAL_1:
                    return Resources.Common.ppHORIZONTAL_1;
                case Teamplan.ppPattern.ppHORIZONTAL_2:
                    return Resources.Common.ppHORIZONTAL_2;
                case Teamplan.ppPattern.ppNULL:     // return nothing drawn as spec, no pattern as giving solid behaviour from 
                    return null;            // the spec definition
                case Teamplan.ppPattern.ppPLAID_1:
                    return Resources.Common.ppPLAID_1;
                case Teamplan.ppPattern.ppSHELLS:
                    return Resources.Common.ppSHELLS;
                case Teamplan.ppPattern.ppSOLID:    // as with ppclear
                    return null;
                case Teamplan.ppPattern.ppTILES:
                    return Resources.Common.ppTILES;
                case Teamplan.ppPattern.ppTWEED:
                    return Resources.Common.ppTWEED;
                case Teamplan.ppPattern.ppVERTICAL_1:
                    return Resources.Common.ppVERTICAL_1;
                case Teamplan.ppPattern.ppVERTICAL_2:
                    return Resources.Common.ppVERTICAL_2;
                case Teamplan.ppPattern.ppY:
                    return Resources.Common.ppY;
                // Any ppPattern value not listed, including an integer cast outside the enum's
                // members, also yields null. A caller therefore cannot tell it apart from ppCLEAR,
                // ppNULL or ppSOLID by the return value alone.
                default:
                    return null;
            }
        }
    }
}

/*
 * Translates the integer colour constants 0 to 71 into a name, an RGB triple and a six-digit hex
 * string, all read from one static table that is filled on first use. Every lookup method first
 * tests the populated flag and runs the build if needed, then reads the row whose array index
 * equals the constant. The results come out as "&h" hex strings in RGB or byte-swapped BGR order,
 * a packed number from Information.RGB, an "R,G,B," text, or the name. Only the two hex methods
 * range-check the constant; outside 0 to 71 they fall back to row 68.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace ZenvoNix
{
	/// <summary>
	/// Static, so the table and its flag are shared by all callers for the life of the process; the
	/// fields are private and nothing here clears them once built.
	/// </summary>
	internal static class MirilioColours
	{
		/// <summary>
		/// One row of the table. It is a struct, so rows sit inline in the array; the build writes
		/// each field through the array index, which changes the stored row, whereas writing
		/// through a local copy would not.
		/// </summary>
		private struct ColoursTable
		{
			internal string NameMirilio; // as the Constant Name in Mirilio's colours.mirilio
			internal string ValueMirilio; // Index number of colour
			/// <summary>
			/// Six hex digits in red, green, blue order with no prefix, e.g. "ff7f00" for ORANGE;
			/// the hex methods prepend "&amp;h" and the BGR method reorders the three two-digit
			/// pairs.
			/// </summary>
			internal string HexVal; // Hex value of RGB
			/// <summary>
			/// Channels are 0 to 255 and are typed in separately from HexVal; the numeric and
			/// comma-separated outputs read only these, the hex outputs only HexVal, so a colour
			/// change needs both edited.
			/// </summary>
			internal int R; // RGB
			internal int G;
			internal int B;
		}

		/// <summary>
		/// Starts false; the first lookup of any kind sets it by running the build, and after that
		/// every method skips straight to reading the table.
		/// </summary>
		private static bool mTablePopulated = false;

		/// <summary>
		/// 72 rows, with index 0 to 71 equal to the colour constant. Until the build runs each row
		/// holds struct defaults: null strings and zero channels.
		/// </summary>
		private static ColoursTable[] ColourTranslationTable = new ColoursTable[72];

		/// <summary>
		/// Returns "&amp;h" followed by the row's HexVal unchanged, e.g. constant 59 (ORANGE) gives
		/// "&amp;hff7f00".
		/// </summary>
		private static string RGBHexFromMirilioColourConstant(int astacolourconst)
		{
			string returnVal;
			if (mTablePopulated == false)
			{
				buildColourTranslationTable();
			}

			// Uses the non-short-circuit |, but both sides are plain comparisons, so it acts as
			// ||: -1 and 72 take this branch, 0 and 71 do not. Out-of-range input therefore never
			// reaches the array.
			if (astacolourconst < 0 | astacolourconst > 71)
			{
				// Row 68 is LIGHT_GREY, c0c0c0, not LGREY at row 8, so an out-of-range constant
				// yields "&hc0c0c0".
				returnVal = "&h" + ColourTranslationTable[68].HexVal; //default to light grey
			}
			else
			{
				// In range, the constant indexes the row directly, so 0 returns WHITE's
				// "&hffffff".
				returnVal = "&h" + ColourTranslationTable[astacolourconst].HexVal;
			}
			return returnVal;
		}

		/// <summary>
		/// Same flag check, range test and fallback as the RGB version, but swaps the first and
		/// last byte pairs so blue comes first. Read as a number, "&amp;hBBGGRR" equals B*65536 +
		/// G*256 + R, the layout Information.RGB returns, with red in the low byte.
		/// </summary>
		private static string BGRHexFromMirilioColourConstant(int astacolourconst)
		{
			string returnVal;
			if (mTablePopulated == false)
			{
				buildColourTranslationTable();
			}

			if (astacolourconst < 0 | astacolourconst > 71)
			{
				// This fallback skips the swap and returns row 68's HexVal as is; c0c0c0 has three
				// equal pairs, so either order gives the same string.
				returnVal = "&h" + ColourTranslationTable[68].HexVal; //default to light grey
			}
			else
			{
				string temp;
				string inputStr;

				// The table's RRGGBB text for the constant, split below by position.
				inputStr = ColourTranslationTable[astacolourconst].HexVal;

				//BGR
				temp = Strings.Right(inputStr, 2);
				// Strings.Mid counts from 1, so position 3 with length 2 picks characters three
				// and four, the green pair, which stays in the middle.
				temp = temp + Strings.Mid(inputStr, 3, 2);
				temp = temp + Strings.Left(inputStr, 2);
				// Trace for ORANGE "ff7f00": Right gives "00", Mid gives "7f", Left gives "ff", so
				// the result is "&h007fff".
				returnVal = "&h" + temp;
			}
			return returnVal;
		}

		/// <summary>
		/// Packs the row's R, G and B with Information.RGB, which puts red in the low byte: ORANGE
		/// (255, 127, 0) gives 255 + 127*256 = 32767, BLUE (0, 0, 255) gives 255*65536 = 16711680.
		/// The int result is widened to long on return.
		/// </summary>
		public static long LongColourFromMirilioConstant(int astacolourconst)
		{
			if (mTablePopulated == false)
			{
				buildColourTranslationTable();
			}
			long returnVal;
			// The constant is used as an index with no range test, so anything outside 0 to 71
			// throws IndexOutOfRangeException instead of falling back to grey.
			returnVal = Information.RGB(ColourTranslationTable[astacolourconst].R, ColourTranslationTable[astacolourconst].G, ColourTranslationTable[astacolourconst].B);
			return returnVal;
		}

		/// <summary>
		/// Joins the three channels with commas and ends with a trailing comma, e.g. constant 59
		/// gives "255,127,0,". Ints are concatenated as plain decimal digits with no padding; an
		/// out-of-range constant throws as in the method above.
		/// </summary>
		public static string RGBFromMirilioColourCosntant(int astacolourconst)
		{
			string returnVal;
			if (mTablePopulated == false)
			{
				buildColourTranslationTable();
			}
			returnVal = ColourTranslationTable[astacolourconst].R + "," + ColourTranslationTable[astacolourconst].G + "," + ColourTranslationTable[astacolourconst].B + ",";
			return returnVal;
		}

		/// <summary>
		/// Returns the name text, e.g. 59 gives "ORANGE"; indexing is unchecked here too, so only 0
		/// to 71 are valid.
		/// </summary>
		private static string NameFromMirilioColourCosntant(int astacolourconst)
		{
			string returnVal;
			if (mTablePopulated == false)
			{
				buildColourTranslationTable();
			}

			returnVal = ColourTranslationTable[astacolourconst].NameMirilio;
			return returnVal;
		}

		/// <summary>
		/// Fills all 72 rows by hand, one block per constant, each setting name, constant text, hex
		/// and the three channels. Adding a colour takes four matching edits: a new block here, a
		/// larger array, and the upper bound 71 in both hex methods; otherwise the new index either
		/// overflows the array or falls back to grey.
		/// </summary>
		private static void buildColourTranslationTable()
		{
			// The flag flips before any row is written; every write below is a constant
			// assignment, so when this method returns all 72 rows are filled.
			mTablePopulated = true;
			int i;
			//'WHITE
			i = 0;
			// i is reassigned before each block, so the number given to i, not the block's place
			// in the source, decides which constant a row answers to.
			ColourTranslationTable[i].NameMirilio = "WHITE";
			// The constant stored as text; int.ToString on these small non-negative values gives
			// just the digits, e.g. "0".
			ColourTranslationTable[i].ValueMirilio = 0.ToString();
			ColourTranslationTable[i].HexVal = "ffffff";
			ColourTranslationTable[i].R = 255;
			ColourTranslationTable[i].G = 255;
			ColourTranslationTable[i].B = 255;
			//'BLACK
			i = 1;
			ColourTranslationTable[i].NameMirilio = "BLACK";
			ColourTranslationTable[i].ValueMirilio = 1.ToString();
			ColourTranslationTable[i].HexVal = "000000";
			ColourTranslationTable[i].R = 0;
			ColourTranslationTable[i].G = 0;
			ColourTranslationTable[i].B = 0;
			//'RED
			i = 2;
			ColourTranslationTable[i].NameMirilio = "RED";
			ColourTranslationTable[i].ValueMirilio = 2.ToString();
			// Red first in the hex text: the RGB method returns "&hff0000", the BGR method
			// "&h0000ff", and the numeric method 255.
			ColourTranslationTable[i].HexVal = "ff0000";
			ColourTranslationTable[i].R = 255;
			ColourTranslationTable[i].G = 0;
			ColourTranslationTable[i].B = 0;
			//'GREEN
			i = 3;
			ColourTranslationTable[i].NameMirilio = "GREEN";
			ColourTranslationTable[i].ValueMirilio = 3.ToString();
			ColourTranslationTable[i].HexVal = "00ff00";
			ColourTranslationTable[i].R = 0;
			ColourTranslationTable[i].G = 255;
			ColourTranslationTable[i].B = 0;
			//'BLUE
			i = 4;
			ColourTranslationTable[i].NameMirilio = "BLUE";
			ColourTranslationTable[i].ValueMirilio = 4.ToString();
			// The mirror of RED: BGR output is "&hff0000", numeric output 255*65536 = 16711680,
			// and comma text "0,0,255,".
			ColourTranslationTable[i].HexVal = "0000ff";
			ColourTranslationTable[i].R = 0;
			ColourTranslationTable[i].G = 0;
			ColourTranslationTable[i].B = 255;
			//'CYAN
			i = 5;
			ColourTranslationTable[i].NameMirilio = "CYAN";
			ColourTranslationTable[i].ValueMirilio = 5.ToString();
			ColourTranslationTable[i].HexVal = "00ffff";
			ColourTranslationTable[i].R = 0;
			ColourTranslationTable[i].G = 255;
			ColourTranslationTable[i].B = 255;
			//'YELLOW
			i = 6;
			ColourTranslationTable[i].NameMirilio = "YELLOW";
			ColourTranslationTable[i].ValueMirilio = 6.ToString();
			ColourTranslationTable[i].HexVal = "ffff00";
			ColourTranslationTable[i].R = 255;
			ColourTranslationTable[i].G = 255;
			ColourTranslationTable[i].B = 0;
			//'MAGENTA
			i = 7;
			ColourTranslationTable[i].NameMirilio = "MAGENTA";
			ColourTranslationTable[i].ValueMirilio = 7.ToString();
			ColourTranslationTable[i].HexVal = "ff00ff";
			ColourTranslationTable[i].R = 255;
			ColourTranslationTable[i].G = 0;
			ColourTranslationTable[i].B = 255;
			//'LGREY
			i = 8;
			ColourTranslationTable[i].NameMirilio = "LGREY";
			ColourTranslationTable[i].ValueMirilio = 8.ToString();
			// Not the grey used for fallbacks: this row is 200 per channel, LIGHT_GREY at 68 is
			// 192, and the hex methods default to 68.
			ColourTranslationTable[i].HexVal = "c8c8c8";
			ColourTranslationTable[i].R = 200;
			ColourTranslationTable[i].G = 200;
			ColourTranslationTable[i].B = 200;
			//'DGREY
			i = 9;
			ColourTranslationTable[i].NameMirilio = "DGREY";
			ColourTranslationTable[i].ValueMirilio = 9.ToString();
			// 128 per channel is hex 80, hence "808080"; rows 10 to 15 reuse 128 for their lit
			// channels and 0 for the others.
			ColourTranslationTable[i].HexVal = "808080";
			ColourTranslationTable[i].R = 128;
			ColourTranslationTable[i].G = 128;
			ColourTranslationTable[i].B = 128;
			//'DARK_RED
			i = 10;
			ColourTranslationTable[i].NameMirilio = "DARK_RED";
			ColourTranslationTable[i].ValueMirilio = 10.ToString();
			ColourTranslationTable[i].HexVal = "800000";
			ColourTranslationTable[i].R = 128;
			ColourTranslationTable[i].G = 0;
			ColourTranslationTable[i].B = 0;
			//'DARK_GREEN
			i = 11;
			ColourTranslationTable[i].NameMirilio = "DARK_GREEN";
			ColourTranslationTable[i].ValueMirilio = 11.ToString();
			ColourTranslationTable[i].HexVal = "008000";
			ColourTranslationTable[i].R = 0;
			ColourTranslationTable[i].G = 128;
			ColourTranslationTable[i].B = 0;
			//'DARK_BLUE
			i = 12;
			ColourTranslationTable[i].NameMirilio = "DARK_BLUE";
			ColourTranslationTable[i].ValueMirilio = 12.ToString();
			ColourTranslationTable[i].HexVal = "000080";
			ColourTranslationTable[i].R = 0;
			ColourTranslationTable[i].G = 0;
			ColourTranslationTable[i].B = 128;
			//'DARK_CYAN
			i = 13;
			ColourTranslationTable[i].NameMirilio = "DARK_CYAN";
			ColourTranslationTable[i].ValueMirilio = 13.ToString();
			ColourTranslationTable[i].HexVal = "008080";
			ColourTranslationTable[i].R = 0;
			ColourTranslationTable[i].G = 128;
			ColourTranslationTable[i].B = 128;
			//'DARK_YELLOW
			i = 14;
			ColourTranslationTable[i].NameMirilio = "DARK_YELLOW";
			ColourTranslationTable[i].ValueMirilio = 14.ToString();
			ColourTranslationTable[i].HexVal = "808000";
			ColourTranslationTable[i].R = 128;
			ColourTranslationTable[i].G = 128;
			ColourTranslationTable[i].B = 0;
			//'DARK_MAGENTA
			i = 15;
			ColourTranslationTable[i].NameMirilio = "DARK_MAGENTA";
			ColourTranslationTable[i].ValueMirilio = 15.ToString();
			ColourTranslationTable[i].HexVal = "800080";
			ColourTranslationTable[i].R = 128;
			ColourTranslationTable[i].G = 0;
			ColourTranslationTable[i].B = 128;
			//'WHEAT
			i = 16;
			ColourTranslationTable[i].NameMirilio = "WHEAT";
			ColourTranslationTable[i].ValueMirilio = 16.ToString();
			ColourTranslationTable[i].HexVal = "8d8dBf";
			ColourTranslationTable[i].R = 216;
			ColourTranslationTable[i].G = 216;
			ColourTranslationTable[i].B = 191;
			//'MEDIUM_GOLDENROD
			i = 17;
			ColourTranslationTable[i].NameMirilio = "MEDIUM_GOLDENROD";
			ColourTranslationTable[i].ValueMirilio = 17.ToString();
			// 192 is hex c0, the same value LIGHT_GREY uses for all three of its channels.
			ColourTranslationTable[i].HexVal = "ffffc0";
			ColourTranslationTable[i].R = 255;
			ColourTranslationTable[i].G = 255;
			ColourTranslationTable[i].B = 192;
			//'GOLDENROD
			i = 18;
			ColourTranslationTable[i].NameMirilio = "GOLDENROD";
			ColourTranslationTable[i].ValueMirilio = 18.ToString();
			ColourTranslationTable[i].HexVal = "dbdb70";
			ColourTranslationTable[i].R = 219;
			ColourTranslationTable[i].G = 219;
			ColourTranslationTable[i].B = 112;
			//'KHAKI
			i = 19;
			ColourTranslationTable[i].NameMirilio = "KHAKI";
			ColourTranslationTable[i].ValueMirilio = 19.ToString();
			ColourTranslationTable[i].HexVal = "9f9f5f";
			ColourTranslationTable[i].R = 159;
			ColourTranslationTable[i].G = 159;
			ColourTranslationTable[i].B = 95;
			//'MEDIUM_FOREST_GREEN
			i = 20;
			ColourTranslationTable[i].NameMirilio = "MEDIUM_FOREST_GREEN";
			ColourTranslationTable[i].ValueMirilio = 20.ToString();
			// Example with three different pairs: the BGR method turns "6b8e23" into "&h238e6b",
			// the same text the RGB method gives for SEA_GREEN at row 30, so a string alone does
			// not show which order it is in.
			ColourTranslationTable[i].HexVal = "6b8e23";
			ColourTranslationTable[i].R = 107;
			ColourTranslationTable[i].G = 142;
			ColourTranslationTable[i].B = 35;
			//'FOREST_GREEN
			i = 21;
			ColourTranslationTable[i].NameMirilio = "FOREST_GREEN";
			ColourTranslationTable[i].ValueMirilio = 20.ToString();
			ColourTranslationTable[i].HexVal = "238e23";
			ColourTranslationTable[i].R = 35;
			ColourTranslationTable[i].G = 142;
			ColourTranslationTable[i].B = 35;
			//'DARK_OLIVE_GREEN
			i = 22;
			ColourTranslationTable[i].NameMirilio = "DARK_OLIVE_GREEN";
			ColourTranslationTable[i].ValueMirilio = 22.ToString();
			ColourTranslationTable[i].HexVal = "4f4f2f";
			ColourTranslationTable[i].R = 79;
			ColourTranslationTable[i].G = 79;
			ColourTranslationTable[i].B = 47;
			//'DARK_PURPLE23
			i = 23;
			ColourTranslationTable[i].NameMirilio = "DARK_PURPLE23";
			ColourTranslationTable[i].ValueMirilio = 23.ToString();
			ColourTranslationTable[i].HexVal = "420b42";
			ColourTranslationTable[i].R = 66;
			ColourTranslationTable[i].G = 11;
			ColourTranslationTable[i].B = 66;
			//'SPRING_GREEN
			i = 24;
			ColourTranslationTable[i].NameMirilio = "SPRING_GREEN";
			ColourTranslationTable[i].ValueMirilio = 24.ToString();
			ColourTranslationTable[i].HexVal = "00ff7f";
			ColourTranslationTable[i].R = 0;
			ColourTranslationTable[i].G = 255;
			ColourTranslationTable[i].B = 127;
			//'MEDIUM_SPRING_GREEN
			i = 25;
			ColourTranslationTable[i].NameMirilio = "MEDIUM_SPRING_GREEN";
			ColourTranslationTable[i].ValueMirilio = 25.ToString();
			ColourTranslationTable[i].HexVal = "7fff00";
			ColourTranslationTable[i].R = 127;
			ColourTranslationTable[i].G = 255;
			ColourTranslationTable[i].B = 0;
			//'YELLOW_GREEN
			i = 26;
			ColourTranslationTable[i].NameMirilio = "YELLOW_GREEN";
			ColourTranslationTable[i].ValueMirilio = 26.ToString();
			ColourTranslationTable[i].HexVal = "99cc32";
			ColourTranslationTable[i].R = 153;
			ColourTranslationTable[i].G = 204;
			ColourTranslationTable[i].B = 50;
			//'GREEN_YELLOW
			i = 27;
			ColourTranslationTable[i].NameMirilio = "GREEN_YELLOW";
			ColourTranslationTable[i].ValueMirilio = 27.ToString();
			ColourTranslationTable[i].HexVal = "93db70";
			ColourTranslationTable[i].R = 147;
			ColourTranslationTable[i].G = 219;
			ColourTranslationTable[i].B = 112;
			//'PALE_GREEN
			i = 28;
			ColourTranslationTable[i].NameMirilio = "PALE_GREEN";
			ColourTranslationTable[i].ValueMirilio = 28.ToString();
			ColourTranslationTable[i].HexVal = "8fbc8f";
			ColourTranslationTable[i].R = 143;
			ColourTranslationTable[i].G = 188;
			ColourTranslationTable[i].B = 143;
			//'LIME_GREEN
			i = 29;
			ColourTranslationTable[i].NameMirilio = "LIME_GREEN";
			ColourTranslationTable[i].ValueMirilio = 29.ToString();
			ColourTranslationTable[i].HexVal = "32cc32";
			ColourTranslationTable[i].R = 50;
			ColourTranslationTable[i].G = 204;
			ColourTranslationTable[i].B = 50;
			//'SEA_GREEN
			i = 30;
			ColourTranslationTable[i].NameMirilio = "SEA_GREEN";
			ColourTranslationTable[i].ValueMirilio = 30.ToString();
			ColourTranslationTable[i].HexVal = "238e6b";
			ColourTranslationTable[i].R = 35;
			ColourTranslationTable[i].G = 142;
			ColourTranslationTable[i].B = 107;
			//'VERY_DARK_GREEN
			i = 31;
			ColourTranslationTable[i].NameMirilio = "VERY_DARK_GREEN";
			ColourTranslationTable[i].ValueMirilio = 31.ToString();
			ColourTranslationTable[i].HexVal = "2f4f2f";
			ColourTranslationTable[i].R = 47;
			ColourTranslationTable[i].G = 79;
			ColourTranslationTable[i].B = 47;
			//'AQUAMARINE
			i = 32;
			ColourTranslationTable[i].NameMirilio = "AQUAMARINE";
			ColourTranslationTable[i].ValueMirilio = 32.ToString();
			ColourTranslationTable[i].HexVal = "70db93";
			ColourTranslationTable[i].R = 112;
			ColourTranslationTable[i].G = 219;
			ColourTranslationTable[i].B = 147;
			//'MEDIUM_AQUAMARINE
			i = 33;
			ColourTranslationTable[i].NameMirilio = "MEDIUM_AQUAMARINE";
			ColourTranslationTable[i].ValueMirilio = 33.ToString();
			ColourTranslationTable[i].HexVal = "32cc99";
			ColourTranslationTable[i].R = 50;
			ColourTranslationTable[i].G = 204;
			ColourTranslationTable[i].B = 153;
			//'CADET_BLUE
			i = 34;
			ColourTranslationTable[i].NameMirilio = "CADET_BLUE";
			ColourTranslationTable[i].ValueMirilio = 34.ToString();
			ColourTranslationTable[i].HexVal = "5f9f9f";
			ColourTranslationTable[i].R = 95;
			ColourTranslationTable[i].G = 159;
			ColourTranslationTable[i].B = 159;
			//'LIGHT_STEEL_BLUE
			i = 35;
			ColourTranslationTable[i].NameMirilio = "LIGHT_STEEL_BLUE";
			ColourTranslationTable[i].ValueMirilio = 35.ToString();
			ColourTranslationTable[i].HexVal = "8f8fbc";
			ColourTranslationTable[i].R = 143;
			ColourTranslationTable[i].G = 143;
			ColourTranslationTable[i].B = 188;
			//'SKY_BLUE
			i = 36;
			ColourTranslationTable[i].NameMirilio = "SKY_BLUE";
			ColourTranslationTable[i].ValueMirilio = 36.ToString();
			ColourTranslationTable[i].HexVal = "3299cc";
			ColourTranslationTable[i].R = 50;
			ColourTranslationTable[i].G = 153;
			ColourTranslationTable[i].B = 204;
			//'STEEL_BLUE
			i = 37;
			ColourTranslationTable[i].NameMirilio = "STEEL_BLUE";
			ColourTranslationTable[i].ValueMirilio = 37.ToString();
			ColourTranslationTable[i].HexVal = "236b8e";
			ColourTranslationTable[i].R = 35;
			ColourTranslationTable[i].G = 107;
			ColourTranslationTable[i].B = 142;
			//'CORNFLOWER_BLUE
			i = 38;
			ColourTranslationTable[i].NameMirilio = "CORNFLOWER_BLUE";
			ColourTranslationTable[i].ValueMirilio = 38.ToString();
			ColourTranslationTable[i].HexVal = "42426f";
			ColourTranslationTable[i].R = 66;
			ColourTranslationTable[i].G = 66;
			ColourTranslationTable[i].B = 111;
			//'MIDNIGHT_BLUE
			i = 39;
			ColourTranslationTable[i].NameMirilio = "MIDNIGHT_BLUE";
			ColourTranslationTable[i].ValueMirilio = 39.ToString();
			ColourTranslationTable[i].HexVal = "2f2f4f";
			ColourTranslationTable[i].R = 47;
			ColourTranslationTable[i].G = 47;
			ColourTranslationTable[i].B = 79;
			//'LIGHT_BLUE
			i = 40;
			ColourTranslationTable[i].NameMirilio = "LIGHT_BLUE";
			ColourTranslationTable[i].ValueMirilio = 40.ToString();
			ColourTranslationTable[i].HexVal = "bfd8d8";
			ColourTranslationTable[i].R = 191;
			ColourTranslationTable[i].G = 216;
			ColourTranslationTable[i].B = 216;
			//'TURQUOISE
			i = 41;
			ColourTranslationTable[i].NameMirilio = "TURQUOISE";
			ColourTranslationTable[i].ValueMirilio = 41.ToString();
			ColourTranslationTable[i].HexVal = "9cceff";
			ColourTranslationTable[i].R = 156;
			ColourTranslationTable[i].G = 206;
			ColourTranslationTable[i].B = 255;
			//'MEDIUM_TURQUOISE
			i = 42;
			ColourTranslationTable[i].NameMirilio = "MEDIUM_TURQUOISE";
			ColourTranslationTable[i].ValueMirilio = 42.ToString();
			ColourTranslationTable[i].HexVal = "70dbdb";
			ColourTranslationTable[i].R = 112;
			ColourTranslationTable[i].G = 219;
			ColourTranslationTable[i].B = 219;
			//'SLATE_BLUE
			i = 43;
			ColourTranslationTable[i].NameMirilio = "SLATE_BLUE";
			ColourTranslationTable[i].ValueMirilio = 43.ToString();
			ColourTranslationTable[i].HexVal = "007fff";
			ColourTranslationTable[i].R = 0;
			ColourTranslationTable[i].G = 127;
			ColourTranslationTable[i].B = 255;
			//'DARK_TURQUOISE
			i = 44;
			ColourTranslationTable[i].NameMirilio = "DARK_TURQUOISE";
			ColourTranslationTable[i].ValueMirilio = 44.ToString();
			ColourTranslationTable[i].HexVal = "7093db";
			ColourTranslationTable[i].R = 112;
			ColourTranslationTable[i].G = 147;
			ColourTranslationTable[i].B = 219;
			//'MEDIUM_ORCHID
			i = 45;
			ColourTranslationTable[i].NameMirilio = "MEDIUM_ORCHID";
			ColourTranslationTable[i].ValueMirilio = 45.ToString();
			ColourTranslationTable[i].HexVal = "9370db";
			ColourTranslationTable[i].R = 147;
			ColourTranslationTable[i].G = 112;
			ColourTranslationTable[i].B = 219;
			//'DARK_ORCHID
			i = 46;
			ColourTranslationTable[i].NameMirilio = "DARK_ORCHID";
			ColourTranslationTable[i].ValueMirilio = 46.ToString();
			ColourTranslationTable[i].HexVal = "9932cc";
			ColourTranslationTable[i].R = 153;
			ColourTranslationTable[i].G = 50;
			ColourTranslationTable[i].B = 204;
			//'NAVY
			i = 47;
			ColourTranslationTable[i].NameMirilio = "NAVY";
			ColourTranslationTable[i].ValueMirilio = 47.ToString();
			ColourTranslationTable[i].HexVal = "23238e";
			ColourTranslationTable[i].R = 35;
			ColourTranslationTable[i].G = 35;
			ColourTranslationTable[i].B = 142;
			//'THISTLE
			i = 48;
			ColourTranslationTable[i].NameMirilio = "THISTLE";
			ColourTranslationTable[i].ValueMirilio = 48.ToString();
			ColourTranslationTable[i].HexVal = "dbbfdb";
			ColourTranslationTable[i].R = 219;
			ColourTranslationTable[i].G = 191;
			ColourTranslationTable[i].B = 219;
			//'PLUM
			i = 49;
			ColourTranslationTable[i].NameMirilio = "PLUM";
			ColourTranslationTable[i].ValueMirilio = 49.ToString();
			ColourTranslationTable[i].HexVal = "eaadea";
			ColourTranslationTable[i].R = 234;
			ColourTranslationTable[i].G = 173;
			ColourTranslationTable[i].B = 234;
			//'ORCHID
			i = 50;
			ColourTranslationTable[i].NameMirilio = "ORCHID";
			ColourTranslationTable[i].ValueMirilio = 50.ToString();
			ColourTranslationTable[i].HexVal = "db70db";
			ColourTranslationTable[i].R = 219;
			ColourTranslationTable[i].G = 112;
			ColourTranslationTable[i].B = 219;
			//'BLUE_VIOLET
			i = 51;
			ColourTranslationTable[i].NameMirilio = "BLUE_VIOLET";
			ColourTranslationTable[i].ValueMirilio = 51.ToString();
			ColourTranslationTable[i].HexVal = "9f5f9f";
			ColourTranslationTable[i].R = 159;
			ColourTranslationTable[i].G = 95;
			ColourTranslationTable[i].B = 159;
			//'MEDIUM_VIOLET_RED
			i = 52;
			ColourTranslationTable[i].NameMirilio = "MEDIUM_VIOLET_RED";
			ColourTranslationTable[i].ValueMirilio = 52.ToString();
			ColourTranslationTable[i].HexVal = "db7093";
			ColourTranslationTable[i].R = 219;
			ColourTranslationTable[i].G = 112;
			ColourTranslationTable[i].B = 147;
			//'VIOLET_RED
			i = 53;
			ColourTranslationTable[i].NameMirilio = "VIOLET_RED";
			ColourTranslationTable[i].ValueMirilio = 53.ToString();
			ColourTranslationTable[i].HexVal = "cc3299";
			ColourTranslationTable[i].R = 204;
			ColourTranslationTable[i].G = 50;
			ColourTranslationTable[i].B = 153;
			//'DARK_SLATE_BLUE
			i = 54;
			ColourTranslationTable[i].NameMirilio = "DARK_SLATE_BLUE";
			ColourTranslationTable[i].ValueMirilio = 54.ToString();
			ColourTranslationTable[i].HexVal = "6b238e";
			ColourTranslationTable[i].R = 107;
			ColourTranslationTable[i].G = 35;
			ColourTranslationTable[i].B = 142;
			//'VIOLET
			i = 55;
			ColourTranslationTable[i].NameMirilio = "VIOLET";
			ColourTranslationTable[i].ValueMirilio = 55.ToString();
			ColourTranslationTable[i].HexVal = "4f2f4f";
			ColourTranslationTable[i].R = 79;
			ColourTranslationTable[i].G = 47;
			ColourTranslationTable[i].B = 79;
			//'PINK
			i = 56;
			ColourTranslationTable[i].NameMirilio = "PINK";
			ColourTranslationTable[i].ValueMirilio = 56.ToString();
			ColourTranslationTable[i].HexVal = "bc8f8f";
			ColourTranslationTable[i].R = 188;
			ColourTranslationTable[i].G = 143;
			ColourTranslationTable[i].B = 143;
			//'TANNED
			i = 57;
			ColourTranslationTable[i].NameMirilio = "TANNED";
			ColourTranslationTable[i].ValueMirilio = 57.ToString();
			ColourTranslationTable[i].HexVal = "d99370";
			ColourTranslationTable[i].R = 217;
			ColourTranslationTable[i].G = 147;
			ColourTranslationTable[i].B = 112;
			//'GOLD
			i = 58;
			ColourTranslationTable[i].NameMirilio = "GOLD";
			ColourTranslationTable[i].ValueMirilio = 58.ToString();
			ColourTranslationTable[i].HexVal = "cc7f32";
			ColourTranslationTable[i].R = 204;
			ColourTranslationTable[i].G = 127;
			ColourTranslationTable[i].B = 50;
			//'ORANGE
			i = 59;
			ColourTranslationTable[i].NameMirilio = "ORANGE";
			ColourTranslationTable[i].ValueMirilio = 59.ToString();
			// The row used in the worked examples: RGB text "&hff7f00", BGR text "&h007fff" (equal
			// to SLATE_BLUE's RGB text at 43), number 32767, comma text "255,127,0,".
			ColourTranslationTable[i].HexVal = "ff7f00";
			ColourTranslationTable[i].R = 255;
			ColourTranslationTable[i].G = 127;
			ColourTranslationTable[i].B = 0;
			//'CORAL
			i = 60;
			ColourTranslationTable[i].NameMirilio = "CORAL";
			ColourTranslationTable[i].ValueMirilio = 60.ToString();
			ColourTranslationTable[i].HexVal = "cc3232";
			ColourTranslationTable[i].R = 204;
			ColourTranslationTable[i].G = 50;
			ColourTranslationTable[i].B = 50;
			//'BROWN
			i = 61;
			ColourTranslationTable[i].NameMirilio = "BROWN";
			ColourTranslationTable[i].ValueMirilio = 61.ToString();
			// 165 and 42 are hex a5 and 2a; the comma text is "165,42,42,".
			ColourTranslationTable[i].HexVal = "a52a2a";
			ColourTranslationTable[i].R = 165;
			ColourTranslationTable[i].G = 42;
			ColourTranslationTable[i].B = 42;
			//'MAROON
			i = 62;
			ColourTranslationTable[i].NameMirilio = "MAROON";
			ColourTranslationTable[i].ValueMirilio = 62.ToString();
			ColourTranslationTable[i].HexVal = "8e236b";
			ColourTranslationTable[i].R = 142;
			ColourTranslationTable[i].G = 35;
			ColourTranslationTable[i].B = 107;
			//'INDIAN_RED
			i = 63;
			ColourTranslationTable[i].NameMirilio = "INDIAN_RED";
			ColourTranslationTable[i].ValueMirilio = 63.ToString();
			// 16 per channel is hex 10; the numeric method gives 255 + 16*256 + 16*65536 =
			// 1052927.
			ColourTranslationTable[i].HexVal = "ff1010";
			ColourTranslationTable[i].R = 255;
			ColourTranslationTable[i].G = 16;
			ColourTranslationTable[i].B = 16;
			//'DEEP_PINK
			i = 64;
			ColourTranslationTable[i].NameMirilio = "DEEP_PINK";
			ColourTranslationTable[i].ValueMirilio = 64.ToString();
			ColourTranslationTable[i].HexVal = "ff007f";
			ColourTranslationTable[i].R = 255;
			ColourTranslationTable[i].G = 0;
			ColourTranslationTable[i].B = 127;
			//'SIENNA
			i = 65;
			ColourTranslationTable[i].NameMirilio = "SIENNA";
			ColourTranslationTable[i].ValueMirilio = 65.ToString();
			ColourTranslationTable[i].HexVal = "8e6b23";
			ColourTranslationTable[i].R = 142;
			ColourTranslationTable[i].G = 107;
			ColourTranslationTable[i].B = 35;
			//'FIREBRICK
			i = 66;
			ColourTranslationTable[i].NameMirilio = "FIREBRICK";
			ColourTranslationTable[i].ValueMirilio = 66.ToString();
			ColourTranslationTable[i].HexVal = "8e2323";
			ColourTranslationTable[i].R = 142;
			ColourTranslationTable[i].G = 35;
			ColourTranslationTable[i].B = 35;
			//'SALMON
			i = 67;
			ColourTranslationTable[i].NameMirilio = "SALMON";
			ColourTranslationTable[i].ValueMirilio = 67.ToString();
			ColourTranslationTable[i].HexVal = "6f4242";
			ColourTranslationTable[i].R = 111;
			ColourTranslationTable[i].G = 66;
			ColourTranslationTable[i].B = 66;
			//'LIGHT_GREY
			i = 68;
			// The fallback row for both hex methods; its three equal pairs are why the BGR method
			// can return it without swapping. A row with unequal pairs here would make that
			// fallback come out in RGB order.
			ColourTranslationTable[i].NameMirilio = "LIGHT_GREY";
			ColourTranslationTable[i].ValueMirilio = 68.ToString();
			ColourTranslationTable[i].HexVal = "c0c0c0";
			ColourTranslationTable[i].R = 192;
			ColourTranslationTable[i].G = 192;
			ColourTranslationTable[i].B = 192;
			//'GREY
			i = 69;
			ColourTranslationTable[i].NameMirilio = "GREY";
			ColourTranslationTable[i].ValueMirilio = 69.ToString();
			ColourTranslationTable[i].HexVal = "a8a8a8";
			ColourTranslationTable[i].R = 168;
			ColourTranslationTable[i].G = 168;
			ColourTranslationTable[i].B = 168;
			//'DIM_GREY
			i = 70;
			ColourTranslationTable[i].NameMirilio = "DIM_GREY";
			ColourTranslationTable[i].ValueMirilio = 70.ToString();
			ColourTranslationTable[i].HexVal = "545454";
			ColourTranslationTable[i].R = 84;
			ColourTranslationTable[i].G = 84;
			ColourTranslationTable[i].B = 84;
			//'DARK_SLATE_GREY
			i = 71;
			// The last row; 71 is the upper bound tested by the hex methods and the reason the
			// array is declared with 72 slots.
			ColourTranslationTable[i].NameMirilio = "DARK_SLATE_GREY";
			ColourTranslationTable[i].ValueMirilio = 71.ToString();
			ColourTranslationTable[i].HexVal = "2f4f4f";
			ColourTranslationTable[i].R = 47;
			ColourTranslationTable[i].G = 79;
			ColourTranslationTable[i].B = 79;
		}
	}
}

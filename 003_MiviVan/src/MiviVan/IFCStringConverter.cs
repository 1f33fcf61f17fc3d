/*
 * Converts between .NET strings and an escaped ASCII text form, in both directions. Encode doubles
 * apostrophes and backslashes. It writes characters from ISO-8859-1 to -9 as \S\ escapes after a
 * \P?\ page switch, and puts anything else in hex runs between \X2\ and \X0\. Decode reads such
 * text back. Both walk a char array with a manual index that each escape handler advances itself.
 * Encode carries the current page and any pending open or close markers from one character to the
 * next, and Decode keeps the decoder chosen by the last \P escape.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MiviVan
{
	public static class IfcStringConverter
	{
		private const string codePage = "ABCDEFGHI";

		/// <summary>
		/// Returns null for null. Returns the input unchanged if any character lies outside 32..126
		/// or if any step throws, for example an escape cut off at the end or a non-hex digit after
		/// \X.
		/// </summary>
		public static string Decode( string s )
		{
			if( s == null )
				return null;
			string result = "";
			try
			{
				var latin1 = Encoding.GetEncoding( "iso-8859-1" );
				Decoder decoder = null;
				var usingDecoder = false;

				var chars = s.ToCharArray();

				int ic;
				// i starts at -1 and is incremented at the top of each pass, so a handler that
				// consumes extra characters must leave i on the last one it used.
				int i = -1;
				while( i < chars.Length - 1 )
				{
					i++;
					ic = chars[ i ];
					if( ic < 32 || ic > 126 )
						return s;

					// An apostrophe emits one apostrophe and skips the next character, so the pair
					// '' becomes '.
					if( chars[ i ] == '\'' )
					{
						result += "'";  //  double apostroph becomes single apostroph
						i++;
						continue;
					}

					if( chars[ i ] != '\\' )
					{
						result += chars[ i ];
						continue;
					}

					// Steps onto the escape letter; a lone trailing backslash makes this index
					// throw, and the catch returns the input.
					i++;
					if( chars[ i ] == '\\' )
					{
						result += "\\";
						continue;
					}
					if( chars[ i ] == 'S' )   //  shift to iso-8859(1-9) and decode the following character
					{
						// Skips the backslash closing \S\, then adds 128 to the next character:
						// \S\D gives 68 + 128 = 196, which is U+00C4 without a \P escape, or is
						// run through the chosen ISO-8859 decoder after one.
						i++;
						result += ( usingDecoder )
                            ? decoder.Decode( ( char )( chars[ ++i ] + 128 ) )
                            : ( ( char )( chars[ ++i ] + 128 ) ).ToString();
						continue;
					}
					if( chars[ i ] == 'P' )   //  use following codepage for decoding:  ISO-8859-"code page index + 1"
					{
						i++;
						var cp = codePage.IndexOf( chars[ i ] ) + 1;
						decoder = Encoding.GetEncoding( "ISO-8859-" + cp ).GetDecoder();
						usingDecoder = true;
						// Skips the backslash that closes \P?\.
						i++;
						continue;
					}
					if( chars[ i ] == 'X' )
					{
						i++;

						if( chars[ i ] == '\\' )    //  one byte extended character - the encoding is the number in hex
						{
							// Reads the two hex digits after \X\, so \X\C4 gives byte 0xC4,
							// Latin-1 U+00C4; i ends on the second digit.
							byte[] data = GetBytes( chars, 1, ref i );
							result += latin1.GetString( data );
						}
						else if( chars[ i ] == '2' )    //  two byte extended character, UTF16BE?
						{
							i++;
							// Four hex digits per character, repeated until the next character is
							// the backslash that opens \X0\.
							do
							{
								byte[] data = GetBytes( chars, 2, ref i );
								result += Encoding.BigEndianUnicode.GetString( data );
							} while( chars[ i + 1 ] != '\\' );
							// i is on the last hex digit; adding 4 reaches the final backslash of
							// \X0\, and the loop's increment moves past it.
							i += 4;
						}
						else if( chars[ i ] == '4' )    //  four byte extended character, UTF32
						{
							i++;
							do
							{
								byte[] data = GetBytes( chars, 4, ref i );
								// Big-endian UTF-32 with no byte order mark, eight hex digits per
								// character.
								result += new UTF32Encoding( true, false ).GetString( data );
							} while( chars[ i + 1 ] != '\\' );
							i += 4;
						}
						continue;
					}
				}
			}
			catch
			{
				return s;
			}
			return result;
		}

		/// <summary>
		/// Pre-increments index, so it must start just before the first digit and ends on the last
		/// digit read; each byte takes two hex digits.
		/// </summary>
		private static byte[] GetBytes( char[] characterArray, int count, ref int index )
		{
			var data = new List<byte>();
			for( int i = 0; i < count; i++ )
			{
				string hex = characterArray[ ++index ].ToString() + characterArray[ ++index ].ToString();
				data.Add( Convert.ToByte( hex, 16 ) );
			}
			return data.ToArray();
		}

		private static string Decode( this Decoder decoder, char c )
		{
			byte[] bytes = new byte[] { ( byte )c };
			char[] chars = new char[ bytes.Length ];
			decoder.GetChars( bytes, 0, bytes.Length, chars, 0 );
			return new String( chars );
		}

		/// <summary>
		/// A character counts as encodable only if it comes back unchanged from a round trip, so a
		/// replacement produced for an unmappable character is rejected.
		/// </summary>
		private static bool CanEncode( this Encoding encoder, char c )
		{
			byte[] bytes = encoder.GetBytes( new char[] { c } );
			if( bytes != null && bytes.Length > 0 )
			{
				var s = encoder.GetString( bytes );
				if( s.Length == 1 && s[ 0 ] == c )
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null for null. codePage is 1..9 for an ISO-8859 page and 11 inside an \X2\ run.
		/// code holds a switch marker still to be written, and highCode holds the \X0\ that closes
		/// an open run.
		/// </summary>
		public static string Encode( string s )
		{
			if( s == null )
				return null;

			Encoding latin1 = Encoding.GetEncoding( "ISO-8859-1" );
			Encoding latin2 = Encoding.GetEncoding( "ISO-8859-2" );
			Encoding latin3 = Encoding.GetEncoding( "ISO-8859-3" );
			Encoding latin4 = Encoding.GetEncoding( "ISO-8859-4" );
			Encoding latin5 = Encoding.GetEncoding( "ISO-8859-5" );
			Encoding latin6 = Encoding.GetEncoding( "ISO-8859-6" );
			Encoding latin7 = Encoding.GetEncoding( "ISO-8859-7" );
			Encoding latin8 = Encoding.GetEncoding( "ISO-8859-8" );
			Encoding latin9 = Encoding.GetEncoding( "ISO-8859-9" );

			Encoding twoByteEncoder = Encoding.GetEncoding( "UTF-16BE" );

			var latin1Decoder = latin1.GetDecoder();

			var encoder = latin1;
			int codePage = 1;
			var code = "";
			var highCode = "";
			bool couldNotEncode;
			var result = "";

			var chars = s.ToCharArray();

			int i = -1;
			while( i < chars.Length - 1 )
			{
				couldNotEncode = false;
				i++;
				int iCharacter = ( int )chars[ i ];

				if( iCharacter > 65535 )
				{
					if( codePage == 12 )
						code = "";
					else
					{
						codePage = 12;
						result += highCode;
						code += "\\X4\\";
						highCode = "\\X0\\";
					}
					result += code;
					result += String.Format( "{0:X8}", iCharacter );
					i++;
					continue;
				}

				//  Apostroph requires doubling
				if( chars[ i ] == '\'' )
				{
					result += "''";
					continue;
				}

				//  Slash requires doubling
				if( chars[ i ] == '\\' )
				{
					result += "\\\\";
					continue;
				}

				// Outside a hex run the current page is tried first. Otherwise pages 1 to 9 are
				// tried in order, and the first that fits becomes current after any open run is
				// closed.
				try
				{
					char[] ca = new char[] { chars[ i ] };
					if( codePage <= 9 && encoder.CanEncode( ca[ 0 ] ) )
						code = "";
					else if( latin1.CanEncode( ca[ 0 ] ) )
					{
						codePage = 1;
						result += highCode;
						// The page marker stays pending in code and is written only just before
						// the next \S\ escape.
						code = "\\PA\\";
						highCode = "";
						encoder = latin1;
					}
					else if( latin2.CanEncode( ca[ 0 ] ) )
					{
						codePage = 2;
						result += highCode;
						code = "\\PB\\";
						highCode = "";
						encoder = latin2;
					}
					else if( latin3.CanEncode( ca[ 0 ] ) )
					{
						codePage = 3;
						result += highCode;
						code = "\\PC\\";
						highCode = "";
						encoder = latin3;
					}
					else if( latin4.CanEncode( ca[ 0 ] ) )
					{
						codePage = 4;
						result += highCode;
						code = "\\PD\\";
						highCode = "";
						encoder = latin4;
					}
					else if( latin5.CanEncode( ca[ 0 ] ) )
					{
						codePage = 5;
						result += highCode;
						code = "\\PE\\";
						highCode = "";
						encoder = latin5;
					}
					else if( latin6.CanEncode( ca[ 0 ] ) )
					{
						codePage = 6;
						result += highCode;
						code = "\\PF\\";
						highCode = "";
						encoder = latin6;
					}
					else if( latin7.CanEncode( ca[ 0 ] ) )
					{
						codePage = 7;
						result += highCode;
						code = "\\PG\\";
						highCode = "";
						encoder = latin7;
					}
					else if( latin8.CanEncode( ca[ 0 ] ) )
					{
						codePage = 8;
						result += highCode;
						code = "\\PH\\";
						highCode = "";
						encoder = latin8;
					}
					else if( latin9.CanEncode( ca[ 0 ] ) )
					{
						codePage = 9;
						result += highCode;
						code = "\\PI\\";
						highCode = "";
						encoder = latin9;
					}
					else
						couldNotEncode = true;

					// Printable ASCII is written as is. Values 160..254 become \S\ plus the
					// character 128 lower, so U+00C4 (196) under page 1 becomes \S\D. Other values
					// fall through to a hex run.
					if( !couldNotEncode && codePage <= 9 )
					{
						var ii = ( int )ca[ 0 ];
						if( ii >= 31 && ii <= 126 )
							result += ca[ 0 ];
						else if( ii >= 160 && ii <= 254 )
						{
							ii = ii - 128;
							result += code + "\\S\\" + latin1Decoder.Decode( ( char )ii );
						}
						else
							couldNotEncode = true;
					}
					// Opening a run writes any pending close marker, then \X2\. While the run
					// stays open, each further character only adds its hex digits.
					if( couldNotEncode )
					{
						if( codePage == 11 )
							code = "";
						else
						{
							codePage = 11;
							result += highCode;
							code += "\\X2\\";
							highCode = "\\X0\\";
							encoder = twoByteEncoder;
						}
						var bytes = encoder.GetBytes( ca[ 0 ].ToString() );
						result += code;
						// Each UTF-16BE byte is written as two uppercase hex digits, so U+4E2D
						// gives 4E2D.
						foreach( sbyte b in bytes )
							result += String.Format( "{0:X2}", b );
					}
				}
				catch
				{
					// A character that makes an encoding call throw is written as an asterisk.
					result += "*";
				}
			}

			// Closes a run still open at the end, so U+4E2D alone encodes as \X2\4E2D\X0\.
			result += highCode;
			return result;
		}
	}
}

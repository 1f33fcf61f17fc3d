/*
 * Converts numeric property values between their stored internal unit and display text that
 * carries unit names. UnitConverter holds the shared logic. ConvertFrom splits text on ';' and
 * uses Parse, which evaluates simple + - * / expressions and trailing unit names. Convert rescales
 * values with per-unit factors, and ConvertTo formats them back through FormatValue. Subclasses
 * supply the unit name list, the factor table and the internal unit, and their constructors set
 * outUnit as the display unit. LengthConverter adds a feet-inch mode that reads and prints text
 * such as 3' 3 3/8".
 */
using System.Globalization;
using System.Collections.Generic;
using System.Reflection;
using System;
using System.Linq;
using System.Web.UI;

namespace Apex
{
	internal class UnitConverter : ApexConverter
	{
		/// <summary>
		/// Index into the subclass unit list. It is used for display, and as the unit of any input
		/// that names no unit.
		/// </summary>
		protected int outUnit;
		/// <summary>
		/// Read as a STYLE value. Left at 0 it means Standard, so units get a leading space and
		/// separators a trailing space.
		/// </summary>
		protected int outStyle;
		protected UNIT unitType;
		/// <summary>
		/// Fixed once in the constructor from outStyle at that moment; later changes to outStyle do
		/// not update it.
		/// </summary>
		protected string separator;

		private enum STYLE
		{ 
			Standard,
			NoUnit,
			Compressed 
		};

		private const string SepChar = ";";
		/// <summary>
		/// Prints up to five decimals with no trailing zeros, and zero prints as 0. The explicit
		/// '-' in the second section supplies the sign, because a custom negative section prints
		/// none by itself.
		/// </summary>
		private const string DefaultFormat = "0.#####;-0.#####;0.#####";

		// Construct a unit converter
		public UnitConverter()
		{
			separator = ApplySeparatorStyle(SepChar);
		}

		// Get a string representation of the unit
		protected string GetUnitString(int unit)
		{
			// Names are indexed by unit number and an index past the end yields an empty name. A
			// trailing ¦ adds an empty last entry, so in LengthConverter unit 6 (FeetInch16) has
			// no name.
			string[] unitStrings = GetUnitStrings().Split(new char[] { '¦' }); 
			if (unit > unitStrings.Length - 1)
				return string.Empty;
			return unitStrings[unit];
		}

		// Convert a value from unit fromUnit to toUnit
		protected double Convert(double value, int fromUnit, int toUnit)
		{
			// A factor is how many of that unit equal one unit of factor 1. In LengthConverter, 2
			// m to mm is 2 × 1 / 0.001 = 2000.
			return value * GetUnitFactor(toUnit) / GetUnitFactor(fromUnit);
		}

		// Format a value + unit
		protected string FormatValue(double value, string format, string unit)
		{
			// Values are stored in the internal unit and shown in outUnit. The unit text is
			// appended as given, already styled by the caller.
			return Convert(value, GetInternalUnit(), outUnit).ToString(format) + unit;
		}

		// Format two values
		protected string FormatValue(double v1, double v2, string format, string unit)
		{
			// Only the last value carries the unit, e.g. "10; 20 mm".
			return FormatValue(v1, format, string.Empty) + separator +
				   FormatValue(v2, format, unit);
		}

		// Format three values
		protected string FormatValue(double v1, double v2, double v3, string format, string unit)
		{ 
			return FormatValue(v1, format, string.Empty) + separator +
				   FormatValue(v2, format, string.Empty) + separator +
				   FormatValue(v3, format, unit);
		}

		// Convert double array values to Vector2
		private Vector2 ConvertToVector2(double[] values)
		{
			return new Vector2((float)values[0], (float)values[1]);
		}

		// Convert double array values to Vector3
		private Vector3 ConvertToVector3(double[] values)
		{
			return new Vector3((float)values[0], (float)values[1], (float)values[2]);
		}

		// Parse a double value in the current internal unit.
		// Basic calculations +-/* are supported.
		protected double Parse(string s)
		{
			s = s.Trim();
			// Operators are tried in the order + - * /, and each is split at its last occurrence.
			// So + and - bind loosest and chains evaluate left to right: "10-2-3" becomes
			// Parse("10-2") - 3 = 5, and "1+2*3" becomes 1 + Parse("2*3") = 7.
			foreach (char sign in "+-*/".ToCharArray())
			{
				string[] split = SplitSign(s, sign);
				if (IsValidSign(split, sign))
				{ 
					// SplitSign returns either two parts or none; none means this operator cannot
					// split the text here.
					if (split.Length > 0)
					{
						double value1 = Parse(split[0]);
						double value2 = Parse(split[1]);
						switch (sign)
						{
							case '+': return value1 + value2;
							case '-': return value1 - value2;
							case '*': return value1 * value2;
							case '/': return value1 / value2;
						}
					}
				}
			}

			// Text without a recognised unit is taken to be in outUnit. In LengthConverter "25"
			// means 25 mm, and "2.5 cm" also becomes 25 mm.
			int inUnit = GetUnit(ref s);
			if (inUnit < 0)
				inUnit = outUnit;
			// A fully parenthesised operand is unwrapped and parsed again. Otherwise the number is
			// read with Double.Parse under the current culture and rescaled to the internal unit.
			return s.StartsWith("(") && s.EndsWith(")") ? Parse(s.Remove(0, 1).Remove(s.Length - 2)) : Convert(Double.Parse(s.ToString()), inUnit, GetInternalUnit());
		}

		private bool IsValidSign(string[]split,char sign )
		{ 
			// A slash is not division when a unit name only appears across it, such as kN/cm² in
			// StressConverter. "5kN/cm²" splits into "5kN" and "cm²", and neither part contains
			// that name but the joined text does. So this returns false and the text is read as a
			// value with a unit.
			if(sign == '/' && split.Length > 0)
			{
				foreach(string unit in GetUnitStrings().Split("¦".ToCharArray()) )
				{
					if((split[0].Contains(unit) || split[1].Contains(unit)) == false &&
						((split[0]+sign.ToString()+split[1]).Contains(unit)))
						 return false;
				}
			 }
			return true;
		}

		private string[] SplitSign(string s,char sign)
		{ 
			List<string> list = new List<string>();
			// Only an operator after the first character can split, so a leading minus stays part
			// of the number, as in "-5".
			int i = s.LastIndexOf(sign);
			if (i > 0)
			{
				list.Add(s.Substring(0, i).Trim());
				list.Add(s.Substring(i + 1).Trim());
				// Without any parentheses the split always stands.
				if(s.Contains("(") == false && s.Contains(")") == false)
					return list.ToArray();

				foreach (string item in list)
				{
					int number1 = 0;
					int number2 = 0;
					foreach (char ch in item.ToCharArray())
					{
						if (ch == '(')
							number1 += 1;
						if (ch == ')')
							number2 += 1;
					}
					// Each part must hold as many '(' as ')'; otherwise the operator lies inside
					// parentheses and the list is emptied. For "(1+2)*3" the '+' split is
					// rejected, while the '*' split gives "(1+2)" and "3".
					if(number1 != number2)
					{ 
						list.Clear();
						break;
					}
				}
			 }
			return  list.ToArray();

		}

		// Parse the unit stored in the string unit.
		// Upon success return string and unit will be the remainder string without the unit.
		protected int GetUnit(ref string s)
		{
			int index = -1;

			// Walks back from the end over characters that are neither digits nor ')', so index
			// marks the start of the trailing unit text. "25 cm" gives index 2 and unit "cm".
			for (int i = s.Length-1; i >= 0; i--)
			{
				if (Char.IsDigit(s[i]) || s[i]==')')
				{
					break;
				}

				index = i;
			}
				
			if (index >= 0)
			{
				string unit = s.Substring(index).Trim();
				string[] unitStrings = GetUnitStrings().Split("¦".ToCharArray());
				for (int i = 0; i < unitStrings.Length; i++)
				{
					// The match ignores case under the current culture, the first match wins, and
					// the unit is cut off s. If no name matches, s is left as it was and -1 is
					// returned.
					if (unit.Equals(unitStrings[i],StringComparison.CurrentCultureIgnoreCase))
					{
						s = s.Remove(index).Trim();
						return i;
					}
				}
			}
			return -1;
		}

		// Parse a ';' separated list of double values.
		// Returns an enumerable with all parsed values.
		private IEnumerable<double> ParseDoubles(string s)
		{
			// Each ';'-separated part is parsed on its own, lazily, as the result is enumerated.
			string[] values = s.Split(SepChar.ToCharArray());
			for (int i = 0; i < values.Length; i++)
				yield return Parse(values[i]);
		}

		// Get the unit in which all values are internally stored.
		protected virtual int GetInternalUnit()
		{
			// These three defaults are for a converter without units; the subclasses here that
			// have units override all three.
			return -1;
		}

		// Get a ¦ separated list of unit names.
		protected virtual string GetUnitStrings()
		{
			return string.Empty;
		}

		// Get the unit factor for an unit
		protected virtual double GetUnitFactor(int unit)
		{
			return 1;
		}

		// Apply the active unit style (including a leading space).
		protected string ApplyUnitStyle(string unit)
		{
			// A null or empty unit is returned as it is, so unitless values get no trailing space.
			if (string.IsNullOrEmpty(unit))
				return unit;

			switch ((STYLE)outStyle)
			{
				case STYLE.NoUnit: return string.Empty;
				case STYLE.Standard: return " " + unit;
				case STYLE.Compressed: return unit;
			}
			return " " + unit;
		}

		// Apply the active unit style to a separator.
		protected string ApplySeparatorStyle(string separator)
		{
			switch ((STYLE)outStyle)
			{
				case STYLE.Standard: return separator + " ";
				case STYLE.Compressed: return separator;
			}
			return separator + " ";
		}

		protected enum UNIT { Length = 13, Angle = 14 }

		#region FloatFieldDescriptor
		/// <summary>
		/// Keeps the wrapped descriptor's component and property types, but reads and writes a
		/// field through reflection. It reports the enclosing UnitConverter as its converter, is
		/// always writable, and is never reset or serialised.
		/// </summary>
		private class FloatFieldDescriptor : System.ComponentModel.PropertyDescriptor
		{
			private System.ComponentModel.PropertyDescriptor pd;
			private FieldInfo field;
			private UnitConverter conv;

			internal FloatFieldDescriptor(System.ComponentModel.PropertyDescriptor pd, FieldInfo field, UnitConverter conv)
				: base(pd)
			{
				this.pd = pd;
				this.field = field;
				this.conv = conv;
			}

			public override Type ComponentType { get { return pd.ComponentType; } }
			public override System.ComponentModel.TypeConverter Converter { get { return conv; } }					

			public override object GetValue(object component)
			{
				return field.GetValue(component);
			}

			public override void SetValue(object component, object value)
			{
				field.SetValue(component, value);
			}

			public override bool IsReadOnly { get { return false; } }
			public override Type PropertyType { get { return pd.PropertyType; } }
			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) { }
			public override bool ShouldSerializeValue(object component) { return false; }
		}
		#endregion

		#region Overrides of NodeConverter
		public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			// Sub-properties are reported as supported only for non-primitive property types, such
			// as Vector2 and Vector3.
			return !context.PropertyDescriptor.PropertyType.IsPrimitive;
		}

		public override System.ComponentModel.PropertyDescriptorCollection GetProperties(
			System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes)
		{
			System.Attribute attrib = context.PropertyDescriptor.Attributes[typeof(ApexResourceAttribute)];
			if (attrib != null)
			{
				int id = ((ApexResourceAttribute)attrib).ID;
			}
			return null;
		}

		public override int Invoke(Object obj, System.ComponentModel.PropertyDescriptor pd, MSG cmd, object ip, object param)
		{
			return 0;
		}
		#endregion

		#region Overrides of ApexConverter
		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
			CultureInfo culture, object value)
		{
			// The input may already be a double array (LengthConverter passes one in feet-inch
			// mode). Otherwise it is text, which is split on ';' and parsed to internal-unit
			// doubles.
			double[] values = value as double[];
			if (values == null)
				values = ParseDoubles(value.ToString()).ToArray();

			// The target type comes from the property being edited. Vector2 and Vector3 need at
			// least two and three values. Scalar types use only the first value, and an unmatched
			// type gets the input back as a string.
			Type type = context.PropertyDescriptor.PropertyType;
			if (type == typeof(Vector2))
				return ConvertToVector2(values);
			else if (type == typeof(Vector3))
				return ConvertToVector3(values);
			else if (type == typeof(float))
				return float.Parse(values[0].ToString());
			else if (type == typeof(double))
				return double.Parse(values[0].ToString());
			else if (type == typeof(float))
				return float.Parse(values[0].ToString());
			else if (type == typeof(int))
				return int.Parse(values[0].ToString());
			else if (type == typeof(short))
				return short.Parse(values[0].ToString());
			return value.ToString();
		}

		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
			CultureInfo culture, object value, Type destinationType)
		{
			// The unit shown is that of outUnit after styling, e.g. " mm" for LengthConverter in
			// Standard style.
			string unit = ApplyUnitStyle(GetUnitString(outUnit));
			string format = DefaultFormat;
			try
			{
				// short and int take the same double path, so an int 1500 in LengthConverter shows
				// as "1500 mm".
				if (value is double ||
					value is short ||
					value is int)
				{
					return FormatValue(System.Convert.ToDouble(value), format, unit);
				}
				if (value is float)
				{
					return FormatValue((Double)(float)value, format, unit);
				}
				if (value is Vector2)
				{
					return FormatValue(((Vector2)value).X, ((Vector2)value).Y, format, unit);
				}
				if (value is Vector3)
				{
					return FormatValue(((Vector3)value).X,
						((Vector3)value).Y,
						((Vector3)value).Z, format, unit);
				}
			}
			catch { }
			// Any failure while formatting, and any type not handled above, falls back to the
			// value's own text plus the unit; null gives "0" plus the unit.
			return ((value == null) ? "0" : value.ToString()) + unit;
		}
		#endregion
	}

	// mass
	internal class MassConverter : UnitConverter
	{
		/// <summary>
		/// Unit names and factors are not overridden here, so the base defaults apply.
		/// </summary>
		private enum MASS { Kilogram = 0, Pound }
	}

	// scale
	internal class ScaleConverter : UnitConverter
	{
		private enum SCALE { Standard = 0, Percent };
		/// <summary>
		/// The first name is empty, so plain numbers map to Standard and "%" to Percent.
		/// </summary>
		private static string unitStrings = "¦%";

		public ScaleConverter()
			: base()
		{
			// The internal and display unit is the plain factor (1), and percent uses a factor of
			// 100. For example, entering "50%" stores 0.5.
			outUnit = (int)SCALE.Standard;
		}
		protected override int GetInternalUnit() { return (int)SCALE.Standard; }
		protected override string GetUnitStrings() { return unitStrings; }
		protected override double GetUnitFactor(int unit)
		{
			switch ((SCALE)unit)
			{
				default:
				case SCALE.Standard: return 1f;
				case SCALE.Percent: return 100;
			}
		}
	}

	// stress
	internal class StressConverter : UnitConverter
	{
		private enum STRESS { MegaPascal = 0, KNPerCM2, NPerMM2, PoundPerInch2 };
		/// <summary>
		/// Names follow the STRESS order; the trailing ¦ adds an empty fifth entry.
		/// </summary>
		private static string unitStrings = "MPa¦kN/cm²¦N/mm²¦psi¦";
		public StressConverter()
			: base()
		{
			outUnit = (int)STRESS.NPerMM2;
		}
		protected override int GetInternalUnit() { return (int)STRESS.NPerMM2; }
		protected override string GetUnitStrings() { return unitStrings; }
		/// <summary>
		/// NPerMM2 is internal and shares factor 1 with MegaPascal, so MPa input passes through
		/// unchanged. For example, 2 kN/cm² becomes 2 × 1 / 0.1 = 20 N/mm².
		/// </summary>
		protected override double GetUnitFactor(int unit)
		{
			switch ((STRESS)unit)
			{
				default:
				case STRESS.MegaPascal: return 1;
				case STRESS.KNPerCM2: return 0.1;
				case STRESS.NPerMM2: return 1.0f;
				case STRESS.PoundPerInch2: return (145);
			}
		}
	}

	// length
	internal class LengthConverter : UnitConverter
	{
		/// <summary>
		/// FeetInch16 has no name in unitStrings. It serves as a display mode and as the unit for
		/// counts of sixteenth inches.
		/// </summary>
		private enum LENGTH { Meter, Decimeter, Centimeter, Millimeter, FeetUS, InchUS, FeetInch16 }

		private static string unitStrings = "m¦dm¦cm¦mm¦ft¦in¦";

		public LengthConverter() : base()
		{
			outUnit = (int)LENGTH.Millimeter;
            unitType = UNIT.Length;
		}

		protected override int GetInternalUnit() { return (int)LENGTH.Millimeter; }
		protected override string GetUnitStrings() { return unitStrings; }
		/// <summary>
		/// Factors are units per millimetre, and any unknown index falls back to millimetres.
		/// FeetInch16's 0.62992 is 16 × the inch factor, so that unit counts sixteenths of an inch.
		/// </summary>
		protected override double GetUnitFactor(int unit)
		{
			switch ((LENGTH)unit)
			{
				default:
				case LENGTH.Millimeter: return 1f;
				case LENGTH.Meter: return 0.001;
				case LENGTH.Decimeter: return 0.01;
				case LENGTH.Centimeter: return 0.1;
				case LENGTH.InchUS: return 0.03937;
				case LENGTH.FeetUS: return 0.0032808;
                case LENGTH.FeetInch16: return 0.62992;
			}
		}

		private string ConvertToFeetInch16(double value)
		{ 
			// Example with 1000 mm: 3.2808 ft gives 3 whole feet, and the 0.2808 ft remainder is
			// 3.37 in, giving 3 whole inches. Then 0.37 × 16 = 5.9 rounds to 6 sixteenths, so the
			// text is 3' 3 3/8".
			var feet = Convert(value,GetInternalUnit(),(int)LENGTH.FeetUS);
			var inch = Convert(feet - Math.Floor(feet),(int)LENGTH.FeetUS, (int)LENGTH.InchUS);
			var inch16 = Math.Round((inch - Math.Floor(inch)) * 16);
			return ((int)feet).ToString() + "' " + ((int)inch).ToString() + ConvertTo16th(inch16)+"\"";
		}
		private string ConvertTo16th(double inch16)
		{
			// Even counts are reduced to eighths, quarters or a half; odd counts print as n/16,
			// e.g. 5 gives " 5/16".
			switch ((int)inch16)
			{
				case 0: return "";
				case 2: return " 1/8";
				case 4: return " 1/4";
				case 6: return " 3/8";
				case 8: return " 1/2";
				case 10: return " 5/8";
				case 12: return " 3/4";
				case 14: return " 7/8";
				default: return " " + ((int)inch16).ToString() + "/16";
			}
		}

		private IEnumerable<double> ParseNumbers(string s)
		{
			// Tokens are split on single spaces. Each one is converted to millimetres on its own,
			// and ParseFeetInch16 sums them.
			string[] numbers = s.Split(" ".ToCharArray());
			for (int i = 0; i < numbers.Length; i++)
			{
				string number = numbers[i];
				int feeInchUnit = GetFeetInchUnit(ref number);
				int stringUnit = GetUnit(ref number);
				// Without a ' or " mark, position decides: the first token is feet and the second
				// inches. A later token without '/' counts sixteenths, while one with '/' such as
				// 3/8 stays in inches. A recognised unit name after the number overrides all of
				// this.
				if (feeInchUnit < 0)
				{
					if (i == 0)
					{
						feeInchUnit = (int)LENGTH.FeetUS;
					}
					if (i > 0)
					{
						feeInchUnit = (int)LENGTH.InchUS;
					}

					if(i > 1 && number.Contains('/') == false)
					{
						feeInchUnit = (int)LENGTH.FeetInch16;
					}
				}
				if (stringUnit >= 0)
					feeInchUnit = (int)stringUnit;

				var num = ParseNumber(number);
				yield return Convert(num, feeInchUnit, GetInternalUnit());
			}
		}

		private int GetFeetInchUnit(ref string s)
		{
			int length = s.Length;
			// A trailing ' marks feet and a trailing " marks inches; the mark is removed before
			// the number is read.
			if (s[length - 1] == '\'')  //FEET
			{
				  s = s.Remove(length-1);
				return (int)LENGTH.FeetUS;
			}

			if (s[length - 1] == '\"')  //INCH
			{
				s = s.Remove(length-1);
				return (int)LENGTH.InchUS;
			}
			return -1;
		}

        private double ParseNumber(string s)
		{
			s = s.Trim();
			foreach (char sign in "+-*/".ToCharArray())
			{
				// Works like Parse but without units or parenthesis balancing. It splits at the
				// last operator past the first character, so "3/8" gives 3 / 8 = 0.375.
				int number = s.LastIndexOf(sign);
				if (number > 0)
				{
					double value1 = ParseNumber(s.Substring(0, number));
					double value2 = ParseNumber(s.Substring(number + 1));
					switch (sign)
					{
						case '+': return (value1 + value2);
						case '-': return value1 - value2;
						case '*': return value1 * value2;
						case '/': return value1 / value2;
					}
				}
			 }
			// A leading '(' hands the text after it to Parse, which also accepts units.
			if (s.StartsWith("("))
			{
				int brace = s.LastIndexOf(")");
				if (brace >= 0)
					return Parse(s.Substring(1,brace - 2));
			}

			return double.Parse(s);
		}

        private IEnumerable<double> ParseFeetInch16(string s)
        { 
			// Each ';' part becomes one value, the sum of its tokens in millimetres. For example,
			// 3' 3 3/8" gives 914.4 + 76.2 + 9.5 ≈ 1000.1 mm.
			string [] strings = s.Split(";".ToCharArray());
			foreach (var item in strings)
			{
				double value = 0;
				foreach (var number in  ParseNumbers(item.Trim()).ToArray())
				{
					value += number;
				}
				yield return value;
			}
        }

		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
			CultureInfo culture, object value)
		{
			// In feet-inch mode the text is turned into a double array here, which the base
			// ConvertFrom takes as already parsed.
			if (outUnit == (int)LENGTH.FeetInch16)
				value = ParseFeetInch16(value.ToString()).ToArray();

			return base.ConvertFrom(context, culture, value);
			
		}

		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
			CultureInfo culture, object value, Type destinationType)
		{
			// Only double, float, Vector2 and Vector3 values get feet-inch text; int and short
			// values, and every other mode, go to the base formatting.
			if (outUnit == (int)LENGTH.FeetInch16)
			{
				if (value is double)
					return ConvertToFeetInch16((double)value);
				else if (value is float)
					return ConvertToFeetInch16((float)value);
				else if (value is Vector2)
					return ConvertToFeetInch16(((Vector2)value).X) + this.separator+ ConvertToFeetInch16(((Vector2)value).Y);
				else  if (value is Vector3)
					return ConvertToFeetInch16(((Vector3)value).X) + this.separator + ConvertToFeetInch16(((Vector3)value).Y) + this.separator +
						ConvertToFeetInch16(((Vector3)value).Z);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
    }
	// volume
	internal class VolumeConverter : UnitConverter
	{
		private enum VOLUME { MM3 = 0, CM3, M3, Feet3 }
	}
}

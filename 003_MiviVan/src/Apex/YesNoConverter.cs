/*
 * Property-grid converter between text and bool. Converting to any destination type always gives
 * an empty string, whatever the value. Converting from text hands the string to ToBool. True and
 * false are listed as standard values, yet standard values are reported as unsupported.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows;

namespace Apex
{
    class YesNoConverter : ApexConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return false;
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return string.Empty;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The cast throws InvalidCastException for any value that is not a string or null.
            return ToBool((string)value);
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new TypeConverter.StandardValuesCollection(new bool[] { true, false });
        }
    }
}

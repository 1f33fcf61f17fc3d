/*
 * Base for the program's property type converters. It converts only to and from strings, and
 * offers overridable int and bool parsing that returns null for null or empty text. It also has
 * default hooks for a custom editor and for command handling.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Apex
{
  abstract class ApexConverter : TypeConverter
  {
    protected virtual string ToString(int i)
    {
      return i.ToString();
    }

    protected virtual object ToInt32(string s)
    {
      if (string.IsNullOrEmpty(s))
        return null;

      // int.Parse throws on non-numeric or out-of-range text instead of returning null.
      return int.Parse(s);
    }

    protected virtual object ToBool(string s)
    {
      if (string.IsNullOrEmpty(s))
        return null;

      return bool.Parse(s);
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      return (sourceType == typeof(string));
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return (destinationType == typeof(string));
    }

    public virtual UITypeEditor GetEditor()
    {
      return null;
    }

    /// <summary>
    /// Returns 0 for every command, so a subclass must override this to react to any message.
    /// </summary>
    public virtual int Invoke(object obj, PropertyDescriptor pd, MSG cmd, object ip, object param)
    {
      return 0;
    }
  }
}

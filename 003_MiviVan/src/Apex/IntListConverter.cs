/*
 * Base converter for integer-valued properties. Text parses to a boxed int, or null when empty.
 * Output text is always empty, no standard values are offered, and an image editor is returned
 * only when showImage is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace Apex
{
  class IntListConverter : ApexConverter
  {
    bool showImage;

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return false;
    }

    /// <summary>
    /// Every value displays as an empty string, whatever its value or destination type.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
    {
      return string.Empty;
    }

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      return ToInt32((string)value);
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      return new StandardValuesCollection(new int[] { });
    }

    public override UITypeEditor GetEditor()
    {
      if (!showImage)
        return null;
      return new Editor();
    }

    /// <summary>
    /// Keeps one icon for the last painted value id, disposing it when a different value is
    /// painted. GetPaintValueSupported also resets the cache.
    /// </summary>
    private class Editor : UITypeEditor
    {
      Image icon;
      int id;

      private void DisposeIcon()
      {
        if (icon != null)
        {
          icon.Dispose();
          icon = null;
        }
        // -1 marks "no value cached", so the next PaintValue records its value.
        id = -1;
      }

      public override bool GetPaintValueSupported(ITypeDescriptorContext context)
      {
        DisposeIcon();
        return true;
      }

      public override void PaintValue(PaintValueEventArgs e)
      {
        if (id != (int)e.Value)
        {
          DisposeIcon();
          id = (int)e.Value;
        }
        // Nothing is drawn while no icon is loaded for the current value.
        if (icon == null)
          return;
        Rectangle r = e.Bounds;
        Size s = icon.Size;
        // Centres the icon in the bounds; e.g. a 20-wide cell and a 16-wide icon give an X offset
        // of (20-16)>>1 = 2.
        e.Graphics.DrawImage(icon, new Rectangle(r.X + ((r.Width - s.Width) >> 1), r.Y + ((r.Height - s.Height) >> 1), s.Width, s.Height));
      }
    }
  }
}

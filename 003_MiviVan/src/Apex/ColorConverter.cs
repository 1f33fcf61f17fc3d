/*
 * Edits colour properties held as 32-bit ARGB values. Values convert to and from eight hex digits,
 * and empty text becomes 0x00FFFFFF. The context menu offers ShowView, which opens a colour
 * dialog, and the property grid paints a swatch of the current value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using MiviVan;
using Microsoft.Win32;

namespace Apex
{
  class ColorConverter : IntListConverter
  {
    protected override string ToString(int i)
    {
      return i.ToString("X8");
    }

    protected string ToString(UInt32 i)
    {
      return i.ToString("X8");
    }

    /// <summary>
    /// Empty text gives 0x00FFFFFF: white RGB with zero alpha. Hex text above 7FFFFFFF parses to a
    /// negative int, e.g. "FF0000FF" gives -16776961.
    /// </summary>
    protected override object ToInt32(string s)
    {
      if (string.IsNullOrEmpty(s))
        return 0x00ffffff;

      return int.Parse(s, System.Globalization.NumberStyles.AllowHexSpecifier);
    }

    protected object ToUInt32(string s)
    {
      if (string.IsNullOrEmpty(s))
        return 0x00ffffff;

      return UInt32.Parse(s, System.Globalization.NumberStyles.AllowHexSpecifier);
    }

    /// <summary>
    /// Returns a boxed UInt32 rather than an int, so the target property must accept UInt32.
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      return ToUInt32((string)value);
    }

    public override int Invoke(object obj, PropertyDescriptor pd, MSG cmd, object ip, object param)
    {
      switch (cmd)
      {
        case MSG.Command:
          if (DynaForm.CommandFromObject(ip) == Command.ShowView)
          {
            // A non-null param only asks whether ShowView is handled, and the dialog opens only
            // when param is null.
            if (param == null)
            {
              var rgb = pd.GetValue(obj);
              // Accepts a boxed uint or int; the uint-to-int cast keeps the bits, so alpha
              // survives in the sign bit.
              var i32 = rgb is UInt32 ? (int)(UInt32)rgb : (int)rgb;

              using (var cd = new ColorDialog
              {
                FullOpen = true,
                Color = Color.FromArgb(i32),
              })
              {
                if (cd.ShowDialog() == DialogResult.OK)
                  pd.SetValue(obj, (UInt32)cd.Color.ToArgb());
              }
            }
            return 1;
          }
          break;

        case MSG.ContextMenu:
          (param as System.Collections.IList).Add(Command.ShowView);
          return 0;
      }
      return 0;
    }

    public override UITypeEditor GetEditor()
    {
      return new Editor();
    }

    private class Editor : UITypeEditor
    {
      public override bool GetPaintValueSupported(ITypeDescriptorContext context)
      {
        return true;
      }

      public override void PaintValue(PaintValueEventArgs e)
      {
        // Paints a swatch for either boxed int or boxed UInt32 values; any other type draws
        // nothing.
        if (e.Value is int)
        {
          using (var br = new SolidBrush(Color.FromArgb((int)e.Value)))
          {
            e.Graphics.FillRectangle(br, e.Bounds);
          }
        }
        if (e.Value is UInt32)
        {
          using (var br = new SolidBrush(Color.FromArgb((int)(UInt32)e.Value)))
          {
            e.Graphics.FillRectangle(br, e.Bounds);
          }
        }
      }
    }
  }
}

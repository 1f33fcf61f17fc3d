/*
 * A radio button that sizes and paints itself from its font, the same way ScalableCheckBox does
 * but without underlines. When AutoSize is on, OnResize stores the measured height, width, text
 * offset and a square glyph rectangle. OnPaint then fills the background, draws a flat radio glyph
 * and writes the text to its right, using brushes that are rebuilt whenever BackColor or ForeColor
 * has changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PowerNet3.User_Controls
{
    /// <summary>
    ///  a re-sizable radio button, use like CheckBox
    /// </summary>
    internal class scalableRadioButton : RadioButton
    {
        #region Private Drawing Assets

        private Rectangle CheckArea = new Rectangle(1, 3, 12, 12);
        private int VerticalCenterOffsetText = 3;
        private Size MSize = new Size(8, 12);
        private Size LSize = new Size(6, 12);
        private Brush BGBrush = null;
        private Brush FGBrush = null;

        #endregion Private Drawing Assets

        #region Overrides

        protected override void OnResize(EventArgs e)
        {
            if (this.AutoSize)
            {
                MSize = TextRenderer.MeasureText("M", this.Font);
                LSize = TextRenderer.MeasureText("l", this.Font);
                var height = MSize.Height;
                // The height is at least 16, so the glyph stays a usable size with small fonts.
                if (height < 16) height = 16;
                int H = height + this.Margin.Vertical;
                this.Height = H;
                VerticalCenterOffsetText = (H - MSize.Height) / 2;
                // The width is the text plus three "M" widths and the horizontal margins, which
                // leaves room for the glyph and the gap before the text.
                this.Width = TextRenderer.MeasureText(this.Text + "MMM", this.Font).Width + this.Margin.Horizontal;
                var VCO = (H - height) / 2;
                // The glyph is a square as tall as the clamped height and centred vertically by
                // VCO.
                CheckArea = new Rectangle(this.Margin.Left, VCO, height, height);
            }
            base.OnResize(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                // Brushes are built on first paint and rebuilt when the colours change.
                if (BGBrush == null || ((SolidBrush)BGBrush).Color != this.BackColor)
                {
                    // The old brush is disposed before it is replaced.
                    if (BGBrush != null) BGBrush.Dispose();
                    BGBrush = new SolidBrush(this.BackColor);
                }
                g.FillRectangle(BGBrush, e.ClipRectangle);
                if (FGBrush == null || ((SolidBrush)FGBrush).Color != this.ForeColor)
                {
                    if (FGBrush != null) FGBrush.Dispose();
                    FGBrush = new SolidBrush(this.ForeColor);
                }
                ButtonState state = ButtonState.Flat;
                if (this.Checked) state |= ButtonState.Checked;
                if (!this.Enabled) state |= ButtonState.Inactive;
                // The Checked and Inactive flags set just above pick how the glyph is drawn.
                ControlPaint.DrawRadioButton(g, CheckArea, state);
                Brush brush2draw;
                if (this.Enabled) brush2draw = FGBrush;
                else brush2draw = SystemBrushes.GrayText;
                // When the control is disabled, the text is drawn in the system grey text brush
                // instead of ForeColor.
                g.DrawString(this.Text, this.Font, brush2draw, new Point(CheckArea.Right + LSize.Width, VerticalCenterOffsetText));
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Overrides
    }
}

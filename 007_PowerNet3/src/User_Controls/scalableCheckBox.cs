/*
 * A check box that paints itself at a size taken from its font. When AutoSize is on, OnResize
 * measures the font and stores the height, width, text offset and a square box rectangle, and
 * OnPaint draws the background, a flat check glyph and the text from those stored values. After
 * the text, OnPaint may draw two underlines along the bottom edge: a styled line chosen by
 * LinkStlye and a solid line in UnderlineColour, both with a pen width taken from
 * Managers.ViewManager.IconsizeValue. The Sized flag links OnResize to GetPreferredSize. Brushes
 * and pens are created on first use and kept for later paints.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PowerNet3.User_Controls
{
    internal class ScalableCheckBox : CheckBox
    {
        #region Public properties

        /// <summary>
        /// Picks the underline in ShowUnderlineLinkStyle: 1 solid, 2 dash-dot-dot, 3 dot, 4
        /// dash-dot, 5 a small circle near the right edge; OnPaint draws nothing for 0 or less.
        /// </summary>
        public int LinkStlye { get; set; }
        /// <summary>
        /// Color.Empty, the default, turns the category underline off; any other colour draws a
        /// line across the full width.
        /// </summary>
        public Color UnderlineColour { get; set; }
        /// <summary>
        /// Applies only when AutoSize is on: true sets the width to the parent's width less one
        /// "M", false fits the width to the text.
        /// </summary>
        public Boolean SizeToParent { get; set; }

        #endregion Public properties

        #region Private Drawing Assets

        /// <summary>
        /// These defaults are used until the first AutoSize resize replaces them with measured
        /// values.
        /// </summary>
        private Rectangle CheckSize = new Rectangle(1, 3, 12, 12);
        private int VerticalCenterOffsetText = 3;
        private Size MSize = new Size(8, 12);
        private Size LSize = new Size(6, 12);
        private Brush BGBrush = null;
        /// <summary>
        /// Set after OnResize has sized the control, so GetPreferredSize returns the current size
        /// from then on.
        /// </summary>
        private bool Sized = false;
        private Brush FGBrush = null;
        // line styles
        private Pen LinkTypeline = null;
        private Pen CategoryLine = null;

        #endregion Private Drawing Assets

        #region Overrides

        protected override void OnResize(EventArgs e)
        {
            if (this.AutoSize)
            {
                // "M" supplies the line height and a wide character width; "l" supplies the narrow
                // width used as the gap between the box and the text.
                MSize = TextRenderer.MeasureText("M", this.Font);
                LSize = TextRenderer.MeasureText("l", this.Font);
                var height = MSize.Height;
                // Example: "M" measures 13 high, which is raised to 16; with the default margins
                // of 3 on each side, H is 22, the text offset is (22-13)/2 = 4 and the box sits at
                // y (22-16)/2 = 3 as a 16x16 square.
                if (height < 16) height = 16;
                int H = height + this.Margin.Vertical;
                this.Height = H;
                VerticalCenterOffsetText = (H - MSize.Height) / 2;
                // Reads Parent.Width, so the control needs a parent before it is resized with
                // SizeToParent set.
                if (SizeToParent)
                    this.Width = this.Parent.Width - MSize.Width;
                else
                    this.Width = TextRenderer.MeasureText(this.Text + "MMM", this.Font).Width + this.Margin.Horizontal;
                var VCO = (H - height) / 2;
                // The box is a square as tall as the clamped height and starts at the left margin.
                CheckSize = new Rectangle(this.Margin.Left, VCO, height, height);
                Sized = true;
            }
            base.OnResize(e);
        }
        /// <summary>
        /// Under Mono a flow layout gives an AutoSize box its preferred size after OnResize has
        /// run, and the two sizes then chase each other without end; once OnResize has sized the
        /// box, that size stands.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return this.AutoSize && Sized ? this.Size : base.GetPreferredSize(proposedSize);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                if (BGBrush == null)
                    BGBrush = new SolidBrush(this.BackColor);
                // Only the clip rectangle is refilled, which is the area that needs repainting.
                g.FillRectangle(BGBrush, e.ClipRectangle);
                if (FGBrush == null)
                    FGBrush = new SolidBrush(this.ForeColor);
                // The glyph is always drawn flat, with Checked and Inactive flags added to the
                // state as they apply.
                ButtonState state = ButtonState.Flat;
                if (this.Checked) state |= ButtonState.Checked;
                if (!this.Enabled) state |= ButtonState.Inactive;
                ControlPaint.DrawCheckBox(g, CheckSize, state);
                Brush brush2draw;
                if (this.Enabled) brush2draw = FGBrush;
                else brush2draw = SystemBrushes.GrayText;
                // The text starts one narrow character width to the right of the box.
                g.DrawString(this.Text, this.Font, brush2draw, new Point(CheckSize.Right + LSize.Width, VerticalCenterOffsetText));

                // The underlines are drawn after the text so that they lie on top of it.
                if (LinkStlye > 0)
                    ShowUnderlineLinkStyle(LinkStlye, g);
                if (UnderlineColour != Color.Empty)
                    ShowCategoryUnderlineColour(UnderlineColour, g);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Overrides

        #region Private functions

        private void ShowCategoryUnderlineColour(Color LinkColour, Graphics g)
        {
            // With no view manager there is no icon size for the pen width, so nothing is drawn.
            if (Managers.ViewManager == null) return;
            var UnderineBW = 2;
            // The line runs 2 pixels above the bottom edge, from x = 1 to the full width.
            var xy1 = new Point(1, this.Height - UnderineBW);
            var xy2 = new Point(this.Width, this.Height - UnderineBW);
            if (CategoryLine == null)
                CategoryLine = new Pen(SystemBrushes.ControlText, Managers.ViewManager.IconsizeValue / 16);
            CategoryLine.DashStyle = DashStyle.Solid;
            // The colour is set on every call, so the cached pen always draws the colour passed
            // in.
            CategoryLine.Color = LinkColour;
            g.DrawLine(CategoryLine, xy1, xy2);
        }
        private void ShowUnderlineLinkStyle(int LinkStyle, Graphics g)
        {
            if (Managers.ViewManager == null) return;
            var UnderineBW = 2;
            // Unlike the category line, this one starts where the text starts, so it underlines
            // only the text.
            var xy1 = new Point(CheckSize.Right + LSize.Width, this.Height - UnderineBW);
            var xy2 = new Point(this.Width, this.Height - UnderineBW);
            if (LinkTypeline == null)
                LinkTypeline = new Pen(SystemBrushes.GrayText, Managers.ViewManager.IconsizeValue / 16);
            switch (LinkStyle)
            {
                case 0: // none
                    break;

                case 1: // single
                    LinkTypeline.DashStyle = DashStyle.Solid;
                    g.DrawLine(LinkTypeline, xy1, xy2);
                    break;

                case 2: // DashDotDot
                    LinkTypeline.DashStyle = DashStyle.DashDotDot;
                    g.DrawLine(LinkTypeline, xy1, xy2);
                    break;

                case 3: // Dot
                    LinkTypeline.DashStyle = DashStyle.Dot;
                    g.DrawLine(LinkTypeline, xy1, xy2);
                    break;

                case 4: // DashDot
                    LinkTypeline.DashStyle = DashStyle.DashDot;
                    g.DrawLine(LinkTypeline, xy1, xy2);
                    break;

                // Draws a full 360-degree arc, one third of an "M" in width and height, half an
                // "M" width in from the right edge.
                case 5: // symbolic
                    // Draw an ellipse.
                    g.DrawArc(LinkTypeline, this.Width - MSize.Width / 2, this.Height / 3, MSize.Width / 3, MSize.Height / 3, 0, 360);
                    break;
            }
        }

        #endregion Private functions
    }
}

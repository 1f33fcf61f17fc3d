/*
 * A FlowLayoutPanel that passes mouse-wheel events on to base handling only when the pointer lies
 * inside its client area, with both compared in screen coordinates.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


using System.Drawing.Drawing2D;

namespace PowerNet3
{
    public class SmartFlow : FlowLayoutPanel
    {
        private IContainer components = null;


        public SmartFlow()
        {
            InitializeComponent();
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (MouseIsoverMe(e)) base.OnMouseWheel(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            
        }

        /// <summary>
        /// The event's location is in client coordinates, so it is converted to screen coordinates
        /// before the rectangle test.
        /// </summary>
        private bool MouseIsoverMe(MouseEventArgs e)
        {
            Point MS = PointToScreen(e.Location);

            return MouseIsoverMe(MS);
        }

        private bool MouseIsoverMe(Point MS)
        {
            // Left, right and bottom edges count as inside, but the top edge does not. With a
            // client rectangle at screen (100,100) of size 50x50, the point (150,150) passes and
            // (120,100) fails.
            Rectangle rs = RectangleToScreen(this.ClientRectangle);
            if (MS.X >= rs.Left)
               if (MS.Y > rs.Top)
                    if (MS.X <= rs.Left + rs.Width)
                        if (MS.Y <= rs.Top + rs.Height)
                            return true;
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}

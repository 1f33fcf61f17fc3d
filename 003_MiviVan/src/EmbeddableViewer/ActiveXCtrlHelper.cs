using System;
using System.Drawing;
using System.Windows.Forms;

namespace EmbeddableViewer
{
    /// <summary>
    /// What an ActiveX control needs beside WinForms: OLE colours for its colour properties, and
    /// focus handling for the controls it holds.
    /// </summary>
    public static class ActiveXCtrlHelper
    {
        public static int GetOleColorFromColor(Color color) => ColorTranslator.ToOle(color);

        public static Color GetColorFromOleColor(int oleColor) => ColorTranslator.FromOle(oleColor);

        /// <summary>
        /// Makes the handler run when the control, or any control it holds now or later, loses
        /// the focus.
        /// </summary>
        public static void WireUpHandlers(Control control, EventHandler handler)
        {
            if (control == null)
                return;
            control.LostFocus += handler;
            control.ControlAdded += (sender, e) => WireUpHandlers(e.Control, handler);
            foreach (Control child in control.Controls)
                WireUpHandlers(child, handler);
        }

        /// <summary>
        /// When the focus has left the control for a window of another control, the control's
        /// own Leave and validation run.
        /// </summary>
        public static void HandleFocus(UserControl control)
        {
            if (!control.ContainsFocus)
                control.Validate();
        }
    }
}

/*
 * Pauses and resumes painting of a WinForms control by sending the Win32 WM_SETREDRAW message to
 * its window handle, so many changes show up in one repaint.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PowerNet3
{
    public static class DrawingControl
    {
        private const int WM_SETREDRAW = 11;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        public static void SuspendDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        public static void ResumeDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            // Turning redraw back on does not repaint by itself, so Refresh draws whatever changed
            // while drawing was suspended.
            parent.Refresh();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Apex
{
    /// <summary>
    /// The Windows calls the viewer makes. On Windows each goes to user32/kernel32/ole32; where
    /// Windows is not there (Mono on Linux), the members the viewer's jobs reach do the same work
    /// through WinForms: key state from a message filter and Control.ModifierKeys/MouseButtons,
    /// window lookup through the open forms, messages through the control's own WndProc.
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// Read once, when the class is first used; every wrapper below branches on it.
        /// </summary>
        static readonly bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>
        /// GetDeviceCaps indexes for the screen's width and height in millimetres. The managed path
        /// treats any index other than HORZSIZE as VERTSIZE.
        /// </summary>
        public const int HORZSIZE = 4;
        public const int VERTSIZE = 6;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const uint QS_TIMER = 0x0010;
        public const uint PM_NOREMOVE = 0x0000;

        public enum GetWindowLongPtrIndex
        {
            GWL_EXSTYLE = -20,
            GWL_STYLE = -16,
        }

        public enum WindowMessage
        {
            WM_DESTROY = 0x0002,
            WM_SIZE = 0x0005,
            WM_SETFOCUS = 0x0007,
            WM_PAINT = 0x000F,
            WM_ERASEBKGND = 0x0014,
            WM_SETCURSOR = 0x0020,
            WM_WINDOWPOSCHANGING = 0x0046,
            WM_CONTEXTMENU = 0x007B,
            WM_KEYDOWN = 0x0100,
            WM_KEYUP = 0x0101,
            WM_HSCROLL = 0x0114,
            WM_VSCROLL = 0x0115,
            WM_MOUSEMOVE = 0x0200,
            WM_LBUTTONDOWN = 0x0201,
            WM_LBUTTONUP = 0x0202,
            WM_LBUTTONDBLCLK = 0x0203,
            WM_RBUTTONDOWN = 0x0204,
            WM_RBUTTONUP = 0x0205,
            WM_RBUTTONDBLCLK = 0x0206,
            WM_MBUTTONDOWN = 0x0207,
            WM_MBUTTONUP = 0x0208,
            WM_MBUTTONDBLCLK = 0x0209,
            WM_MOUSEWHEEL = 0x020A,
            WM_XBUTTONDOWN = 0x020B,
            WM_XBUTTONUP = 0x020C,
            WM_XBUTTONDBLCLK = 0x020D,
            WM_PARENTNOTIFY = 0x0210,
            WM_MOUSELEAVE = 0x02A3,
        }

        /// <summary>
        /// Field order and types mirror the native MSG structure that PeekMessage and GetMessage
        /// fill; reordering corrupts the marshalled data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct NativeMessage
        {
            public IntPtr handle;
            public uint msg;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public Point p;
        }

        /// <summary>
        /// Same layout as the native WINDOWPOS that the lParam of WM_WINDOWPOSCHANGING points to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public uint flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left, Top, Right, Bottom;

            public RECT(Rectangle r)
            {
                Left = r.Left;
                Top = r.Top;
                Right = r.Right;
                Bottom = r.Bottom;
            }
        }

        /// <summary>
        /// The bool field marshals as a 4-byte Win32 BOOL, so the offsets match the native
        /// ICONINFO.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct IconInfo
        {
            public bool fIcon;
            public int xHotspot;
            public int yHotspot;
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }

        /// <summary>
        /// Off Windows: remembers which keys are down from the key messages every window of the
        /// application receives.
        /// </summary>
        class KeyTracker : IMessageFilter
        {
            /// <summary>
            /// Key codes currently down, as taken from the WParam of key messages.
            /// </summary>
            public readonly HashSet<Keys> down = new HashSet<Keys>();

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == (int)WindowMessage.WM_KEYDOWN)
                    down.Add((Keys)(int)m.WParam);
                else if (m.Msg == (int)WindowMessage.WM_KEYUP)
                    down.Remove((Keys)(int)m.WParam);
                // Returning false lets every key message go on to its window; the filter only
                // watches.
                return false;
            }
        }

        static KeyTracker keyTracker;

        static bool ManagedPressed(Keys key)
        {
            switch (key)
            {
                // Modifiers and mouse buttons come from WinForms state, so the left and right
                // variants both report the combined key.
                case Keys.ShiftKey: case Keys.LShiftKey: case Keys.RShiftKey: return (Control.ModifierKeys & Keys.Shift) != 0;
                case Keys.ControlKey: case Keys.LControlKey: case Keys.RControlKey: return (Control.ModifierKeys & Keys.Control) != 0;
                case Keys.Menu: case Keys.LMenu: case Keys.RMenu: return (Control.ModifierKeys & Keys.Alt) != 0;
                case Keys.LButton: return (Control.MouseButtons & MouseButtons.Left) != 0;
                case Keys.RButton: return (Control.MouseButtons & MouseButtons.Right) != 0;
                case Keys.MButton: return (Control.MouseButtons & MouseButtons.Middle) != 0;
            }
            // Installed on the first query of any other key. A key already down at that moment is
            // seen only after it is pressed again.
            if (keyTracker == null)
            {
                keyTracker = new KeyTracker();
                Application.AddMessageFilter(keyTracker);
            }
            return keyTracker.down.Contains(key);
        }

        /// <summary>Whether the key is held down now.</summary>
        public static bool Pressed(Keys key) => windows ? (GetAsyncKeyState((int)key) & 0x8000) != 0 : ManagedPressed(key);

        /// <summary>Whether a toggle key such as Scroll Lock is on.</summary>
        public static bool Toggled(Keys key)
        {
            // The low bit of GetKeyState is the toggle state.
            if (windows)
                return (GetKeyState((int)key) & 1) != 0;
            try
            {
                // IsKeyLocked supports only the lock keys; any other key throws and counts as off.
                return Control.IsKeyLocked(key);
            }
            catch (NotSupportedException)
            {
                return false;
            }
        }

        /// <summary>
        /// keys needs 256 entries, one per virtual-key code, with 0x80 marking a key down. Off
        /// Windows only the six fixed keys are cleared. Other entries keep what the caller left
        /// unless the tracker holds them down, and no toggle bits are set.
        /// </summary>
        public static bool GetKeyboardState(byte[] keys)
        {
            if (windows)
                return NativeGetKeyboardState(keys);
            foreach (Keys k in new[] { Keys.LButton, Keys.RButton, Keys.MButton, Keys.ShiftKey, Keys.ControlKey, Keys.Menu })
                keys[(int)k] = ManagedPressed(k) ? (byte)0x80 : (byte)0;
            if (keyTracker != null)
                foreach (Keys k in keyTracker.down)
                    if ((int)k < keys.Length)
                        keys[(int)k] = 0x80;
            return true;
        }

        /// <summary>The innermost control under the screen point, or zero.</summary>
        public static IntPtr WindowFromPoint(Point p)
        {
            if (windows)
                return NativeWindowFromPoint(p);
            // The first visible form in Application.OpenForms whose bounds hold the point wins;
            // stacking order is not consulted.
            foreach (Form form in Application.OpenForms)
            {
                if (!form.Visible || !form.Bounds.Contains(p))
                    continue;
                Control c = form;
                // Each level needs the point in its own client coordinates. The loop stops at the
                // deepest visible child.
                for (Control child; (child = c.GetChildAtPoint(c.PointToClient(p), GetChildAtPointSkip.Invisible)) != null; )
                    c = child;
                return c.Handle;
            }
            return IntPtr.Zero;
        }

        public static IntPtr GetForegroundWindow() => windows ? NativeGetForegroundWindow() : Form.ActiveForm?.Handle ?? IntPtr.Zero;

        public static IntPtr GetParent(IntPtr hWnd) => windows ? NativeGetParent(hWnd) : Control.FromHandle(hWnd)?.Parent?.Handle ?? IntPtr.Zero;

        public static IntPtr GetDesktopWindow() => windows ? NativeGetDesktopWindow() : IntPtr.Zero;

        /// <summary>Whether a message waits; off Windows WinForms keeps the queue, so none does.</summary>
        public static bool PeekMessage(out NativeMessage msg, IntPtr hWnd, uint filterMin, uint filterMax, uint remove)
        {
            if (windows)
                return NativePeekMessage(out msg, hWnd, filterMin, filterMax, remove);
            msg = default(NativeMessage);
            return false;
        }

        /// <summary>
        /// Zero means nothing of the asked kinds is queued, so off Windows no timer ever shows as
        /// pending.
        /// </summary>
        public static uint GetQueueStatus(uint flags) => windows ? NativeGetQueueStatus(flags) : 0;

        public static int GetMessage(out NativeMessage msg, IntPtr hWnd, IntPtr filterMin, IntPtr filterMax)
        {
            if (windows)
                return NativeGetMessage(out msg, hWnd, filterMin, filterMax);
            msg = default(NativeMessage);
            // 0 is what GetMessage returns for WM_QUIT, so a loop on it ends at once.
            return 0;
        }

        public static IntPtr DispatchMessage(ref NativeMessage msg) => windows ? NativeDispatchMessage(ref msg) : IntPtr.Zero;

        public static void PostQuitMessage(int exitCode)
        {
            // ExitThread ends the current thread's message loop directly instead of posting a
            // quit; exitCode is dropped.
            if (windows)
                NativePostQuitMessage(exitCode);
            else
                Application.ExitThread();
        }

        /// <summary>Off Windows the message goes straight to the control's WndProc.</summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (windows)
                return NativeSendMessage(hWnd, msg, wParam, lParam);
            var control = Control.FromHandle(hWnd);
            // A handle with no WinForms control behind it drops the message and yields zero.
            if (control == null)
                return IntPtr.Zero;
            var args = new object[] { Message.Create(hWnd, msg, wParam, lParam) };
            // WndProc is protected, so reflection reaches it. Message is a struct passed by ref,
            // and the reflected call writes the updated copy back into args, which is why the
            // result is read from args[0].
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
            return ((Message)args[0]).Result;
        }

        public static int GetUpdateRect(IntPtr hWnd, IntPtr rect, bool erase) => windows ? NativeGetUpdateRect(hWnd, rect, erase) : 0;

        public static IntPtr GetWindowLongPtr(IntPtr hWnd, int index) => windows ? NativeGetWindowLongPtr(hWnd, index) : IntPtr.Zero;

        /// <summary>Off Windows a child window has no frame, so the rectangle stays as it is.</summary>
        public static bool AdjustWindowRectEx(ref RECT rect, uint style, bool menu, uint exStyle) => !windows || NativeAdjustWindowRectEx(ref rect, style, menu, exStyle);

        /// <summary>Off Windows the size of the screen in millimetres from its pixels and resolution.</summary>
        public static int GetDeviceCaps(IntPtr hdc, int index)
        {
            if (windows)
                return NativeGetDeviceCaps(hdc, index);
            var screen = Screen.PrimaryScreen.Bounds;
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
                return (int)(index == HORZSIZE ? screen.Width * 25.4 / g.DpiX : screen.Height * 25.4 / g.DpiY);
        }

        public static bool GetIconInfo(IntPtr hIcon, ref IconInfo info)
        {
            if (windows)
                return NativeGetIconInfo(hIcon, ref info);
            // The icon handle is handed back as its own colour bitmap; the hotspot fields stay as
            // they came in.
            info.hbmColor = hIcon;
            return true;
        }

        /// <summary>Off Windows there are no icon bitmaps to build a cursor from: the cross cursor.</summary>
        public static IntPtr CreateIconIndirect(ref IconInfo info) => windows ? NativeCreateIconIndirect(ref info) : Cursors.Cross.Handle;

        /// <summary>
        /// Off Windows only a managed debugger is detected.
        /// </summary>
        public static bool IsDebuggerPresent() => windows ? NativeIsDebuggerPresent() : Debugger.IsAttached;

        /// <summary>
        /// -2 is also the pseudo-handle value the Windows call returns for the current thread.
        /// </summary>
        public static IntPtr GetCurrentThread() => windows ? NativeGetCurrentThread() : new IntPtr(-2);

        /// <summary>
        /// ToInt32 throws OverflowException for sizes beyond int range. The block must be released
        /// with CoTaskMemFree.
        /// </summary>
        public static IntPtr CoTaskMemAlloc(IntPtr size) => Marshal.AllocCoTaskMem(size.ToInt32());

        public static void CoTaskMemFree(IntPtr p) => Marshal.FreeCoTaskMem(p);

        /// <summary>Off Windows there is no COM message filter to swap.</summary>
        public static int CoRegisterMessageFilter(IntPtr newFilter, ref IntPtr oldFilter)
        {
            if (windows)
                return NativeCoRegisterMessageFilter(newFilter, ref oldFilter);
            // The old filter reads as zero, so restoring it later passes zero back.
            oldFilter = IntPtr.Zero;
            return 0;
        }

        // The side viewer's window calls (Unity.cs): that viewer is a Windows program, so these
        // stay Windows calls.
        public const int RIDEV_REMOVE = 0x00000001;
        /// <summary>
        /// The wParam values of WM_ACTIVATE.
        /// </summary>
        public static readonly IntPtr WA_INACTIVE = (IntPtr)0;
        public static readonly IntPtr WA_ACTIVE = (IntPtr)1;

        [StructLayout(LayoutKind.Sequential)]
        public struct RAWINPUTDEVICE
        {
            public ushort usUsagePage;
            public ushort usUsage;
            public int dwFlags;
            public IntPtr hwndTarget;
        }

        /// <summary>
        /// Return nonzero to keep enumerating, zero to stop.
        /// </summary>
        public delegate int EnumWindowsProc(IntPtr hwnd, IntPtr lparam);

        public static IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam) => SendMessage(hWnd, (int)msg, wParam, lParam);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterRawInputDevices(RAWINPUTDEVICE[] devices, int count, int size);
        [DllImport("user32.dll")]
        public static extern IntPtr GetFocus();
        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();
        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);
        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);
        [DllImport("user32.dll")]
        public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);
        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc callback, IntPtr lParam);
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool PeekNamedPipe(IntPtr pipe, IntPtr buffer, uint bufferSize, IntPtr bytesRead, ref uint totalBytesAvail, IntPtr bytesLeftThisMessage);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool SetDllDirectory(string lpPathName);
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);
        /// <summary>
        /// Exported names are ANSI strings, so this import stays ANSI.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procName);
        [DllImport("kernel32.dll")]
        public static extern IntPtr GlobalLock(IntPtr hMem);
        [DllImport("kernel32.dll")]
        public static extern bool GlobalUnlock(IntPtr hMem);
        [DllImport("kernel32.dll")]
        public static extern UIntPtr GlobalSize(IntPtr hMem);

        /// <summary>
        /// The high bit of the result is set while the key is down.
        /// </summary>
        [DllImport("user32.dll")]
        static extern short GetAsyncKeyState(int vKey);
        [DllImport("user32.dll")]
        static extern short GetKeyState(int vKey);
        [DllImport("user32.dll", EntryPoint = "GetKeyboardState")]
        static extern bool NativeGetKeyboardState(byte[] lpKeyState);
        [DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
        static extern IntPtr NativeWindowFromPoint(Point p);
        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        static extern IntPtr NativeGetForegroundWindow();
        [DllImport("user32.dll", EntryPoint = "GetParent")]
        static extern IntPtr NativeGetParent(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
        static extern IntPtr NativeGetDesktopWindow();
        [DllImport("user32.dll", EntryPoint = "PeekMessage")]
        static extern bool NativePeekMessage(out NativeMessage msg, IntPtr hWnd, uint filterMin, uint filterMax, uint remove);
        [DllImport("user32.dll", EntryPoint = "GetQueueStatus")]
        static extern uint NativeGetQueueStatus(uint flags);
        [DllImport("user32.dll", EntryPoint = "GetMessage")]
        static extern int NativeGetMessage(out NativeMessage msg, IntPtr hWnd, IntPtr filterMin, IntPtr filterMax);
        [DllImport("user32.dll", EntryPoint = "DispatchMessage")]
        static extern IntPtr NativeDispatchMessage(ref NativeMessage msg);
        [DllImport("user32.dll", EntryPoint = "PostQuitMessage")]
        static extern void NativePostQuitMessage(int exitCode);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern IntPtr NativeSendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "GetUpdateRect")]
        static extern int NativeGetUpdateRect(IntPtr hWnd, IntPtr rect, bool erase);
        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
        static extern IntPtr NativeGetWindowLongPtr(IntPtr hWnd, int index);
        [DllImport("user32.dll", EntryPoint = "AdjustWindowRectEx")]
        static extern bool NativeAdjustWindowRectEx(ref RECT rect, uint style, bool menu, uint exStyle);
        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        static extern int NativeGetDeviceCaps(IntPtr hdc, int index);
        [DllImport("user32.dll", EntryPoint = "GetIconInfo")]
        static extern bool NativeGetIconInfo(IntPtr hIcon, ref IconInfo info);
        [DllImport("user32.dll", EntryPoint = "CreateIconIndirect")]
        static extern IntPtr NativeCreateIconIndirect(ref IconInfo info);
        [DllImport("kernel32.dll", EntryPoint = "IsDebuggerPresent")]
        static extern bool NativeIsDebuggerPresent();
        [DllImport("kernel32.dll", EntryPoint = "GetCurrentThread")]
        static extern IntPtr NativeGetCurrentThread();
        [DllImport("ole32.dll", EntryPoint = "CoRegisterMessageFilter")]
        static extern int NativeCoRegisterMessageFilter(IntPtr newFilter, ref IntPtr oldFilter);
    }
}

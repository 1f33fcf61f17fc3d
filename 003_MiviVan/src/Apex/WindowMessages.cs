namespace Apex
{
    /// <summary>
    /// The window message numbers the ActiveX control's WndProc looks at.
    /// </summary>
    public static class WindowMessages
    {
        public const int WM_DESTROY = 0x0002;
        public const int WM_SETFOCUS = 0x0007;
        public const int WM_PAINT = 0x000F;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_RBUTTONDOWN = 0x0204;
        public const int WM_PARENTNOTIFY = 0x0210;
    }
}

using System;
using System.Runtime.InteropServices;

namespace Apex
{
    /// <summary>
    /// Services of the graphics library that belong to no view: its console, raw mouse input and
    /// the report of native memory to the garbage collector.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6A1C2B0E-58A3-4C1D-9E61-3F0C7B2D4A02")]
    public interface IGeneral
    {
        [PreserveSig]
        void ConsoleWriteLine([MarshalAs(UnmanagedType.LPWStr)] string message);
        [PreserveSig]
        void InitRawMouseInput(IntPtr hWnd);
        [PreserveSig]
        void SetPressureSink(IPressureSink sink);
        [PreserveSig]
        void ShowOutstandingAllocations();
    }
}

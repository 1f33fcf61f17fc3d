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
        /// <summary>
        /// The integral of f from 'from' to 'to', in steps of at most maxStep, each refined until
        /// its error estimate is below eps.
        /// </summary>
        [PreserveSig]
        double AdaptiveRungeKutta1D(double from, double to, odeFunction1D f, double maxStep, double eps);
        [PreserveSig]
        WideVector2 AdaptiveRungeKutta2D(double from, double to, Func<double, WideVector2> f, double maxStep, double eps);
    }

    /// <summary>
    /// The rate of change at s of a quantity that IGeneral.AdaptiveRungeKutta1D integrates.
    /// </summary>
    public delegate double odeFunction1D(double s);
}

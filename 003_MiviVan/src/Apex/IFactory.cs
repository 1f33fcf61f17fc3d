using System;
using System.Runtime.InteropServices;

namespace Apex
{
    /// <summary>
    /// The graphics library's entry object (DirectX.CreateFactory): it makes the per-thread matrix
    /// processor, the general services and the drawing context of a view.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6A1C2B0E-58A3-4C1D-9E61-3F0C7B2D4A01")]
    public interface IFactory
    {
        [PreserveSig]
        IMatrixProcessor CreateMatrixProcessor();
        [PreserveSig]
        IGeneral CreateGeneral();
        /// <summary>
        /// The sink receives the picks, tessellated vertices and translation requests of the new
        /// context.
        /// </summary>
        [PreserveSig]
        IDC CreateBaseDC(IntPtr hWnd, IDCSink sink);
    }
}

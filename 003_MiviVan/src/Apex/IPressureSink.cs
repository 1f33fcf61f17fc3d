using System.Runtime.InteropServices;

namespace Apex
{
    /// <summary>
    /// Told by the graphics library of each native allocation (positive bytes) and release
    /// (negative bytes), with the native total after it (DirectX.PressureSink).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6A1C2B0E-58A3-4C1D-9E61-3F0C7B2D4A03")]
    public interface IPressureSink
    {
        [PreserveSig]
        void CSharpSayHello();
        [PreserveSig]
        void ApplyPressure(int bytes, long totalAfter);
    }
}

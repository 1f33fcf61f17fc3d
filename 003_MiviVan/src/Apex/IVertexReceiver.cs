using System.Runtime.InteropServices;

namespace Apex
{
    /// <summary>
    /// Receives the triangles of IDC.EndTess and the contour vertices of
    /// IDC.EnumerateContourVertices, one vertex a call, three a triangle.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6A1C2B0E-58A3-4C1D-9E61-3F0C7B2D4A04")]
    public interface IVertexReceiver
    {
        [PreserveSig]
        void OnTessellateVertex(double x, double y, double z, [MarshalAs(UnmanagedType.I1)] bool startsExternalEdge, [MarshalAs(UnmanagedType.I1)] bool startsBoundary);
    }
}

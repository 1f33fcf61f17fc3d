using System.Runtime.InteropServices;

namespace Apex
{
    /// <summary>
    /// The answer of IDC.LinearSolve: the point furthest along the direction inside the planes,
    /// and whether the planes enclose one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LPResult
    {
        public Vector3 Position;
        [MarshalAs(UnmanagedType.I1)]
        public bool Solved;
    }
}

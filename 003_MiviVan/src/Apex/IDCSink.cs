using System;
using System.Runtime.InteropServices;

namespace Apex
{
    /// <summary>
    /// The view's side of a drawing context (Plan.View): the context calls it back for picks,
    /// gizmo buttons, translations, resources and debug output.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6A1C2B0E-58A3-4C1D-9E61-3F0C7B2D4A05")]
    public interface IDCSink : IVertexReceiver
    {
        [PreserveSig]
        int TranslateString([MarshalAs(UnmanagedType.LPWStr)] string untranslated, IntPtr translated, int allocated);
        [PreserveSig]
        void OnSwitchedCluster();
        /// <summary>Draws the view's frame; the context calls it while it processes a paint (IDC.ProcessPaint).</summary>
        [PreserveSig]
        void OnRender();
        [PreserveSig]
        int OnGizmoButtonClick(GizmoPickAction action);
        [PreserveSig]
        IntPtr GetResource([MarshalAs(UnmanagedType.LPWStr)] string uri);
        [PreserveSig]
        void WriteToDebug([MarshalAs(UnmanagedType.LPWStr)] string text);
        [PreserveSig]
        void KillTick();
        [PreserveSig]
        void OnReleasePin();
        [PreserveSig]
        void OnPickStart(ref PickInfo pick);
        [PreserveSig]
        void OnPickStartWorldToRay(ref PickInfo pick, Matrix44 worldToRay);
        [PreserveSig]
        void OnPickEnd(ref PickInfo pick);
        [PreserveSig]
        void OnPick([In] ref Vector3 objectPos, [In] ref Vector3 worldPos, int primitive, float distance, uint iTriStart, IntPtr displayListPtr, ref PickInfo pick, [MarshalAs(UnmanagedType.I1)] bool directHit, int drawOrder, [In] Vector3 objectNormal);
        PickInfo MouseMovePick { get; }
        /// <summary>
        /// Hands over the pixels of a render target read back by IDC.CopyRenderTargetTo.
        /// </summary>
        [PreserveSig]
        void OnPixels(uint width, uint height, uint pitch, IntPtr pixels, uint dxgiFormat);
    }
}

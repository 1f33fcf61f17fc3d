using System;
using System.ComponentModel.Design.Serialization;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Apex {
    /// <summary>
    /// Under .NET Framework code access security, this removes the runtime's stack walk for the
    /// unmanaged-code permission on every call through the interface, which matters because drawing
    /// members are called many times per frame. Runtimes that do not enforce code access security
    /// ignore it.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute((System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown))]
    [System.Runtime.InteropServices.GuidAttribute("59E2873B-4042-4F24-A680-2882E4C869DD")]
    public interface IDC {
        /// <summary>
        /// Every member of this interface carries PreserveSig. Without it, the interop layer would
        /// treat each native return as an HRESULT, throw on failure codes, and turn the last
        /// parameter into the managed return value. With it, each value comes back exactly as the
        /// native function returns it, and nothing is converted into an exception. eMode is a plain
        /// int, so an enum value must be cast by the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void EnableExistingLods(int eMode);
        /// <summary>
        /// The string here has no MarshalAs, so it travels with the COM default, a BSTR the
        /// marshaler allocates before the call and frees after it. Most other string parameters in
        /// this interface are marked LPWStr, a plain null-terminated UTF-16 pointer. The native
        /// parameter type must match whichever form is declared.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ConsoleWriteLine(string message);
        /// <summary>
        /// GpuPop takes no label or identifier, so the only thing pairing a pop with its push is
        /// call order. Each GpuPush should be closed by one GpuPop, innermost first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void GpuPush(string message);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void GpuPop();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void GpuLabel(string message);
        /// <summary>
        /// MarshalAs I1 on the getter's return makes the bool a single byte, where zero is false
        /// and any other value is true.
        /// </summary>
        bool Accelerated
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            get;
        }
        /// <summary>
        /// The device context and window arrive as raw pointer-sized values with no ownership
        /// transfer. If hdc comes from Graphics.GetHdc, it stays valid only until the matching
        /// ReleaseHdc, so that release must follow this call, not precede it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DrawControl(nint hdc, nint hWndControl, int nLeft, int nTop);
        /// <summary>
        /// A get/set property occupies two vtable slots, the getter first and then the setter, as
        /// declared. Keeping get before set here keeps the slot order.
        /// </summary>
        uint MeshCreationIfcIndex
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        /// <summary>
        /// LPArray passes each array as a bare pointer to its first element, with no length.
        /// nMaterialCount is the only length the native side receives, and it applies to both
        /// arrays. With 12 materials, both nFigureColours and nGroundColours need at least 12
        /// entries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void UploadMaterialColours([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPArray)] Vector4[] nFigureColours, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPArray)] Vector4[] nGroundColours, int nMaterialCount);
        /// <summary>
        /// Each array has its own count parameter here, unlike UploadMaterialColours.
        /// ifcToSlotCount must not exceed ifcToSlot.Length, and nRepeatEveryCount must not exceed
        /// nRepeatEvery.Length, because the marshaler sends pointers only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void UploadTextureSettings([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPArray)] int[] ifcToSlot, int ifcToSlotCount, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPArray)] Vector2[] nRepeatEvery, int nRepeatEveryCount, TextureType eTextureType);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetNewToGlobalMaterialLookup([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPArray)] int[] newToGlobal, int count);
        /// <summary>
        /// The In attribute plus LPWStr sends fileName as a null-terminated UTF-16 pointer that is
        /// valid only for the duration of the call. res is passed by reference, so the native side
        /// sees the caller's current value and any write it makes shows up in the caller's variable
        /// after the call returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void FillTextureSlot(int nSlot, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string fileName, TextureType eTextureType, ref UInt16Pair res);
        /// <summary>
        /// The getter returns a one-byte bool through I1, but the setter's value parameter has no
        /// MarshalAs and travels at the COM default width for bool, VARIANT_BOOL, two bytes with
        /// true as -1. The native setter must take that width.
        /// </summary>
        bool Selected
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        /// <summary>
        /// Properties that declare only a getter have a single vtable slot. From C#, assigning to
        /// FramesPerSec, SceneBatches or MeshDrawCount does not compile.
        /// </summary>
        float FramesPerSec
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        int SceneBatches
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        int MeshDrawCount
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        /// <summary>
        /// relativeOut is ref, not out, so whatever the caller's variable already holds is visible
        /// to the native side, and the native write replaces it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void GetMouseRelative(ref Vector3 relativeOut);
        /// <summary>
        /// The pause and unpause calls each return a one-byte bool. Callers that need the outcome
        /// must read the returned value, because under PreserveSig no exception is raised either
        /// way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool PauseRawMouseInput();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool UnpauseRawMouseInput();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ZeroRawMouseInput();
        /// <summary>
        /// Pick returns an int directly and fills the caller's PickInfo through the ref parameter.
        /// Both results come back from a single native call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        int Pick(Vector3 p, ref PickInfo pick);
        /// <summary>
        /// The Matrix44 is passed by value, so the native side works on a copy and cannot change
        /// the caller's matrix. Only pick is written back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void CastRay(Matrix44 worldToRay, ref PickInfo pick);
        int Primitive
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        /// <summary>
        /// MaxSamples is read-only while Samples is read/write. A caller choosing a value for
        /// Samples can read MaxSamples first.
        /// </summary>
        int MaxSamples
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }

        int Samples
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }

        int VBlanks
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        /// <summary>
        /// The default refno of 0 is written into each call site by the C# compiler, so
        /// PushTransform() sends 0 to the native side. PushTransform and PopTransform take the same
        /// optional argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PushTransform(int refno = 0);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PopTransform(int refno = 0);
        /// <summary>
        /// Matrix is a struct, so the getter returns a copy and changing that copy does not alter
        /// native state. To modify it, read Transform into a local, change the local, and assign it
        /// back.
        /// </summary>
        Matrix Transform
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }

        /// <summary>
        /// The same copy rule applies: WorldToCamera has to be assigned as a whole value for a
        /// change to reach the native side.
        /// </summary>
        Matrix WorldToCamera
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        float PixelScale
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        /// <summary>
        /// ShadowScale, OrthoScale and DyeThickness declare only a setter, so there is no vtable
        /// slot for reading them back. Code that needs the current value has to keep its own copy.
        /// </summary>
        float ShadowScale
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        float OrthoScale
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        float DyeThickness
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        /// <summary>
        /// LineWidth, LineOrFigureColour, GroundColour and Pattern each occupy a get slot followed
        /// by a set slot.
        /// </summary>
        float LineWidth
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        uint LineOrFigureColour
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        uint GroundColour
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        uint Pattern
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        float SSAO
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        /// <summary>
        /// The texture properties exchange opaque pointer-sized handles. NewTexture,
        /// NewRenderTarget and NewDepthAndStencil produce nint values of this kind, and
        /// DeleteTexture takes one back.
        /// </summary>
        nint DiffuseTexture
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        nint NormalsTexture
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        /// <summary>
        /// RandomNormalsTexture and RandomStippleTexture can be assigned but not read, because only
        /// a setter slot exists.
        /// </summary>
        nint RandomNormalsTexture
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        nint RandomStippleTexture
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        nint AmbientTexture
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        /// <summary>
        /// The label travels as an LPWStr pointer that is valid only during the call. The returned
        /// nint is the only reference managed code gets to the new texture.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint NewTexture([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string label);
        /// <summary>
        /// width, height, samples and nUsage are plain ints. Any enum or flag value for nUsage has
        /// to be cast by the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint NewRenderTarget([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string label, int width, int height, int samples, int nUsage);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint NewDepthAndStencil([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string label, int width, int height, int samples);
        /// <summary>
        /// nint is a value type, so this call cannot clear copies of the handle held in managed
        /// fields. Callers have to reset their own variables after deleting.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DeleteTexture(nint texture);
        /// <summary>
        /// texels is ref, so the native side writes the size into the caller's Vector2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void GetTextureSize(nint texture, ref Vector2 texels);
        Matrix TextureTransform
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        /// <summary>
        /// Under PreserveSig, the Matrix struct is the native function's direct return value rather
        /// than an out parameter. The native return type must therefore have the same layout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Matrix ObjectToWorldFor(nint pDisplayList, uint iRenderable);
        /// <summary>
        /// Two results come from one call: a float as the return value and the centre written
        /// through the worldCentre reference.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        float WorldBoundsFor(nint pDisplayList, uint iRenderable, ref Vector3 worldCentre);
        /// <summary>
        /// The nint returned here is the display-list handle taken by the Place*, Rebuild*,
        /// HitTestRenderRecs, RenderDisplayList, LoadDisplayList and SaveDisplayList members.
        /// DeleteDisplayList takes it back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint NewDisplayList([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string label);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DeleteDisplayList(nint pDisplayList);
        /// <summary>
        /// The In attribute on the setter's value has no copying effect for a by-value nint. The
        /// handle is passed as it is.
        /// </summary>
        nint Font
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// NewFont returns a handle and DelFont takes one. The Font property exchanges handles of
        /// the same nint type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint NewFont([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string label);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DelFont(nint font);
        float FontSize
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        float FontAscent
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        float FontDescent
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
        }
        /// <summary>
        /// The entire string is marshaled as an LPWStr on every call, whatever values i and n hold.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        float FontMeasure([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string s, int i, int n);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DrawLine(float x1, float y1, float x2, float y2);
        /// <summary>
        /// Omitted trailing arguments are filled in at the call site, so SetDashStyle(2f, 5f) sends
        /// 2, 5, 0 and 0 to the native side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetDashStyle(float commonGapLength, float dashLength, float dash2Length = 0f, float dash3Length = 0f);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void RenderCube();
        /// <summary>
        /// bReverseZ has no MarshalAs, so like every unmarked bool in this interface it travels as
        /// a two-byte VARIANT_BOOL. Bools marked I1 or U1 travel as one byte. A signature can mix
        /// both widths, as in PlaceCharacter, and each native parameter must match its declared
        /// width.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ClipRectangle(float x, float y, float dx, float dy, bool bReverseZ);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DrawRotatedRectangle(Vector2 middle, Vector2 size, float radiansClockwise, bool outline);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DrawRectangle(float leftCorner, float topCorner, float width, float height);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void FillRectangle(float x, float y, float dx, float dy);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void FillGradientRectangle(float x, float y, float dx, float dy, uint iGradeType, uint colGrade);
        /// <summary>
        /// texScale is passed by value, so the native side receives a copy of the caller's Vector2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void BlitRenderTarget(float x, float y, float dx, float dy, int eMode, Vector2 texScale);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DrawRoundRect(float x, float y, float dx, float dy, float rx, float ry);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void FillRoundRect(float x, float y, float dx, float dy, float rx, float ry);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DrawImage(float x, float y, float dx, float dy);
        /// <summary>
        /// DrawPath, FillPath and ClipPath take no arguments naming a path, so they act on the path
        /// the native side has built from earlier PathBegin, Path* shape and PathClose calls. Those
        /// calls must come first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DrawPath();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void FillPath();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ClipPath();
        /// <summary>
        /// ClipReset also takes no argument, so it undoes whatever clip state ClipRectangle or
        /// ClipPath left on the native side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ClipReset();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ClearRenderTargetTexture(nint pTexture, uint argb);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ClearCurrentRenderTarget(uint argb);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ClearDepthAndStencil(byte stencil, bool reverseZ);
        /// <summary>
        /// The returned uint has the same type as CopyRenderTargetTo's dxgi_sourceFormat parameter,
        /// so it can be passed there without conversion.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint GetTextureFormat(nint pTexture);
        /// <summary>
        /// PathTension and PathFlatness are read/write and not passed to the path calls. Changing
        /// them affects later path calls, not shapes already added.
        /// </summary>
        float PathTension
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        float PathFlatness
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        /// <summary>
        /// PathBegin takes nothing and returns nothing. The path under construction is held on the
        /// native side until one of the draw, fill, clip or place calls uses it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PathBegin();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PathPoint(float x, float y);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PathRectangle(float x, float y, float dx, float dy);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PathEllipse(float x, float y, float dx, float dy);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PathArc(float x, float y, float dx, float dy, float startAngle, float sweepAngle);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PathPie(float x, float y, float dx, float dy, float startAngle, float sweepAngle);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PathBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4);
        /// <summary>
        /// PathBeginCurve opens a span of PathPoint calls, and either PathEndCurve or
        /// PathEndCurveBezier closes it. The closed flag of PathEndCurve is an unmarked bool and so
        /// travels as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PathBeginCurve();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PathEndCurve(bool closed);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PathEndCurveBezier();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PathClose();
        /// <summary>
        /// aspectXOverY is a double, so compute it in double before the call: 1920 / 1080.0 gives
        /// 1.777…, while integer division 1920 / 1080 would give 1. The two Matrix44 results are
        /// ref parameters written into the caller's variables.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ProjectionMatrix(double aspectXOverY, float dx, float dy, Matrix camera, bool perspective, ref Matrix44 projMatrixOut, ref Matrix44 projectionMatrixOnlyOut, Vector2 offset, float offsetMagnification);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetViewToPickToView(int width, int height);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetShadowMapVariables(nint pShadowMapTex, Matrix cameraToShadow, float shadowNear, float shadowFar);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void PerObjectTransparency(bool bTransparent);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ApplyDisposableLens(Matrix projection, Matrix camera, Matrix worldToTweakedWorld, bool perspective);
        /// <summary>
        /// applyNow defaults to false at the call site, so SetLens without that argument sends
        /// false. ApplyDisposableLens takes the same matrices and perspective flag but no display
        /// list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetLens(nint pDisplayList, Matrix projection, Matrix camera, Matrix worldToTweakedWorld, bool perspective, bool applyNow = false);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ApplyFlatMatrices();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void RememberGTexelToCamera(Matrix g2c);
        /// <summary>
        /// Every Place* member takes the display-list handle first, returns a uint, and ends with
        /// the container index, draw-request index and DisplayState. If a uint result is passed to
        /// an int parameter such as an iRenderRec, an unchecked cast turns values above 2147483647
        /// into negative ints.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceMesh(nint pDisplayList, nint pMesh, uint iRenderContainer, uint iDrawRequest, DisplayState state);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceUnitCircle(nint pDisplayList, CircleType type, float sweepRadians, uint iRenderContainer, uint iDrawRequest, DisplayState state);
        /// <summary>
        /// The parameter name pulllForward is used as spelled. Only the position of a COM parameter
        /// matters, not its name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceUnitSpriteCircle(nint pDisplayList, CircleType type, uint iRenderContainer, uint iDrawRequest, float pulllForward, DisplayState state);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceCircle(nint pDisplayList, float x, float y, float radius, CircleType type, float sweepRadiansStart, float sweepRadians, float exclusionRadius, uint iRenderContainer, uint iDrawRequest, DisplayState state);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceFilledUnitSquare(nint pDisplayList, uint iContainerRecordRec, uint iDrawRequest, DisplayState state);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceMarchUnitSquare(nint pDisplayList, uint iContainerRecordRec, uint iDrawRequest, DisplayState state);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceFilledRect(nint pDisplayList, Vector2 centre, Vector2 size, float radiansClockwise, uint iContainerRecordRec, uint iDrawRequest, DisplayState state);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceHollowRect(nint pDisplayList, float x, float y, float dx, float dy, uint iRenderContainer, uint iDrawRequest, DisplayState state);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceRoundRect(nint pDisplayList, float x, float y, float dx, float dy, float rx, float ry, bool filled, uint iRenderContainer, uint iDrawRequest, DisplayState state);
        /// <summary>
        /// The two float outputs are ref parameters written into the caller's variables.
        /// measureOnly is unmarked and travels as a two-byte VARIANT_BOOL, while cameraFacing and
        /// writeDepthAndID are marked I1 and travel as single bytes. The native declaration must
        /// follow this exact mix.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceCharacter(nint pDisplayList, float x, float y, char ch, ref float xPreIncrementOut, ref float xPostIncrementOut, char chKernAgainst, bool measureOnly, uint iAncestorRenderRec, uint iAncestorDrawRequest, DisplayState state, Vector2 stringObjectSpaceOffset, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool cameraFacing, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool writeDepthAndID);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceInfiniteLine(nint pDisplayList, uint iContainerRecordRec, uint iDrawRequest, DisplayState state);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceUnitLine(nint pDisplayList, uint iContainerRecordRec, uint iDrawRequest, DisplayState state);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceLineSegment(nint pDisplayList, Vector3 from, Vector3 to, uint iContainerRecordRec, uint iDrawRequest, DisplayState state);
        /// <summary>
        /// eStyle is a byte and foreground is an unmarked bool at VARIANT_BOOL width. An enum-typed
        /// style must be cast to byte by the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceGrid(nint pDisplayList, byte eStyle, uint nSquaresAcross, uint iContainerRecordRec, uint iDrawRequest, DisplayState state, bool foreground);
        /// <summary>
        /// PlacePath takes no point data, so it uses the path built by the Path* calls. count is
        /// ref, so the native side sees the caller's starting value and can overwrite it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlacePath(nint pDisplayList, ref uint count, uint iContainerRecordRec, uint iDrawRequest, DisplayState state);
        /// <summary>
        /// Each WideVector2 corner is passed by value, as three separate copies.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint PlaceFilledTriangle(nint pDisplayList, WideVector2 a, WideVector2 b, WideVector2 c, uint iContainerRecordRec, uint iDrawRequest, DisplayState state);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint NewMesh([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string label);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DeleteMesh(nint mesh);
        /// <summary>
        /// The Matrix is passed by value, so the volume is computed for that transform without
        /// changing the caller's matrix.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        double GetMeshVolume(nint mesh, Matrix transform);

        /// <summary>
        /// The bool result is a single byte through I1. Under PreserveSig, a false return is the
        /// only sign of an unsuccessful render, because nothing is thrown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Render(nint hwnd, int texWidth, int texHeight);

        /// <summary>
        /// vertexCount and indexCount are the only lengths the native side gets: positions needs at
        /// least vertexCount entries and indices at least indexCount. For one triangle, that is
        /// vertexCount 3, indexCount 3 and indices {0, 1, 2}. triColours has no count of its own,
        /// and smooth is an unmarked bool at VARIANT_BOOL width.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void InitMeshBuffers(
            [System.Runtime.InteropServices.InAttribute()] nint pMesh,
            [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint vertexCount,
            [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] Vector3[] positions,
            [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint indexCount,
            [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] uint[] indices,
            [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] uint[] triColours,
            [System.Runtime.InteropServices.InAttribute()] bool smooth);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool RebuildDisplayListIndices(nint displayList);
        /// <summary>
        /// world2Pick is ref, so the native side reads the caller's matrix in place and may write
        /// back into it. forShadows is an unmarked bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool RebuildDisplayListDrawCalls(nint displayList, ref Matrix44 world2Pick, bool forShadows);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetPrimitiveState(nint displayList, int iRenderRec, DisplayState state);
        /// <summary>
        /// indexCount is the only length sent for piRenderRecs, so it must not exceed the array's
        /// length. justForSaving is a one-byte bool through I1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetSceneSubset(
            nint pDisplayList,
            [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint indexCount,
            [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] uint[] piRenderRecs,
            [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool justForSaving);
        /// <summary>
        /// The WorldToRay variant adds a Matrix44 passed by value. Neither variant returns a
        /// result, so whatever they determine stays on the native side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void HitTestRenderRecs(nint pDisplayList, DisplayState state, bool useGrowthClipPlanes, float tGrowth);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void HitTestRenderRecsWorldToRay(nint pDisplayList, Matrix44 worldToRay, DisplayState state, bool useGrowthClipPlanes, float tGrowth);
        /// <summary>
        /// The Vector3 struct is the direct native return value under PreserveSig.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Vector3 NearlyHitTestRenderRecs(nint pDisplayList, DisplayState state);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        int FrustumTestSphereExperiment(Matrix44 projectionOnly, Matrix44 transform, Vector3 centreWorld, float nRadiusWorld);
        /// <summary>
        /// The ref Vector3 inputs give the native side the caller's own storage. distance is out,
        /// so C# treats it as assigned after the call whether or not the native side wrote it, and
        /// it should be read together with the bool result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IntersectTriangle(ref Vector3 origin, ref Vector3 direction, ref Vector3 v0, ref Vector3 v1, ref Vector3 v2, out float distance);
        /// <summary>
        /// Both members take only the display-list handle. RecsReset and RemoveLastRec act on
        /// records added by earlier Place* calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void RecsReset(nint pDisplayList);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void RemoveLastRec(nint pDisplayList);
        /// <summary>
        /// iDisplayList defaults to 0 at the call site. fogColour is a packed uint and eRenderType
        /// is a RenderFlags value passed as its underlying integer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void RenderDisplayList(nint pDisplayList, uint fogColour, RenderFlags eRenderType, DisplayState state, int iDisplayList = 0);
        /// <summary>
        /// The bounding queries return a one-byte bool and write their results through ref
        /// parameters. The caller's variables keep their old values wherever the native side does
        /// not write.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMeshSphere(nint pMesh, ref Vector3 center, ref float radius);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMeshBoundingBox(nint pMesh, ref Vector3 min, ref Vector3 max);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetTransformedMeshBoundingBox(nint pMesh, Matrix44 transform, ref Vector3 min, ref Vector3 max);
        /// <summary>
        /// A managed object passed as IMatrixProcessor is exposed to the native side as a COM
        /// interface pointer, so the native side can call back into managed code before this method
        /// returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        Matrix GetViewToPick(IMatrixProcessor pProcessor);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint GetDefaultRenderTarget();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint GetDefaultDepthAndStencil();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetDepthBuffer(nint pDepthAndStencil);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetRenderTarget(nint pTarget, nint pDepthAndStencil);
        /// <summary>
        /// length is the only count the native side receives for pTargets. The three flags are
        /// unmarked bools at VARIANT_BOOL width, while stencil is a single byte and clearColour a
        /// packed uint.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetGBuffers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] nint[] pTargets, int length, nint pDepthAndStencil, bool bClearRTs, bool bClearDepth, bool bReverseZ, uint clearColour, byte stencil);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetRenderTargetViewportArea(nint pTarget, Vector2 area);
        /// <summary>
        /// Tessellation is a three-step sequence with state held on the native side. For a square
        /// with a square hole, for example, call StartTess with an estimate of 8, make one
        /// AddTessContour2 call per contour with 4 points each, then call EndTess, which delivers
        /// the output through the receiver's callbacks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void StartTess(uint nPointCountEstimate, int eWindingStyle, bool boundaryOnly);
        /// <summary>
        /// StartTess3 takes a WideVector3 normal, so it pairs with AddTessContour3 and its
        /// three-component points, just as StartTess pairs with AddTessContour2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void StartTess3(uint nPointCountEstimate, int eWindingStyle, bool boundaryOnly, WideVector3 normal);
        /// <summary>
        /// nPointCountIn is the only length the native side receives, so it must not exceed
        /// pointsIn.Length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void AddTessContour2(
            [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] WideVector2[] pointsIn,
            uint nPointCountIn);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void AddTessContour3(
            [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] WideVector3[] pointsIn,
            uint nPointCountIn);
        /// <summary>
        /// EndTess is the only tessellation member with an output channel: results arrive as calls
        /// on the supplied IVertexReceiver while EndTess runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void EndTess(IVertexReceiver receiver);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetZClip(float near, float far);
        /// <summary>
        /// Both render targets are passed as raw handles. The source format travels as a plain uint
        /// with the type GetTextureFormat returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void CopyRenderTargetTo(nint pSourceRT, nint pDestRT, uint dxgi_sourceFormat);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void RememberPortalBBox(Vector4 visPixelBBox, nint pTarget);
        /// <summary>
        /// pBuffer is a raw nint, so no pinning is done for it: the memory must stay valid and
        /// fixed for nBufferLength bytes until the call returns. The delegate is turned into a
        /// native function pointer that lives only while the delegate object is alive, so the
        /// caller must keep a reference to it for as long as the native side may call it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool LoadDisplayList(nint pBuffer, long nBufferLength, nint pDisplayList, ushort version, nint pComparison, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)] DisplayList.MeshReferenceCallback refFn);
        /// <summary>
        /// fileHandle is a bare nint, so whatever owns that handle has to keep it open until the
        /// call returns. The version ushort parameter of the save members has the same type as
        /// LoadDisplayList's version.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SaveOneMesh(nint fileHandle, nint pMesh, ushort version);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SaveDisplayList(nint fileHandle, nint pDisplayList, ushort version);
        /// <summary>
        /// Each display-list array has its own count, and each count must not exceed its array's
        /// length. fileName is sent as an LPWStr for the duration of the call only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SaveDisplayListAsO2C([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string fileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] nint[] ppSolidDisplayLists, int nSolidDisplayLists, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] nint[] ppTransparentDisplayLists, int nTransparentDisplayLists);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SaveDisplayListAsSTL([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string sFileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] nint[] ppSolidDisplayLists, int nSolidDisplayLists);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void StairAnalysis(nint pMesh, Matrix transform);
        /// <summary>
        /// extraClipPlane is passed by value, while hitPos and iTriStart are ref parameters written
        /// into the caller's variables. The one-byte bool result is the outcome of the intersection
        /// test.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool MeshIntersectRayObjectSpace(nint pMesh, Vector3 start, Vector3 direction, Vector4 extraClipPlane, ref Vector3 hitPos, ref uint iTriStart);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void MeshClosestEdgePointToRayObjectSpace(nint pMesh, Vector3 start, Vector3 direction, Vector4 extraClipPlane, ref Vector3 closestPos);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void KillTick();
        /// <summary>
        /// The two wobbliness values are out and always count as assigned after the call. The
        /// plane, line and transform outputs are ref, so any of them the native side leaves
        /// untouched keep the caller's previous values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool InvestigatePoints([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] Vector3[] verts, int nVerts, out double nPlaneWobbliness, ref Vector4 planeEqn, out double nLineWobbliness, ref Vector3 lineOrigin, ref Vector3 lineDirection, ref Matrix44 transform);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool InvestigateMesh(nint pMesh, out double planeWobbliness, ref Vector4 planeFit, out double lineWobbliness, ref Vector3 lineOrigin, ref Vector3 lineDirection, ref Matrix44 transform);
        /// <summary>
        /// Four outputs come from one call: two ref points and two out doubles, with a one-byte
        /// bool as the return value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetClosestPointsOnInfiniteLines(Vector3 aStart, Vector3 aDirection, Vector3 bStart, Vector3 bDirection, ref Vector3 aClosest, ref Vector3 bClosest, out double aParameter, out double bParameter);
        /// <summary>
        /// ProcessPaint, ProcessSize, ProcessScroll and ProcessWindowPosChanging take window
        /// handles and message-style nint arguments and return pointer-sized values, the width of a
        /// window procedure result. In a WinForms WndProc override, such a result can be assigned
        /// to Message.Result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint ProcessPaint(nint hWnd, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool onScreen);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint PaintVideo(nint hWnd, int texWidth, int texHeight);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint ProcessSize(nint hWnd);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint ProcessScroll(nint hWnd, nint wParam, bool bVertical);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint ProcessWindowPosChanging(nint hWnd, nint lParam);
        /// <summary>
        /// LPStr converts the string to the ANSI code page, unlike the UTF-16 LPWStr strings
        /// elsewhere, so characters outside that code page do not survive the conversion. UnsetDC
        /// takes no argument and undoes whatever SetDC set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetDC([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string s);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void UnsetDC();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void EmptyDisplayList(nint pDisplayList);
        /// <summary>
        /// Both handles are display lists, and nothing is returned, so the moved meshes can only be
        /// reached afterwards through the destination list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void TransferMeshesOwnership(nint pSourceDisplayList, nint pDestDisplayList);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ShowOutstandingAllocations();
        /// <summary>
        /// The three counts are out ints. lodMode is sent as a four-byte unsigned value through U4,
        /// and omitting it sends Plan.View.LodMode.Max from the call site.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void GetMeshStats(nint mesh, out int indexCount, out int vertexCount, out int faceColourCount, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] Plan.View.LodMode lodMode = Plan.View.LodMode.Max);
        /// <summary>
        /// The out pointers point into native memory and are not owned by managed code. They can be
        /// read with Marshal.Copy or unsafe code, using element counts from GetMeshStats.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMeshPointers(nint mesh, out nint indices, out nint vertices);
        /// <summary>
        /// No counts travel with these arrays, so the caller must allocate each one large enough
        /// beforehand. GetMeshStats reports index, vertex and face-colour counts that can size
        /// them. The normals default of null at the call site is marshaled as a null pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void GetMeshData(nint mesh, [System.Runtime.InteropServices.OutAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] uint[] indices, [System.Runtime.InteropServices.OutAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] Vector3[] positions, [System.Runtime.InteropServices.OutAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] uint[] faceColours, [System.Runtime.InteropServices.OutAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] ZeroableNormal[] normals = null);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void AlterRenderRecColour(nint pDisplayList, int iRenderRec, uint argbColour, byte colourUse);
        /// <summary>
        /// bSelected has no MarshalAs and travels at VARIANT_BOOL width, while the return value is
        /// a one-byte bool through I1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool AlterRenderRecSelection(nint pDisplayList, int iRenderRec, bool bSelected);
        /// <summary>
        /// nAlterations is the only length the native side gets for iRenderRecs, so it must not
        /// exceed the array's length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool AlterRenderRecSelections(nint pDisplayList, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] int[] iRenderRecs, int nAlterations, bool bSelected);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetWindowHandle(nint hWnd);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void CaptureFrame();
        /// <summary>
        /// immediately is marshaled as a single byte through I1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void Present([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool immediately);
        /// <summary>
        /// No handle passes between CreateCompressorList, GetCompressorInfo, UseCompressor and
        /// DeleteCompressorList, so the list lives on the native side from the create call to the
        /// delete call, and the int monikers are only meaningful in between.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        int CreateCompressorList();
        /// <summary>
        /// For an out LPWStr string, the marshaler builds the managed string and then frees the
        /// native buffer with CoTaskMemFree, so the native side must allocate it with
        /// CoTaskMemAlloc. hasDialog is a one-byte bool through I1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCompressorInfo(int iMoniker, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] out string ppName, out int capsFlags, out int keyFrameRate, out int PFramesPerKey, out double quality, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] out bool hasDialog);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ShowCompressorConfigurationDialog(nint hwndParent);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool UseCompressor(int iMoniker, int nKeyFrameRate, int nPFramesPerKey, double nQuality);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DeleteCompressorList();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool RecordingVideo();
        /// <summary>
        /// millisecondsPerFrame is an int, so frame rates that do not divide 1000 evenly lose a
        /// fraction: 25 fps gives 40, while 30 fps gives 1000 / 30 = 33 after integer division,
        /// about 30.3 frames per second.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        int BeginVideo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string sFileName, int width, int height, int millisecondsPerFrame);
        /// <summary>
        /// BeginFrame returns a pointer-sized value. Frame content is added between BeginFrame and
        /// EndFrame, and EndVideo follows the last frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint BeginFrame();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void AddUnityShotToFrame(nint pDXShot2D, int nLeft, int nTop, int nWidth, int nHeight);
        /// <summary>
        /// Both IDCSink arguments are passed as COM interface pointers. The two nint handles are
        /// raw pointer-sized values the native side receives unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void AddModelToFrame(IDCSink viewerOwningVideo, IDCSink modelViewer, nint modelViewerHandle, int left, int top, int width, int height, nint unitySharedTextureHandle);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void CueStill([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string sFileName);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void EndFrame();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void EndVideo();
        /// <summary>
        /// OnMouseUp and OnMouseDown return one-byte bools, while OnMouseMove and OnMouseLeave
        /// return nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool OnMouseUp();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool OnMouseDown();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void OnMouseMove();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void OnMouseLeave();
        /// <summary>
        /// nVerts is the only length sent for verts. The three results are ref parameters written
        /// into the caller's variables.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void GetOrientedBoundingBox([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] Vector3[] verts, int nVerts, ref Vector3 halfLengths, ref Vector4 quat, ref Vector3 center);
        /// <summary>
        /// LPResult is a struct returned directly by the native function. nPlanes must not exceed
        /// planes.Length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        LPResult LinearSolve([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] Vector4[] planes, int nPlanes, Vector3 direction);
        /// <summary>
        /// tMin and tMax are ref, so the native side reads the caller's starting values and may
        /// replace them. The one-byte bool result reports the test's outcome.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HitTestMesh(nint meshPtr, Vector3 origin, Vector3 direction, ref float tMin, ref float tMax);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint MeshFor(nint pDisplayList, uint iRenderable);
        /// <summary>
        /// o2w is a Matrix44 copied by value. The postpone flag lets several calls here be followed
        /// by a single RebuildO2WDataTexture on the same display list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool AlterRenderRecO2W(nint pDisplayList, int iRenderRec, Matrix44 o2w, bool postponeDataTextureUpdate);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool RebuildO2WDataTexture(nint pDisplayList);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void CalculateHierarchicBounds(nint pDisplayList);
        /// <summary>
        /// bHittable is marshaled as a single byte through I1, as is bOmit in
        /// SetRenderRecOmitFromBounds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetRenderRecHittable(nint pDisplayList, int iRenderRec, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool bHittable);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void MoveMousePointsExperiment(int x, int y, ref Vector2 precise);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void CaptureDiagnostics([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool capture);
        /// <summary>
        /// Both arguments are raw handles. The call returns nothing, so the reference it adds can
        /// only be observed through other members.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void AddMeshReference(nint ptr, nint meshPtr);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetRenderRecOmitFromBounds(nint displayList, int iRenderRec, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool bOmit);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void NixContainerTranslationsAndScales(nint displayList);
        /// <summary>
        /// NewSilhouette returns a handle that InitSilhouetteFromTriangles,
        /// InitSilhouetteFromOthers, the silhouette query members and DelSilhouette take as ptr or
        /// silhouette.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        nint NewSilhouette([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string label);
        /// <summary>
        /// nTriPointsCountIn is the only length the native side receives, so it must not exceed
        /// triPointsIn.Length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void InitSilhouetteFromTriangles(nint ptr, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] WideVector2[] triPointsIn, uint nTriPointsCountIn);
        /// <summary>
        /// ptrsIn holds silhouette handles, and nPtrsIn is its only length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void InitSilhouetteFromOthers(nint ptr, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] nint[] ptrsIn, uint nPtrsIn);
        /// <summary>
        /// All six results are out parameters, so C# treats every one as assigned after the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void CalculateSilhouetteStats(nint ptr, out double grossArea, out double outerPerimeter, out int parts, out double holesArea, out double innerPerimeter, out int holes);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        int CountSilhouetteContours(nint ptr);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        int CountSilhouetteContourVertices(nint ptr);
        /// <summary>
        /// Contour vertices are delivered through the IVertexReceiver callbacks during the call,
        /// the same interface EndTess uses.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void EnumerateContourVertices(nint ptr, IVertexReceiver receiver);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DelSilhouette(nint silhouette);
        /// <summary>
        /// One direction and one set of timing values apply to every render record in iRenderRecs,
        /// and nAlterations is the array's only length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetGrowthSimulations(nint displayListPtr, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] int[] iRenderRecs, int nAlterations, Vector3 directionObj, float fractionComplete, float tStart, float tEnd);
        /// <summary>
        /// nAlterations is the single length for all five arrays, so each needs at least that many
        /// entries. With nAlterations 4, iRenderRecs, directionsObj, fractionComplete, tStart and
        /// tEnd each need four or more.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetDifferentGrowthSimulations(nint displayListPtr, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] int[] iRenderRecs, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] Vector3[] directionsObj, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] float[] fractionComplete, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] float[] tStart, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] float[] tEnd, int nAlterations);
        /// <summary>
        /// fractionCompleted and objPlane are ref parameters that receive the values for the given
        /// record at atTime.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void GetGrowthSimulationObjectPlane(nint displayListPtr, int iRenderRec, float atTime, ref float fractionCompleted, ref Vector4 objPlane);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetGrowthTime(float time);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ShowMeasurementButtons(bool showDOFs, bool showDimensions, bool showClearButton);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ShowClippingPlaneButtons(bool show);
        /// <summary>
        /// planeCount is the only length sent for worldPlanes, here and in SetWorldUserClipPlanes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetWorldFrustumCullPlanes([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] Vector4[] worldPlanes, int planeCount);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetWorldUserClipPlanes([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] Vector4[] worldPlanes, int planeCount);
        /// <summary>
        /// U1 and I1 both make a bool a single byte, so multiDrawAvailable has the same width as
        /// the I1 bools here. It is out and always counts as assigned after the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        ushort GetFeatureLevel([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] out bool multiDrawAvailable);
        /// <summary>
        /// indexCount is sent as a four-byte unsigned value and is the only length for indices.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool AddLodToMesh(nint meshPtr, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint indexCount, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] uint[] indices);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ClearLodCaches(nint dList);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        uint GetMonitorRefreshHertz();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetMeshMaterial(nint meshPtr, int materialID);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void AtlasCorruptionTest(nint displayListPtr);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ApplyAnyCameraTransition();
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void JustSetSelectionFlag(nint displayListPtr, uint primitive);
        /// <summary>
        /// count is the only length the native side receives for dyeOffsets. The same applies to
        /// rgb in SetClippingPlaneColours.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void EnableClippingDye([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] float[] dyeOffsets, int count);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetClippingPlaneColours([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] uint[] rgb, int count);
        /// <summary>
        /// The three results are ref parameters written into the caller's variables for the chosen
        /// face index.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void GetCameraCubePlacement(int face, ref Vector3 worldPos, ref Vector3 rot, ref float nOrthoZoom);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetHighlightColour(uint rgb);
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void SetPatternSettings(float smoothStart, float smoothEnd, float magnify2d, float magnify3d);
        /// <summary>
        /// The getter returns a one-byte bool through I1, while the setter's value has no MarshalAs
        /// and so travels at VARIANT_BOOL width.
        /// </summary>
        bool UseModelColours
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)][return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            set;
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void RememberDPIMagnification(float magnification);

        /// <summary>
        /// Neither the bool return nor the string has MarshalAs, so the result uses the COM default
        /// VARIANT_BOOL and the directory travels as a BSTR. Under PreserveSig, a false return is
        /// the only sign the load did not succeed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        bool LoadSkybox(string directory);

        /// <summary>
        /// pattern is a byte here, whereas the Pattern property is a uint, so wider values must be
        /// narrowed by the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void AlterRenderRecPattern(nint displayListPtr, int primitive, byte pattern);

        /// <summary>
        /// The shared handle is a raw pointer-sized value with no ownership transfer expressed in
        /// the signature.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void ReceiveUnityScreenShot(nint sharedHandle);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        void DoSomethingWithUnityShot(nint sharedHandle, nint nullAction);
    }
}

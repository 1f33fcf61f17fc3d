/*
 * Puts a thin layer over an IDC drawing interface. It sets colours and patterns and keeps a stack
 * of display lists, the top one being the current list. It creates native-resource wrappers for
 * fonts, textures, render targets, silhouettes and display lists and records them in per-kind
 * lists, so each kind can be deleted at once. It also forwards picking, world-ray casts and
 * display-list loading and saving to the IDC. Nearly every member works through dc, which this
 * class never assigns, so dc must be set before they are used.
 */
using System.Text;
using Apex;

namespace Apex;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

public class DDC
{
    /// <summary>
    /// Text that debugging code collects for display beside the view.
    /// </summary>
    public StringBuilder debugString = new StringBuilder();

    /// <summary>
    /// What a tessellation is of, passed to IDC.StartTess in place of a point count.
    /// </summary>
    public enum eDDCRepresentationClasses
    {
        /// <summary>
        /// The only representation class defined here.
        /// </summary>
        TESS_BR_CURVE_BOUNDED_SURFACE,
    }

    public IDC dc { get; set; }
    public DisplayList HUDDisplayList { get; set; }
    public DisplayList Tool3DDisplayList { get; set; }
    public DisplayList SolidDisplayList { get; set; }
    public Node current;
    /// <summary>
    /// Static and shared by all instances; CastRay sets it for the length of its native ray cast
    /// and clears it afterwards.
    /// </summary>
    public static bool CastingWorldRay;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Pattern(uint pattern)
    {
        dc.Pattern = pattern;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void FigureColour(uint colour)
    {
        dc.LineOrFigureColour = colour;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Colour(uint colour)
    {
        dc.GroundColour = colour;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Colour(System.Drawing.Color colour)
    {
        dc.GroundColour = colour.ARGB();
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Colour(System.Drawing.Color colour, uint alpha)
    {
        dc.GroundColour = colour.ARGB(alpha);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Colour(uint colour, uint alpha)
    {
        // Keeps the low 24 bits of colour and puts alpha in the top byte. Example: 0x80112233 with
        // alpha 0xFF gives 0xFF112233. Any alpha bits above the lowest eight are shifted out.
        dc.GroundColour = (colour & 0x00FFFFFF) | (alpha << 24);
    }

    /// <summary>
    /// The top of this stack is what DisplayList returns.
    /// </summary>
    Stack<DisplayList> displayListStack = new Stack<DisplayList>();
    public void PushDisplayList(DisplayList newDList, RenderContext context)
    {
        var oldDList = DisplayList;
        displayListStack.Push(newDList);
        // The new list is bound and caught up with the ancestral draw nodes only when it pipes
        // into a different target than the list that was on top. Pushing onto an empty stack
        // compares against null.
        if (oldDList?.PipeInto != newDList.PipeInto)
        {
            newDList.Use();
            newDList.CatchUpContainment(context.ancestralDrawNodes);
        }
    }
    /// <summary>
    /// Pops the top list. The returned list is the one just popped, and the list now on top is rebound
    /// only when its PipeInto target differs from the popped one.
    /// </summary>
    public DisplayList PopDisplayList(RenderContext context)
    {
        // Stack.Pop throws InvalidOperationException when nothing has been pushed, so pushes and
        // pops must pair up.
        var from = displayListStack.Pop();
        var to = DisplayList;
        // After the last pop, to is null and nothing is rebound.
        if (to != null && from.PipeInto != to.PipeInto)
        {
            to.Use();
            to.CatchUpContainment(context.ancestralDrawNodes);
        }
        return from;
    }

    public DisplayList DisplayList
    {
        // Null while the stack is empty.
        get { return displayListStack.Count > 0 ? displayListStack.Peek() : null; }
    }

    public void StackTransform(Action action)
    {
        // The push and the pop use the same value, 71, around the action.
        dc.PushTransform(71);
        action();
        dc.PopTransform(71);
    }

    public Matrix GetViewToPick()
    {
        return dc.GetViewToPick(Matrix.mp);
    }
    public Matrix GetPickToView()
    {
        // The inverse of the same matrix GetViewToPick returns.
        Matrix44 viewToPick = dc.GetViewToPick(Matrix.mp);
        return viewToPick.Inverted;
    }
    public MeshCollection Meshes { get; private set; }
    public DDC()
    {
        Meshes = new MeshCollection(this);
    }
    public SilhouetteWrapper NewSilhouetteFromTris(string name, WideVector2[] triPoints, int count)
    {
        // Each factory hands its wrapper the list that the matching Delete method later empties.
        return new SilhouetteWrapper(dc, name, silhouetteWrappers, triPoints, count);
    }
    public SilhouetteWrapper NewSilhouetteFromSilhouettes(string name, IEnumerable<SilhouetteWrapper> sweeps)
    {
        // Only the native pointers of the given silhouettes are passed on.
        IntPtr[] sweepPtrs = sweeps.Select(s => s.ptr).ToArray();
        return new SilhouetteWrapper(dc, name, silhouetteWrappers, sweepPtrs, sweepPtrs.Length);
    }
    public FontWrapper NewFont(string name)
    {
        return new FontWrapper(dc, name, fontWrappers);
    }
    public TextureWrapper NewTexture(string name)
    {
        return new TextureWrapper(dc, name, textureWrappers, true);
    }
    public RenderTargetWrapper NewRenderTarget(string name, int width, int height, int samples, int nUsage)
    {
        return new RenderTargetWrapper(dc, name, textureWrappers, width, height, samples, nUsage);
    }
    public DepthAndStencilWrapper NewDepthAndStencil(string name, int width, int height, int samples)
    {
        return new DepthAndStencilWrapper(dc, name, textureWrappers, width, height, samples);
    }
    public DisplayList NewDisplayList(string name, DisplayState state = default, DisplayList pipeInto = null)
    {
        return new DisplayList(this, name, displayListWrappers, state, pipeInto);
    }
    internal void DelistDisplayList(DisplayList displayList)
    {
        // A null list is ignored. Otherwise its arrays are cleared, it leaves displayListWrappers,
        // its link to this DDC is cleared, and its native memory is disposed last.
        if (displayList == null)
            return;
        displayList.ClearArrays();
        displayListWrappers.Remove(displayList);
        displayList.ClearDDC();
        displayList.DisposeUnmanaged();
    }
    public void DeleteDisplayList(ref DisplayList dList)
    {
        // Takes the variable by ref so the caller's reference is nulled after the list is
        // released.
        DelistDisplayList(dList);
        dList = null;
    }
    public TextureWrapper FindTexture(string name)
    {
        // Linear search; the first wrapper whose name matches wins, and null means none.
        foreach (TextureWrapper tw in textureWrappers)
            if (tw.name == name)
                return tw;
        return null;
    }
    public void SetDefaultRenderTargets()
    {
        IntPtr rtDef = dc.GetDefaultRenderTarget();
        IntPtr dsDef = dc.GetDefaultDepthAndStencil();
        dc.SetRenderTarget(rtDef, dsDef);
    }
    public void SetRenderTarget(RenderTargetWrapper colourBuffer, DepthAndStencilWrapper depthBuffer)
    {
        // A null depth buffer is sent as IntPtr.Zero; colourBuffer must not be null.
        IntPtr depthPtr = (depthBuffer != null) ? depthBuffer.ptr : IntPtr.Zero;
        dc.SetRenderTarget(colourBuffer.ptr, depthPtr);
    }
    public void SetGBuffers(RenderTargetWrapper[] buffers, DepthAndStencilWrapper depthBuffer, bool bClearRTs, bool bClearDepth, uint clearColour, byte stencil)
    {
        IntPtr[] buffersArray = new IntPtr[buffers.Length];
        // Null entries in buffers are sent as IntPtr.Zero, so slots keep their positions.
        for (int i = 0; i < buffers.Length; ++i)
            if (buffers[i] == null)
                buffersArray[i] = IntPtr.Zero;
            else
                buffersArray[i] = buffers[i].ptr;
        IntPtr depthPtr = (depthBuffer != null) ? depthBuffer.ptr : IntPtr.Zero;
        dc.SetGBuffers(buffersArray, buffers.Length, depthPtr, bClearRTs, bClearDepth, false, clearColour, stencil);
    }
    public void DeleteSilhouettes()
    {
        IWrapper<IntPtr>.DeleteListContents(silhouetteWrappers);
    }
    public void DeleteFonts()
    {
        IWrapper<IntPtr>.DeleteListContents(fontWrappers);
    }
    public void DeleteTextures()
    {
        IWrapper<IntPtr>.DeleteListContents(textureWrappers);
    }
    public List<IWrapper<IntPtr>> fontWrappers = new List<IWrapper<IntPtr>>();
    public List<IWrapper<IntPtr>> textureWrappers = new List<IWrapper<IntPtr>>();
    public List<IWrapper<IntPtr>> displayListWrappers = new List<IWrapper<IntPtr>>();
    public List<IWrapper<IntPtr>> silhouetteWrappers = new List<IWrapper<IntPtr>>();
    public void DeleteDisplayLists()
    {
        IWrapper<IntPtr>.DeleteListContents(displayListWrappers);
    }
    public void Pick(IDC dc, Plan plan, ref PickInfo pick, bool needsPainting)
    {
        // With no plan, or when needsPainting is true, nothing happens.
        if (plan == null)
        {
            return;
        }
        Plan.View planView = plan.PlanView;
        if (!needsPainting)
        {
            // The pick position is stored before the hit test runs, and the hit test's time in
            // milliseconds goes to the plan's debug lines.
            planView.TrackballPickPos = pick.PickPos.Wide;
            Stopwatch timeHitTest = Stopwatch.StartNew();
            PickInfo.EnsureHitTestPerformed(dc, ref pick, planView.Plan.Portal);
            planView.Plan.AddDebugLine($"hit test duration {timeHitTest.ElapsedMilliseconds} ms");
        }
    }

    public static PickInfo CastRay(Plan.View planView, in Apex.Vector3 worldOrigin, in Apex.Vector3 worldDirection)
    {
        CastingWorldRay = true;
        PickInfo result = new PickInfo(new Point(0, 0), false);
        // Builds a transform from the normalised direction, translated to the world origin, then
        // inverts it for the native cast.
        Matrix44 rayTransform = ((Matrix)worldDirection.Normalized.Wide.GetExampleTransformMatrixAccidentallyFlippingHandedness().Narrow).Translate(worldOrigin);
        rayTransform = rayTransform.Inverted;

        planView.DDC.dc.CastRay(rayTransform, ref result);
        planView.OnPickEnd(ref result);
        CastingWorldRay = false;
        // A zero display-list pointer in the result means the ray hit nothing, and null is
        // returned.
        if (result.DisplayListPtr == (IntPtr)0)
            return null;
        return result;
    }

    FontWrapper defaultFont;
    public FontWrapper DefaultFont
    {
        get
        {
            // Made on first access. ForgetWrappers drops the reference, so the next access creates
            // a new font.
            if (defaultFont == null)
                defaultFont = NewFont("Arial");
            return defaultFont;
        }
    }

    public void ForgetWrappers()
    {
        defaultFont = null;
    }
    internal bool LoadDisplayList(UnmanagedMemStream stream, Plan.View planView, DisplayList displayList, DisplayList.QuickLoadHeader header, DisplayList comparison)
    {
        System.Int64 start = stream.Position;
        // Counts bytes from the stream's current position up to the header's uncompressed size.
        // Example: size 1000 at position 64 loads 936 bytes.
        System.Int64 numBytesToLoad = header.UncompressedSize - start;
        // Reentrancy is blocked only for the length of the native load.
        Plan.View.PreventReentrancy(true);
        // With no comparison list, the list being loaded is its own comparison.
        var success = dc.LoadDisplayList(stream.Address, numBytesToLoad, displayList.PipeInto.ptr, header.LoadVersion, (comparison ?? displayList).PipeInto.ptr, new DisplayList.MeshReferenceCallback(displayList.OnNonStaticMeshReference));
        Plan.View.PreventReentrancy(false);
        return success;
    }
    internal bool SaveDisplayList(System.IO.FileStream file, DisplayList displayList)
    {
        // An invalid file handle returns false without calling the IDC.
        if (file.SafeFileHandle.IsInvalid)
        {
            // failed
            return false;
        }
        // Passed to the IDC unchanged, along with the raw handle of the file and the list's
        // PipeInto target.
        const byte callbackUserFlags = 49;
        return dc.SaveDisplayList(file.SafeFileHandle.DangerousGetHandle(), displayList.PipeInto.ptr, callbackUserFlags);
    }
}

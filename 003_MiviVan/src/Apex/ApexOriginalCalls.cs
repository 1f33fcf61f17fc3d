using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace Apex
{
    //#############################
    // GlobalConstants
    //#############################
    #region 00 GlobalConstants
    public enum CursorMode
    {
        Standard,
        AddClippingPlane,
        Measure,
    }
    public enum GizmoPickAction
    {
        None,
        RollTo,
        ResetCamera,
        ShowHide,
        NoMeasure,
        MeasureHoriz,
        MeasureVert,
        MeasureFree,
        MeasureCorner,
        MeasureEdge,
        MeasureFace,
        MeasureMesh,
        HideAllClipPlanes,
        AddClipPlane,
        PullClipPlane,
        SlantClipPlane,
        TurnClipPlane,

        /// <summary>
        /// Makes the enum cover the full 32-bit range when it is passed to native code.
        /// </summary>
        ForceUINT = 0x7fffffff
    }
    public enum DisplayState
    {
        Hidden,
        Transparent,
        Solid,
        Unsure,
    }
    [Flags]
    public enum DisplayLayer
    {
        None = 1,
        Transparent = 2,
        Solid = 4,
        DontKnow = 8,
        /// <summary>
        /// Dummy has the same value as Solid, so a value of 4 cannot be told apart from Solid. None
        /// is bit 1, not zero, so an empty value means no layer bit at all.
        /// </summary>
        Dummy = 4,
    }
    /// <summary>
    /// Stored file versions are compared by number, so existing values must never change and gaps
    /// stay unused. Latest aliases the highest entry and must be moved when a new one is added.
    /// </summary>
    public enum DocumentVersion
    {
        One = 1,
        DashInfoAdded = 2,
        InfiniteLines = 3,	// Finite lines are defaulted to infinite
        TypeCache = 4,	// Cached views in all nodes
        StreamPositions = 5,	// When view lost, it doesn't crash
        TrimmedCurveVars = 6,	// IfcTrimmedCurve has no 'variant'
        Comparable = 7,	// Switched off IfcReverseDifferences
        IfcFileDataInfo = 8,	// Reads IfcDescription, Implementation Level and Structural data location
        OverrideColour = 9,	// Clever Moran settings
        Doubles = 10,	// Coords to double format
        IfcVerification = 11,	// IfcVerification works
        IfcSerialization = 12,	// fix problems when serializing ifc files
        SplitsInMeta = 13,	// splits stored in meta and quantity data format fix - note on the protected builds these are ignored
        QuantityCountToDouble = 14,
        QtyValuesToDouble = 15,  // housing qtys to doubles in preparation for Ifc4
        WideDirections = 16,	// IfcDirection to have 3d or 2d option
        BoolArrays = 17,
        Measurements = 20,  // support for measurements in IFC files
        Fix43Matrices = 23,	// If3DistanceExpression cartesians with factors, isDef was not set, this fixes it
        ExtendedMeasurements = 27,  // measurements with object selectable on markups
        MoreDoubles = 30,
        Ifc4Add2Tc1 = 35,
        Ifc4x1 = 40,
        EmptyStrings = 42,  // Strings empty
        NoticedNODButNotEmptyStrings = 45,
        EmptyStringsAndNOD = 50,  // Start of numeric header
        BSpline2DArrayButNotCartXForm = 53,
        CartXFormOpAxesButNotBSpline2DArray = 55,
        BSpline2DAndCartXForm = 60,  // changes in IfcBSplineCurveWithKnotsAndWeights, IfcBSplineSurfaceWithKnotsAndWeights, IfcCartesianTransformationOperator
        Latest = BSpline2DAndCartXForm
    }
    public enum CommandGroup
    {
        File = 1000,
        Unity = 1500,   // interaction with Unity Game Engine
        Edit = 2000,
        View = 3000,
        Extra = 4000,
        Window = 5000,
        Help = 6000,
        Solid = 6001,
        Transparent = 6002,
        Hidden = 6003,
        AmbientShading = 6004,
        Multisampling = 6005,
        Colours = 6006,
        Split = 6007,
    }
    public static class CommandFlags
    {
        /// <summary>
        /// Flags combine by bitwise OR, so 3 means enabled and checked.
        /// </summary>
        public const int Disabled = 0;
        public const int Enabled = 1;
        public const int Checked = 2;
    }
    public enum Command
    {
        Idle = (int)CommandGroup.File,

        /// <summary>
        /// The value is 1346. FileOpen and Exit follow as 1347 and 1348, below the explicit 1350 of
        /// FileSave.
        /// </summary>
        FileNew = Idle + 346, //346
        FileOpen,
        Exit,
        FileSave = Idle + 350,
        FileSaveAs,
        FileMru = Idle + 354,
        FileClose = Idle + 356,
        FileMerge,
        FileUnload,

        Clear = (int)CommandGroup.Edit + 11,
        FindIDInTree,
        LocateIn3D,

        Properties = (int)CommandGroup.Edit + 100,
        ShowView = (int)CommandGroup.View + 100,// Do not overload this command - useful for commands that activate or show windows
        ToolBarList,
        Refresh = (int)CommandGroup.View + 111,

        WindowAutoHide = (int)CommandGroup.View + 305,
        WindowClose = (int)CommandGroup.View + 300,

        /// <summary>
        /// Help commands start at 6100, above the Solid to Split groups at 6001 to 6007. NewLine2D
        /// therefore lands on 6102.
        /// </summary>
        TomFirst = (int)CommandGroup.Help + 100,

        NewViewPort,
        NewLine2D, //6102

        NewCircle2D,
        NewPolyLine2D,
        NewRectangle2D,
        NewAngle2D = (TomFirst + 7),

        SelectThisObjectOnlyExpandingTree,
        TogglePerspective = (TomFirst + 21),
        ToggleDebugText,

        /// <summary>
        /// SolidAll, TransparentAll and HiddenAll are fifty apart (6176, 6226, 6276), which leaves
        /// room for fifty implicit commands after each.
        /// </summary>
        SolidAll = (TomFirst + 76),
        TransparentAll = (TomFirst + 126),
        HiddenAll = (TomFirst + 176),

        FollowTreeReference = (TomFirst + 209),

        MultisamplingX1,
        MultisamplingX2,
        MultisamplingX4,
        MultisamplingX8,
        AmbientShadingNone,
        AmbientShadingQuarter,
        AmbientShadingHalf,
        AmbientShadingFull,
        /// <summary>
        /// Implicit numbering gives 6318, 6319 and 6320 here. Code may step from SolidLayer by
        /// offset, so order matters.
        /// </summary>
        SolidLayer,		// these three are coupled so should be in order DO NOT REORDER
        TransparencyLayer,
        HiddenLayer,
        Background,		// these two are same deal
        SetTypeColour,
        SetInstanceColour,
        HideInstance,
        CompareIfcFiles,
        TestSerialization,
        /// <summary>
        /// Pinned at 6328. TestSerialization lands at 6326, which leaves 6327 free.
        /// </summary>
        ShowBackFaces = (TomFirst + 228),
        SplitSelected,
        CancelSplit,

        TransparentInstance,
        SolidInstance,

        GridSplitSelectedGlobal,
        UnsplitSelected,

        SaveSplits,
        LoadSplits,
        ClearSplits,
        GridSplitSelectedLocal,

        MergeSplits,
        UnmergeSplits,

        FreehandSplitSelected,
        SplitByObjectMiddles,

        MarkAsObjectSplitter,
        SplitByObjectSides,

        SaveModelTransforms, //saving/loading each in different format "Trf" and "Trs"
        LoadModelTransforms,

        GenerateCrossSection,

        /// <summary>
        /// RefreshStats is 6348 and SendSelectedMeshToUnity is pinned at 6350, so only one more
        /// implicit entry fits here before values collide.
        /// </summary>
        RefreshStats,

        SendSelectedMeshToUnity = (TomFirst + 250),

        /// <summary>
        /// Values 6351 to 6355. They act as one radio group.
        /// </summary>
        SetUnityModeNone, // SetUnityModeX are mutually exclusive i.e. radio button and should not be reordered
        SetUnityModeEditor,
        SetUnityModeSeparate,
        SetUnityModePartial, //merge all non-"dynamic" meshes, and all colour-filtered "dynamic" meshes
        SetUnityModeTotal, //merge all meshes

        /// <summary>
        /// TomLast is 6999, so every command from TomFirst on must stay below 7000, where Translate
        /// sits.
        /// </summary>
        TomLast = (TomFirst + 899),
        Translate = TomLast + 1,
    }
    public enum ColourUse
    {
        //same order as in the new preference colour get/set api
        GroundDiffuse,
        FigureDiffuse,
        /// <summary>
        /// Count equals the number of colour slots (2) and must stay last.
        /// </summary>
        Count,
        /// <summary>The main colour, the ground diffuse.</summary>
        Main = GroundDiffuse,
        /// <summary>Every slot below Count at once, e.g. to give a type one colour throughout.</summary>
        AllTypicalDrawstyles = -1,
    }
    #endregion


    //#############################
    // ICMesh
    //#############################
    #region 01 ICMesh
    [ComImport, Guid("835D7B02-1D6C-48b0-B809-115D7DC5FF01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public interface ICMesh
    {
        /// <summary>
        /// The HRESULT is returned as an int instead of being thrown. nPreClipPlanes and nPlanes
        /// must not exceed their array lengths. bestPos and nonUnitNormal are written back, and the
        /// normal is not normalised.
        /// </summary>
        [PreserveSig]
        int ClippedByPlanes([In, MarshalAs(UnmanagedType.LPArray)] Vector4[] objectPreClipPlanes, int nPreClipPlanes,
            [In, MarshalAs(UnmanagedType.LPArray)] Vector4[] objectSpacePlanes, int nPlanes,
         Vector4 plungerPlaneObjectSpace, ref Vector3 bestPos, ref Vector3 nonUnitNormal);
    }
    #endregion

}

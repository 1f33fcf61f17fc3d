/*
 * Declares the COM interfaces through which managed code reaches a host's task collection and
 * ribbon tab collection, and the enums whose member names match the host's own constants. The
 * interfaces have no managed bodies: each call is routed by its DispId to the COM object behind
 * the interface. ITaskBases creates tasks and summary tasks and returns them late-bound, while
 * IRibbonTabs returns typed RibbonTab objects and can be walked with foreach. The enums rely on C#
 * numbering rules, so the position of each member fixes its integer value.
 */
namespace Teamplan
{
    /// <summary>
    /// Declared as a COM type. The GUID and DispIds must match the host's type library
    /// exactly, because calls are dispatched by these numbers, not by the member names.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Reflection.DefaultMember("Item")]
    [System.Runtime.InteropServices.Guid("A57A0000-0200-2149-B2C5-00C0DF438041")]
    public interface ITaskBases : IDODLDispatch, System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId 0 is the COM default member, and DefaultMember("Item") matches it, so the
        /// collection can also be read through an indexer. Whether index counts from zero or one is
        /// left to the host.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        TaskBase Item([System.Runtime.InteropServices.In] int index);

        /// <summary>
        /// The second argument is a VARIANT. Leaving it out passes Type.Missing, and the host then
        /// decides the duration or end. The return is IDispatch, late-bound as embedded interop types
        /// give it, so the caller assigns it to the task interface it expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(268437412)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        dynamic AddTask([System.Runtime.InteropServices.In] System.DateTime start_date, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object duration_or_end_date);

        /// <summary>
        /// The return is also IDispatch, late-bound. Passing only a date leaves the content of
        /// the summary to the host.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(268437413)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        dynamic AddSummaryTask([System.Runtime.InteropServices.In] System.DateTime drawn_date);
    }

    /// <summary>
    /// Unlike ITaskBases, this interface derives only from IEnumerable. Enumeration goes through
    /// the DispId -4 member below rather than a dispatch base.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Reflection.DefaultMember("Item")]
    [System.Runtime.InteropServices.Guid("A57A0000-0201-0027-B2C5-00C0DF438041")]
    public interface IRibbonTabs : System.Collections.IEnumerable
    {
        /// <summary>
        /// The property and its getter both carry DispId 498, so a read of Count dispatches to that
        /// one number.
        /// </summary>
        [System.Runtime.InteropServices.DispId(498)]
        int Count
        {
            // Only a getter is declared, so Count is read-only from managed code and assigning it
            // does not compile.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(498)]
            get;
        }

        /// <summary>
        /// As in ITaskBases, DispId 0 makes Item the default member, but the result is marshalled
        /// as a typed RibbonTab interface rather than as late-bound IDispatch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(0)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RibbonTab Item([System.Runtime.InteropServices.In] int index);

        /// <summary>
        /// DispId -4 is the standard COM id for a new enumerator. The custom marshaler wraps the
        /// returned COM enumerator in a .NET IEnumerator, which lets foreach over the collection
        /// work.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// The position argument is an optional VARIANT. Leaving it out sends Type.Missing. Unlike
        /// AddTask, the new tab comes back as an early-bound RibbonTab, so no cast from dynamic is
        /// needed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1073741825)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RibbonTab Add([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object position);
    }

    /// <summary>
    /// No member has an initialiser, so values count from zero in declaration order. For example,
    /// ppWHITE is 0, ppBLACK is 1 and ppRED is 2, and adding or reordering a member renumbers every
    /// member after it.
    /// </summary>
    public enum ppColour
    {
        ppWHITE,
        ppBLACK,
        ppRED,
        ppGREEN,
        ppBLUE,
        ppCYAN,
        ppYELLOW,
        ppMAGENTA,
        ppLGREY,
        ppDGREY,
        ppDARK_RED,
        ppDARK_GREEN,
        ppDARK_BLUE,
        ppDARK_CYAN,
        ppDARK_YELLOW,
        ppDARK_MAGENTA,
        ppWHEAT,
        ppMEDIUM_GOLDENROD,
        ppGOLDENROD,
        ppKHAKI,
        ppMEDIUM_FOREST_GREEN,
        ppFOREST_GREEN,
        ppDARK_OLIVE_GREEN,
        ppDARK_PURPLE,
        ppSPRING_GREEN,
        ppMEDIUM_SPRING_GREEN,
        ppYELLOW_GREEN,
        ppGREEN_YELLOW,
        ppPALE_GREEN,
        ppLIME_GREEN,
        ppSEA_GREEN,
        ppVERY_DARK_GREEN,
        ppAQUAMARINE,
        ppMEDIUM_AQUAMARINE,
        ppCADET_BLUE,
        ppLIGHT_STEEL_BLUE,
        ppSKY_BLUE,
        ppSTEEL_BLUE,
        ppCORNFLOWER_BLUE,
        ppMIDNIGHT_BLUE,
        ppLIGHT_BLUE,
        ppTURQUOISE,
        ppMEDIUM_TURQUOISE,
        ppSLATE_BLUE,
        ppDARK_TURQUOISE,
        ppMEDIUM_ORCHID,
        ppDARK_ORCHID,
        ppNAVY,
        ppTHISTLE,
        ppPLUM,
        ppORCHID,
        ppBLUE_VIOLET,
        ppMEDIUM_VIOLET_RED,
        ppVIOLET_RED,
        ppDARK_SLATE_BLUE,
        ppVIOLET,
        ppPINK,
        ppTANNED,
        ppGOLD,
        ppORANGE,
        ppCORAL,
        ppBROWN,
        ppMAROON,
        ppINDIAN_RED,
        ppDEEP_PINK,
        ppSIENNA,
        ppFIREBRICK,
        ppSALMON,
        ppLIGHT_GREY,
        ppGREY,
        ppDIM_GREY,
        ppDARK_SLATE_GREY,
        /// <summary>
        /// The system colour entries keep counting from the named colours, so ppSYSTEM_3DDKSHADOW
        /// is 72. Pairs such as ppSYSTEM_3DHILIGHT (75) and ppSYSTEM_3DHIGHLIGHT (76) are separate
        /// members with different numbers.
        /// </summary>
        ppSYSTEM_3DDKSHADOW,
        ppSYSTEM_3DFACE,
        ppSYSTEM_BTNFACE,
        ppSYSTEM_3DHILIGHT,
        ppSYSTEM_3DHIGHLIGHT,
        ppSYSTEM_BTNHILIGHT,
        ppSYSTEM_BTNHIGHLIGHT,
        ppSYSTEM_3DLIGHT,
        ppSYSTEM_3DSHADOW,
        ppSYSTEM_BTNSHADOW,
        ppSYSTEM_ACTIVEBORDER,
        ppSYSTEM_ACTIVECAPTION,
        ppSYSTEM_APPWORKSPACE,
        ppSYSTEM_BACKGROUND,
        ppSYSTEM_DESKTOP,
        ppSYSTEM_BTNTEXT,
        ppSYSTEM_CAPTIONTEXT,
        ppSYSTEM_GRAYTEXT,
        ppSYSTEM_HIGHLIGHT,
        ppSYSTEM_HIGHLIGHTTEXT,
        ppSYSTEM_INACTIVEBORDER,
        ppSYSTEM_INACTIVECAPTION,
        ppSYSTEM_INACTIVECAPTIONTEXT,
        ppSYSTEM_INFOBK,
        ppSYSTEM_INFOTEXT,
        ppSYSTEM_MENU,
        ppSYSTEM_MENUTEXT,
        ppSYSTEM_SCROLLBAR,
        ppSYSTEM_WINDOW,
        ppSYSTEM_WINDOWFRAME,
        ppSYSTEM_WINDOWTEXT
    }

    /// <summary>
    /// Two members, numbered 0 and 1 in the order shown.
    /// </summary>
    public enum ppExecLocale
    {
        ppExecuteOnServer,
        ppExecuteOnClient
    }

    /// <summary>
    /// Values run from 0 for ppGlobalMacroFile to 4 for ppCSAddInMacroFile.
    /// </summary>
    public enum ppMacroButtonType
    {
        ppGlobalMacroFile,
        ppUserMacroFile,
        ppAddInMacroFile,
        ppAddInDirectoryMacro,
        ppCSAddInMacroFile
    }

    /// <summary>
    /// Each case-sensitive member directly follows its plain form. So ppMatchEquals is 0 and
    /// ppMatchEqualsCase is 1, and the regex group takes 8 to 11, with ppMatchDefined at 12 and
    /// ppMatchLesserEqual at 17.
    /// </summary>
    public enum ppMatchCondition
    {
        ppMatchEquals,
        ppMatchEqualsCase,
        ppMatchNotEqual,
        ppMatchNotEqualCase,
        ppMatchContains,
        ppMatchContainsCase,
        ppMatchNotContained,
        ppMatchNotContainedCase,
        ppMatchRegex,
        ppMatchNotRegex,
        ppMatchRegexCase,
        ppMatchNotRegexCase,
        ppMatchDefined,
        ppMatchUndefined,
        ppMatchGreater,
        ppMatchLesser,
        ppMatchGreaterEqual,
        ppMatchLesserEqual
    }

    /// <summary>
    /// Numbering is implicit from zero, so ppNULL is 0, ppSOLID is 8 and ppCLEAR, the last member,
    /// is 41.
    /// </summary>
    public enum ppPattern
    {
        ppNULL,
        ppDOTS_1,
        ppDOTS_2,
        ppCROSSHATCH_1,
        ppCROSSHATCH_2,
        ppCROSSHATCH_3,
        ppPLAID_1,
        ppDOTS_3,
        ppSOLID,
        ppBRICKS_1,
        ppBRICKS_2,
        ppCARET,
        ppY,
        ppTWEED,
        ppDOTS_4,
        ppDOTS_5,
        ppBRICKS_3,
        ppEGYPT,
        ppDOT_CHECK,
        ppBALLS,
        ppSHELLS,
        ppTILES,
        ppCHESS_1,
        ppCHESS_2,
        ppHERRING,
        ppHATCH_1,
        ppHATCH_1_R,
        ppHATCH_2,
        ppHATCH_2_R,
        ppCROSSHATCH_4,
        ppVERTICAL_1,
        ppHORIZONTAL_1,
        ppCHECK_1,
        ppHATCH_3,
        ppHATCH_3_R,
        ppHATCH_4,
        ppHATCH_4_R,
        ppCROSSHATCH_5,
        ppVERTICAL_2,
        ppHORIZONTAL_2,
        ppCHECK_2,
        ppCLEAR
    }

    /// <summary>
    /// The enum has no [Flags] attribute. ppExpandBoth is simply the fourth member with value 3,
    /// and ppIncludeTaskPoolItems is 7.
    /// </summary>
    public enum ppTqlQueryOption
    {
        ppNoExpansion,
        ppExpandSummaries,
        ppExpandCharts,
        ppExpandBoth,
        ppExpandSummariesKeepContents,
        ppExpandAndDiscardSummariesKeepContents,
        ppExpandAndDiscardSummariesKeepContentsSort,
        ppIncludeTaskPoolItems
    }

    /// <summary>
    /// Values run from 0 for ppBoolean to 7 for ppDuration, following declaration order.
    /// </summary>
    public enum ppUDTFieldType
    {
        ppBoolean,
        ppInteger,
        ppFloat,
        ppString,
        ppDate,
        ppEnum,
        ppURL,
        ppDuration
    }

    /// <summary>
    /// Explicit initialisers leave gaps, and a member without one takes the previous value plus
    /// one. For example, ppExtensionData is 0, ppProjectSummary is 2, ppMacrosObject is 3 and
    /// ppBaselineSummary is 4. Numbers in a gap, such as 1 or 5, have no name; casting them to this
    /// enum still succeeds, but ToString then yields only the digits.
    /// </summary>
    public enum ppObjectType
    {
        ppExtensionData,
        ppProjectSummary = 2,
        ppMacrosObject,
        ppBaselineSummary,
        ppCodeLibraryEntry = 6,
        ppBar,
        ppCodeLibrary,
        ppLinkCategory = 10,
        ppCalendar,
        ppException,
        ppWorkPattern = 17,
        ppTaskCompletedSection,
        ppTask = 21,
        ppMilestone,
        ppExpandedTask,
        ppHammockTask,
        ppLink,
        ppTimeUnit = 27,
        ppPaneSet,
        ppNestedPaneSetPaneDefn,
        ppViewDefn,
        ppProgressPeriod = 37,
        ppDateZonePaneDefn = 40,
        ppProjectTreePaneDefn = 42,
        ppBarchartPaneDefn = 45,
        ppHistoDataPaneDefn,
        ppHistoGraphPaneDefn,
        ppGenericPaneDefn,
        /// <summary>
        /// This run counts up from ppBarchartPaneDefn = 45, so ppRavExplorerPaneDefn is 49, and the
        /// explicit 58 on the next member skips 50 to 57.
        /// </summary>
        ppRavExplorerPaneDefn,
        ppTableDefinition = 58,
        ppSprDataPaneDefn,
        ppSprColumnSelectorPaneDefn,
        ppConsumableResource,
        ppPermanentResource,
        ppPermResourceSkill,
        ppConsumableDemandAllocation,
        ppConsumableScheduledAllocation,
        ppPermanentDemandAllocation,
        ppPermanentScheduledAllocation,
        /// <summary>
        /// The allocation run above ends with ppPermanentScheduledAllocation at 67, so this
        /// initialiser skips 68 to 70. The following members then count on from 71 up to
        /// ppCostCentre at 77, before ppCostAllocation jumps to 79.
        /// </summary>
        ppAllocationCompletedSection = 71,
        ppAllocationGroup,
        ppConsumableResourceInGroup,
        ppPermanentResourceInGroup,
        ppCostInGroup,
        ppWorkUnit,
        ppCostCentre,
        ppCostAllocation = 79,
        ppCurrencyUnit,
        ppTextAnnotation,
        ppOleAnnotation,
        ppPictureAnnotation,
        ppBookedOutSet,
        ppBookedObjectStatus,
        ppResourceGraphDefinition = 88,
        ppHistogramReport = 90,
        ppSort = 93,
        ppFieldAccessGroup = 97,
        ppUser = 101,
        ppCostAndIncomeRate,
        ppPrintProfile,
        ppStandardWork,
        ppAnnotationCategory = 106,
        ppFilter = 111,
        /// <summary>
        /// The initialiser 112 equals the value ppFilter + 1 would give anyway. It keeps
        /// ppFilterCriteria at 112 even if ppFilter's own value changes.
        /// </summary>
        ppFilterCriteria = 112,
        ppReport = 136,
        ppReportedObject,
        ppReportedField,
        ppTaskBase = 149,
        ppCostOrResAllocation = 154,
        ppTabularReport = 160,
        ppTabularReportFormatting = 161,
        ppPublishedData = 167,
        ppCustomTimeUnit = 176,
        ppArchiveInformationSummary = 178,
        ppEmbeddedBorder = 182,
        ppOrphanage = 183,
        ppArchivedChart = 185,
        ppWbsEntry = 190,
        ppHierarchyAppearance = 193,
        /// <summary>
        /// ppLobDataPaneDefn and ppLobGraphPaneDefn take 194 and 195 from ppHierarchyAppearance =
        /// 193, so ppViewCategory's explicit 197 leaves 196 unnamed.
        /// </summary>
        ppLobDataPaneDefn,
        ppLobGraphPaneDefn,
        ppViewCategory = 197,
        ppSortCategory,
        ppFilterCategory,
        ppTableDefinitionCategory,
        /// <summary>
        /// Counting from ppViewCategory = 197, ppFormula is 201, and ppFormulaCategory's explicit
        /// 203 leaves 202 without a name.
        /// </summary>
        ppFormula,
        ppFormulaCategory = 203,
        ppUatGridPaneDefn = 207,
        ppIFCProductSearch = 211,
        ppIFCProductSelection,
        ppIFCModel = 215,
        ppModelSnapshot = 218,
        ppModelSnapshotCategory,
        ppTimelineSettings = 221,
        ppResourceCurve = 223,
        ppRuvPropsPaneDefn,
        ppRuvDataPaneDefn,
        ppRuvGraphPaneDefn,
        ppIFCModelSplitData,
        ppIFCModelExtraData = 229,
        ppIFCGroupModel = 231,
        ppIFCModelFlyPast = 235,
        ppSecurityGroup,
        ppProjectRights,
        ppSiteProgressData = 239,
        ppIFCSimulationProfile = 242,
        ppIFCObject = 244,
        ppIFCSiteObjectData = 247,
        ppPortalData,
        ppMilestoneAppearance,
        ppBookedOutSummary,
        ppBookedOutObjectChange = 253,
        ppBarchartCalendarPaneDefn = 260,
        ppPublishSettings,
        ppPbsEntry,
        ppViewProjectData = 264,
        ppProjectData,
        ppUserProjectData,
        ppQualityCheck = 268,
        ppIFCObjectAction = 274,
        ppExtensionObject = 276,
        ppTimelineData,
        ppMaterial = 278,
        /// <summary>
        /// As with ppFilterCriteria, the explicit 279 equals the implicit value after ppMaterial =
        /// 278.
        /// </summary>
        ppTaskActivity = 279,
        ppTaskActivityTemplate = 281,
        /// <summary>
        /// ppSummaryTask sits at 15000, far above the other values, so any code that treats these
        /// numbers as a small contiguous range, such as an array index, would not cover it.
        /// </summary>
        ppSummaryTask = 15000
    }
}

using System.Runtime.InteropServices;

namespace Teamplan
{
    /// <summary>
    /// Member order fixes each colour's numeric value, starting at zero for ppWHITE. The
    /// application receives these integers over COM, so inserting or reordering members changes
    /// which colour is sent.
    /// </summary>
    [TypeIdentifier("a57a0000-0200-711b-b2c5-00c0df438041", "Teamplan.ppColour")]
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
        /// The system colour members follow the named palette and continue its numbering. Several
        /// of them share one system colour under different spellings, but each still has its own
        /// distinct value here.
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
        ppSYSTEM_WINDOWTEXT,
    }

    /// <summary>
    /// Values are implicit and run from zero in declaration order. They must keep matching the
    /// application's numbering, so new members go only at the end.
    /// </summary>
    [TypeIdentifier("a57a0000-0200-711b-b2c5-00c0df438041", "Teamplan.ppCurrencyUnitNegativeCurrencyFormat")]
    public enum ppCurrencyUnitNegativeCurrencyFormat
    {
        ppPfs,
        ppFhfs,
        ppFsfh,
        ppFsrh,
        ppPrs,
        ppFhrs,
        ppRhrs,
        ppRsrh,
        ppFhsrs,
        ppFhfss,
        ppRssh,
        ppFsfsrh,
        ppFssfh,
        ppRhsrs,
        ppPfss,
        ppPrss,
    }

    /// <summary>
    /// The four values run from zero to three in declaration order, and the application interprets
    /// them by position.
    /// </summary>
    [TypeIdentifier("a57a0000-0200-711b-b2c5-00c0df438041", "Teamplan.ppCurrencyUnitPositiveCurrencyFormat")]
    public enum ppCurrencyUnitPositiveCurrencyFormat
    {
        ppPfFs,
        ppPfRs,
        ppPfFss,
        ppPfRss,
    }

    /// <summary>
    /// ppDivBy is zero and ppMulBy is one. A value outside these two is not a member of the enum
    /// even though it casts without error.
    /// </summary>
    [TypeIdentifier("a57a0000-0200-711b-b2c5-00c0df438041", "Teamplan.ppCurrencyUnitRateType")]
    public enum ppCurrencyUnitRateType
    {
        ppDivBy,
        ppMulBy,
    }

    /// <summary>
    /// The order gives ppFs the value zero through ppSf at three. Reordering would silently change
    /// the link kind the application receives.
    /// </summary>
    [TypeIdentifier("a57a0000-0200-711b-b2c5-00c0df438041", "Teamplan.ppLinkKind")]
    public enum ppLinkKind
    {
        ppFs,
        ppSs,
        ppFf,
        ppSf,
    }

    /// <summary>
    /// Values are explicit and not contiguous, so the gaps are not members. Casting an unlisted
    /// integer still compiles but names no member. Hex and decimal literals are mixed, for example
    /// 0x1C is 28, between 27 and 29.
    /// </summary>
    [TypeIdentifier("a57a0000-0200-711b-b2c5-00c0df438041", "Teamplan.ppObjectType")]
    public enum ppObjectType
    {
        ppExtensionData = 0,
        ppProjectSummary = 2,
        ppMacrosObject = 3,
        ppBaselineSummary = 4,
        ppCodeLibraryEntry = 6,
        ppBar = 7,
        ppCodeLibrary = 8,
        ppLinkCategory = 10,
        ppCalendar = 11,
        ppException = 12,
        ppWorkPattern = 17,
        ppTaskCompletedSection = 18,
        ppTask = 21,
        ppMilestone = 22,
        ppExpandedTask = 23,
        ppHammockTask = 24,
        ppLink = 25,
        ppTimeUnit = 27,
        /// <summary>
        /// 0x1C equals 28.
        /// </summary>
        ppPaneSet = 0x1C,
        ppNestedPaneSetPaneDefn = 29,
        ppViewDefn = 30,
        ppProgressPeriod = 37,
        ppDateZonePaneDefn = 40,
        ppProjectTreePaneDefn = 42,
        ppBarchartPaneDefn = 45,
        ppHistoDataPaneDefn = 46,
        ppHistoGraphPaneDefn = 47,
        ppGenericPaneDefn = 48,
        ppRavExplorerPaneDefn = 49,
        ppTableDefinition = 58,
        ppSprDataPaneDefn = 59,
        ppSprColumnSelectorPaneDefn = 60,
        ppConsumableResource = 61,
        ppPermanentResource = 62,
        ppPermResourceSkill = 63,
        ppConsumableDemandAllocation = 64,
        ppConsumableScheduledAllocation = 65,
        ppPermanentDemandAllocation = 66,
        ppPermanentScheduledAllocation = 67,
        ppAllocationCompletedSection = 71,
        ppAllocationGroup = 72,
        ppConsumableResourceInGroup = 73,
        ppPermanentResourceInGroup = 74,
        ppCostInGroup = 75,
        ppWorkUnit = 76,
        ppCostCentre = 77,
        ppCostAllocation = 79,
        ppCurrencyUnit = 80,
        ppTextAnnotation = 81,
        ppOleAnnotation = 82,
        ppPictureAnnotation = 83,
        ppBookedOutSet = 84,
        ppBookedObjectStatus = 85,
        ppResourceGraphDefinition = 88,
        ppHistogramReport = 90,
        ppSort = 93,
        /// <summary>
        /// 0x61 equals 97, so 96 and values from 98 to 100 are not members.
        /// </summary>
        ppFieldAccessGroup = 0x61,
        ppUser = 0x65,
        ppCostAndIncomeRate = 0x66,
        ppPrintProfile = 103,
        ppStandardWork = 104,
        ppAnnotationCategory = 0x6A,
        ppFilter = 0x6F,
        ppFilterCriteria = 112,
        /// <summary>
        /// From here the values jump, 0x88 being 136, and members do not run in steps of one.
        /// </summary>
        ppReport = 0x88,
        ppReportedObject = 0x89,
        ppReportedField = 0x8A,
        ppTaskBase = 0x95,
        ppCostOrResAllocation = 0x9A,
        ppTabularReport = 160,
        ppTabularReportFormatting = 0xA1,
        ppPublishedData = 0xA7,
        ppCustomTimeUnit = 0xB0,
        ppArchiveInformationSummary = 0xB2,
        ppEmbeddedBorder = 0xB6,
        ppOrphanage = 0xB7,
        ppArchivedChart = 0xB9,
        ppWbsEntry = 190,
        ppHierarchyAppearance = 0xC1,
        ppLobDataPaneDefn = 0xC2,
        ppLobGraphPaneDefn = 0xC3,
        ppViewCategory = 0xC5,
        ppSortCategory = 0xC6,
        ppFilterCategory = 0xC7,
        ppTableDefinitionCategory = 200,
        ppFormula = 0xC9,
        ppFormulaCategory = 0xCB,
        ppUatGridPaneDefn = 0xCF,
        ppIFCProductSearch = 0xD3,
        ppIFCProductSelection = 0xD4,
        ppIFCModel = 0xD7,
        ppModelSnapshot = 0xDA,
        ppModelSnapshotCategory = 0xDB,
        ppTimelineSettings = 0xDD,
        ppResourceCurve = 0xDF,
        ppRuvPropsPaneDefn = 0xE0,
        ppRuvDataPaneDefn = 0xE1,
        ppRuvGraphPaneDefn = 0xE2,
        ppIFCModelSplitData = 0xE3,
        ppIFCModelExtraData = 0xE5,
        ppIFCGroupModel = 0xE7,
        ppIFCModelFlyPast = 0xEB,
        ppSecurityGroup = 0xEC,
        ppProjectRights = 0xED,
        ppSiteProgressData = 0xEF,
        ppIFCSimulationProfile = 0xF2,
        ppIFCObject = 0xF4,
        ppIFCSiteObjectData = 0xF7,
        ppPortalData = 0xF8,
        ppMilestoneAppearance = 0xF9,
        ppBookedOutSummary = 250,
        ppBookedOutObjectChange = 0xFD,
        ppBarchartCalendarPaneDefn = 260,
        ppPublishSettings = 0x105,
        ppPbsEntry = 0x106,
        ppViewProjectData = 0x108,
        ppProjectData = 0x109,
        ppUserProjectData = 0x10A,
        ppQualityCheck = 0x10C,
        /// <summary>
        /// 0x3A98 equals 15000, far above every other member.
        /// </summary>
        ppSummaryTask = 0x3A98,
    }

    /// <summary>
    /// ppNULL is zero and ppCLEAR, the last member, is 41. Both the COM side and stored settings
    /// depend on these positions.
    /// </summary>
    [TypeIdentifier("a57a0000-0200-711b-b2c5-00c0df438041", "Teamplan.ppPattern")]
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
        ppCLEAR,
    }

    /// <summary>
    /// ppSortInvalidType is zero, which makes it the default value of a field of this type that was
    /// never assigned.
    /// </summary>
    [TypeIdentifier("a57a0000-0200-711b-b2c5-00c0df438041", "Teamplan.ppSortAttributeFieldType")]
    public enum ppSortAttributeFieldType
    {
        ppSortInvalidType,
        ppSortFieldType,
        ppSortCodeType,
        ppSortUdfType,
    }

    /// <summary>
    /// The numeric order from zero is what crosses COM, so members must stay in place.
    /// </summary>
    [TypeIdentifier("a57a0000-0200-711b-b2c5-00c0df438041", "Teamplan.ppSortTokenType")]
    public enum ppSortTokenType
    {
        ppSttHierarchy,
        ppSttWbs,
        ppSttBar,
        ppSttTask,
        ppSttPermanentResource,
        ppSttPermanentSkill,
        ppSttPermanentAllocation,
        ppSttCostCentre,
        ppSttCostAllocation,
        ppSttConsumableResource,
        ppSttConsumableAllocation,
    }

    /// <summary>
    /// Values run from zero to three by position, and reordering them would change which sort view
    /// is meant.
    /// </summary>
    [TypeIdentifier("a57a0000-0200-711b-b2c5-00c0df438041", "Teamplan.ppSortViewType")]
    public enum ppSortViewType
    {
        ppBarTaskSort,
        ppPermanentResourceSort,
        ppCostCentreSort,
        ppConsumableResourceSort,
    }

    /// <summary>
    /// Values run from zero to two in declaration order, with zero meaning not started.
    /// </summary>
    [TypeIdentifier("a57a0000-0200-711b-b2c5-00c0df438041", "Teamplan.ppTaskProcessState")]
    public enum ppTaskProcessState
    {
        ppTpsNotStarted,
        ppTpsInProgress,
        ppTpsCompleted,
    }
}

namespace PowerNet3.Resources.Langauages {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class LangRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal LangRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PowerNet3.Resources.Langauages.LangRes", typeof(LangRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get => resourceCulture;
            set => resourceCulture = value;
        }
        
        internal static string _CULTURE {
            get => ResourceManager.GetString("_CULTURE", resourceCulture);
        }
        
        internal static string AllFiles {
            get => ResourceManager.GetString("AllFiles", resourceCulture);
        }
        
        internal static string AllImageFiles {
            get => ResourceManager.GetString("AllImageFiles", resourceCulture);
        }
        
        internal static string Analysing_Links {
            get => ResourceManager.GetString("Analysing_Links", resourceCulture);
        }
        
        internal static string Analysing_Tasks {
            get => ResourceManager.GetString("Analysing_Tasks", resourceCulture);
        }
        
        internal static string Bad_UnrecognisedFile {
            get => ResourceManager.GetString("Bad_UnrecognisedFile", resourceCulture);
        }
        
        internal static string BadCurrencyConversion {
            get => ResourceManager.GetString("BadCurrencyConversion", resourceCulture);
        }
        
        internal static string BadCurrencyDetail {
            get => ResourceManager.GetString("BadCurrencyDetail", resourceCulture);
        }
        
        internal static string BadDateFormat {
            get => ResourceManager.GetString("BadDateFormat", resourceCulture);
        }
        
        internal static string BadPrinterDriver {
            get => ResourceManager.GetString("BadPrinterDriver", resourceCulture);
        }
        
        internal static string BadText {
            get => ResourceManager.GetString("BadText", resourceCulture);
        }
        
        internal static string BadView {
            get => ResourceManager.GetString("BadView", resourceCulture);
        }
        
        internal static string Bitmaps {
            get => ResourceManager.GetString("Bitmaps", resourceCulture);
        }
        
        internal static string BlankImage {
            get => ResourceManager.GetString("BlankImage", resourceCulture);
        }
        
        internal static string Cancel {
            get => ResourceManager.GetString("Cancel", resourceCulture);
        }
        
        internal static string CantConnect_No_APP {
            get => ResourceManager.GetString("CantConnect_No_APP", resourceCulture);
        }
        
        internal static string CantConnect_No_Disposed {
            get => ResourceManager.GetString("CantConnect_No_Disposed", resourceCulture);
        }
        
        internal static string CantConnect_No_Proj {
            get => ResourceManager.GetString("CantConnect_No_Proj", resourceCulture);
        }
        
        internal static string CantConnect_No_Tasks {
            get => ResourceManager.GetString("CantConnect_No_Tasks", resourceCulture);
        }
        
        internal static string CantConnect_No_View {
            get => ResourceManager.GetString("CantConnect_No_View", resourceCulture);
        }
        
        internal static string CantConnect_Unexpected {
            get => ResourceManager.GetString("CantConnect_Unexpected", resourceCulture);
        }
        
        internal static string ChooseImage {
            get => ResourceManager.GetString("ChooseImage", resourceCulture);
        }
        
        internal static string CloningDirectory {
            get => ResourceManager.GetString("CloningDirectory", resourceCulture);
        }
        
        internal static string CostCentresRootNode {
            get => ResourceManager.GetString("CostCentresRootNode", resourceCulture);
        }
        
        internal static string CreatingDirectory {
            get => ResourceManager.GetString("CreatingDirectory", resourceCulture);
        }
        
        internal static string Custom_DateFormat {
            get => ResourceManager.GetString("Custom_DateFormat", resourceCulture);
        }
        
        internal static string DataType_Boolean {
            get => ResourceManager.GetString("DataType_Boolean", resourceCulture);
        }
        
        internal static string DataType_Date {
            get => ResourceManager.GetString("DataType_Date", resourceCulture);
        }
        
        internal static string DataType_NumericFloat {
            get => ResourceManager.GetString("DataType_NumericFloat", resourceCulture);
        }
        
        internal static string DataType_NumericInt {
            get => ResourceManager.GetString("DataType_NumericInt", resourceCulture);
        }
        
        internal static string DataType_String {
            get => ResourceManager.GetString("DataType_String", resourceCulture);
        }
        
        internal static string DataType_URL {
            get => ResourceManager.GetString("DataType_URL", resourceCulture);
        }
        
        internal static string DefaultView {
            get => ResourceManager.GetString("DefaultView", resourceCulture);
        }
        
        internal static string DispalySelectedTaskProperties {
            get => ResourceManager.GetString("DispalySelectedTaskProperties", resourceCulture);
        }
        
        internal static string DownloadMirilio {
            get => ResourceManager.GetString("DownloadMirilio", resourceCulture);
        }
        
        internal static string DualScroll_tooltip {
            get => ResourceManager.GetString("DualScroll_tooltip", resourceCulture);
        }
        
        internal static string Empty_CompactPreView {
            get => ResourceManager.GetString("Empty_CompactPreView", resourceCulture);
        }
        
        internal static string Empty_mainPreView {
            get => ResourceManager.GetString("Empty_mainPreView", resourceCulture);
        }
        
        internal static string Empty_mainView {
            get => ResourceManager.GetString("Empty_mainView", resourceCulture);
        }
        
        internal static string EmptyCompactView {
            get => ResourceManager.GetString("EmptyCompactView", resourceCulture);
        }
        
        internal static string Err_loadPropertyList {
            get => ResourceManager.GetString("Err_loadPropertyList", resourceCulture);
        }
        
        internal static string Err_LoadSettings {
            get => ResourceManager.GetString("Err_LoadSettings", resourceCulture);
        }
        
        internal static string Err_SaveSettings {
            get => ResourceManager.GetString("Err_SaveSettings", resourceCulture);
        }
        
        internal static string FailedToChangeLangauge {
            get => ResourceManager.GetString("FailedToChangeLangauge", resourceCulture);
        }
        
        internal static string FailViewCheck {
            get => ResourceManager.GetString("FailViewCheck", resourceCulture);
        }
        
        internal static string FileNotfound {
            get => ResourceManager.GetString("FileNotfound", resourceCulture);
        }
        
        internal static string Files {
            get => ResourceManager.GetString("Files", resourceCulture);
        }
        
        internal static string FitToXPages {
            get => ResourceManager.GetString("FitToXPages", resourceCulture);
        }
        
        internal static string Formatting {
            get => ResourceManager.GetString("Formatting", resourceCulture);
        }
        
        internal static string FormExceedsScreenSize {
            get => ResourceManager.GetString("FormExceedsScreenSize", resourceCulture);
        }
        
        internal static string frm_Caption_CodePicker {
            get => ResourceManager.GetString("frm_Caption_CodePicker", resourceCulture);
        }
        
        internal static string frm_Caption_CostPicker {
            get => ResourceManager.GetString("frm_Caption_CostPicker", resourceCulture);
        }
        
        internal static string frm_Caption_UDFPicker {
            get => ResourceManager.GetString("frm_Caption_UDFPicker", resourceCulture);
        }
        
        internal static string frm_Select_CodeLibTagLine {
            get => ResourceManager.GetString("frm_Select_CodeLibTagLine", resourceCulture);
        }
        
        internal static string frm_Select_CostLibTagLine {
            get => ResourceManager.GetString("frm_Select_CostLibTagLine", resourceCulture);
        }
        
        internal static string frm_Select_UDFTagLine {
            get => ResourceManager.GetString("frm_Select_UDFTagLine", resourceCulture);
        }
        
        internal static string GlobalDisplayFormatingOptions {
            get => ResourceManager.GetString("GlobalDisplayFormatingOptions", resourceCulture);
        }
        
        internal static string GraphicsLibraryFilenotFound {
            get => ResourceManager.GetString("GraphicsLibraryFilenotFound", resourceCulture);
        }
        
        internal static string GraphicsLibraryMaxed {
            get => ResourceManager.GetString("GraphicsLibraryMaxed", resourceCulture);
        }
        
        internal static string GraphicsLibraryMaxed_detail {
            get => ResourceManager.GetString("GraphicsLibraryMaxed_detail", resourceCulture);
        }
        
        internal static string GraphicsLibraryUnknownFormat {
            get => ResourceManager.GetString("GraphicsLibraryUnknownFormat", resourceCulture);
        }
        
        internal static string GraphicsLibraryURINotAllowed {
            get => ResourceManager.GetString("GraphicsLibraryURINotAllowed", resourceCulture);
        }
        
        internal static string Help {
            get => ResourceManager.GetString("Help", resourceCulture);
        }
        
        internal static string helpURL_Default {
            get => ResourceManager.GetString("helpURL_Default", resourceCulture);
        }
        
        internal static string helpURL_Formats {
            get => ResourceManager.GetString("helpURL_Formats", resourceCulture);
        }
        
        internal static string helpURL_ImageManager {
            get => ResourceManager.GetString("helpURL_ImageManager", resourceCulture);
        }
        
        internal static string HelpURL_messagelog {
            get => ResourceManager.GetString("HelpURL_messagelog", resourceCulture);
        }
        
        internal static string helpURL_Picker {
            get => ResourceManager.GetString("helpURL_Picker", resourceCulture);
        }
        
        internal static string HelpURL_Printing {
            get => ResourceManager.GetString("HelpURL_Printing", resourceCulture);
        }
        
        internal static string HelpURL_ShapeManager {
            get => ResourceManager.GetString("HelpURL_ShapeManager", resourceCulture);
        }
        
        internal static string HelpURL_TaskProperties {
            get => ResourceManager.GetString("HelpURL_TaskProperties", resourceCulture);
        }
        
        internal static string ImagfileOpenFilter {
            get => ResourceManager.GetString("ImagfileOpenFilter", resourceCulture);
        }
        
        internal static string ImportImageBrowser {
            get => ResourceManager.GetString("ImportImageBrowser", resourceCulture);
        }
        
        internal static string ImportImageCollectionBrowser {
            get => ResourceManager.GetString("ImportImageCollectionBrowser", resourceCulture);
        }
        
        internal static string InterfaceLanguage {
            get => ResourceManager.GetString("InterfaceLanguage", resourceCulture);
        }
        
        internal static string InvalidLine {
            get => ResourceManager.GetString("InvalidLine", resourceCulture);
        }
        
        internal static string InvalidPropertyValueSelected {
            get => ResourceManager.GetString("InvalidPropertyValueSelected", resourceCulture);
        }
        
        internal static string ItemNotInProject {
            get => ResourceManager.GetString("ItemNotInProject", resourceCulture);
        }
        
        internal static string langMnu_Chinese {
            get => ResourceManager.GetString("langMnu_Chinese", resourceCulture);
        }
        
        internal static string langMnu_English {
            get => ResourceManager.GetString("langMnu_English", resourceCulture);
        }
        
        internal static string langMnu_French {
            get => ResourceManager.GetString("langMnu_French", resourceCulture);
        }
        
        internal static string langMnu_German {
            get => ResourceManager.GetString("langMnu_German", resourceCulture);
        }
        
        internal static string langMnu_Polish {
            get => ResourceManager.GetString("langMnu_Polish", resourceCulture);
        }
        
        internal static string langMnu_Russian {
            get => ResourceManager.GetString("langMnu_Russian", resourceCulture);
        }
        
        internal static string langMnu_Spanish {
            get => ResourceManager.GetString("langMnu_Spanish", resourceCulture);
        }
        
        internal static string langMnu_Swedish {
            get => ResourceManager.GetString("langMnu_Swedish", resourceCulture);
        }
        
        internal static string Languages_Mnu {
            get => ResourceManager.GetString("Languages_Mnu", resourceCulture);
        }
        
        internal static string lbl_by {
            get => ResourceManager.GetString("lbl_by", resourceCulture);
        }
        
        internal static string LinkOptions_Apperance_Criticality {
            get => ResourceManager.GetString("LinkOptions_Apperance_Criticality", resourceCulture);
        }
        
        internal static string LinkOptions_Apperance_Criticality_NearCritical {
            get => ResourceManager.GetString("LinkOptions_Apperance_Criticality_NearCritical", resourceCulture);
        }
        
        internal static string LinkOptions_Apperance_LongestPath {
            get => ResourceManager.GetString("LinkOptions_Apperance_LongestPath", resourceCulture);
        }
        
        internal static string LinkOptions_Apperance_PowerpojectStyles {
            get => ResourceManager.GetString("LinkOptions_Apperance_PowerpojectStyles", resourceCulture);
        }
        
        internal static string LinkOptions_Apperance_Predecessor_Successor_View {
            get => ResourceManager.GetString("LinkOptions_Apperance_Predecessor_Successor_View", resourceCulture);
        }
        
        internal static string LinkOptions_Apperance_RandomColours {
            get => ResourceManager.GetString("LinkOptions_Apperance_RandomColours", resourceCulture);
        }
        
        internal static string LinkOptions_RoundLinks {
            get => ResourceManager.GetString("LinkOptions_RoundLinks", resourceCulture);
        }
        
        internal static string LinkPredSucc_Lock_tooltip {
            get => ResourceManager.GetString("LinkPredSucc_Lock_tooltip", resourceCulture);
        }
        
        internal static string LinkPredSucc_LockOff {
            get => ResourceManager.GetString("LinkPredSucc_LockOff", resourceCulture);
        }
        
        internal static string LinkPredSucc_LockOn {
            get => ResourceManager.GetString("LinkPredSucc_LockOn", resourceCulture);
        }
        
        internal static string LinkProperties {
            get => ResourceManager.GetString("LinkProperties", resourceCulture);
        }
        
        internal static string LinkType_Ff {
            get => ResourceManager.GetString("LinkType_Ff", resourceCulture);
        }
        
        internal static string LinkType_FinFin {
            get => ResourceManager.GetString("LinkType_FinFin", resourceCulture);
        }
        
        internal static string LinkType_FinStar {
            get => ResourceManager.GetString("LinkType_FinStar", resourceCulture);
        }
        
        internal static string LinkType_Fs {
            get => ResourceManager.GetString("LinkType_Fs", resourceCulture);
        }
        
        internal static string LinkType_Sf {
            get => ResourceManager.GetString("LinkType_Sf", resourceCulture);
        }
        
        internal static string LinkType_Ss {
            get => ResourceManager.GetString("LinkType_Ss", resourceCulture);
        }
        
        internal static string LinkType_StarFin {
            get => ResourceManager.GetString("LinkType_StarFin", resourceCulture);
        }
        
        internal static string LinkType_StarStar {
            get => ResourceManager.GetString("LinkType_StarStar", resourceCulture);
        }
        
        internal static string Load {
            get => ResourceManager.GetString("Load", resourceCulture);
        }
        
        internal static string MainFormTitle {
            get => ResourceManager.GetString("MainFormTitle", resourceCulture);
        }
        
        internal static string ManageImages {
            get => ResourceManager.GetString("ManageImages", resourceCulture);
        }
        
        internal static string ManageShapes {
            get => ResourceManager.GetString("ManageShapes", resourceCulture);
        }
        
        internal static string ManageTaskProperties {
            get => ResourceManager.GetString("ManageTaskProperties", resourceCulture);
        }
        
        internal static string MessageLog {
            get => ResourceManager.GetString("MessageLog", resourceCulture);
        }
        
        internal static string MilestoneDurationSymbol {
            get => ResourceManager.GetString("MilestoneDurationSymbol", resourceCulture);
        }
        
        internal static string MISSING {
            get => ResourceManager.GetString("MISSING", resourceCulture);
        }
        
        internal static string MissingCodeLibrary {
            get => ResourceManager.GetString("MissingCodeLibrary", resourceCulture);
        }
        
        internal static string MissingCodeLibrary_Title {
            get => ResourceManager.GetString("MissingCodeLibrary_Title", resourceCulture);
        }
        
        internal static string MissingCostCentre {
            get => ResourceManager.GetString("MissingCostCentre", resourceCulture);
        }
        
        internal static string MissingCostCentre_Title {
            get => ResourceManager.GetString("MissingCostCentre_Title", resourceCulture);
        }
        
        internal static string MissingImageList {
            get => ResourceManager.GetString("MissingImageList", resourceCulture);
        }
        
        internal static string MissingParameter {
            get => ResourceManager.GetString("MissingParameter", resourceCulture);
        }
        
        internal static string MissingUDF {
            get => ResourceManager.GetString("MissingUDF", resourceCulture);
        }
        
        internal static string MissingUDF_Title {
            get => ResourceManager.GetString("MissingUDF_Title", resourceCulture);
        }
        
        internal static string MixedCurrencyMath {
            get => ResourceManager.GetString("MixedCurrencyMath", resourceCulture);
        }
        
        internal static string NewFile {
            get => ResourceManager.GetString("NewFile", resourceCulture);
        }
        
        internal static string NewUser {
            get => ResourceManager.GetString("NewUser", resourceCulture);
        }
        
        internal static string No_DateFormat {
            get => ResourceManager.GetString("No_DateFormat", resourceCulture);
        }
        
        internal static string NoCode {
            get => ResourceManager.GetString("NoCode", resourceCulture);
        }
        
        internal static string NoCommonData {
            get => ResourceManager.GetString("NoCommonData", resourceCulture);
        }
        
        internal static string Nodes {
            get => ResourceManager.GetString("Nodes", resourceCulture);
        }
        
        internal static string NoLinkSelect {
            get => ResourceManager.GetString("NoLinkSelect", resourceCulture);
        }
        
        internal static string NoLinkSelectDescripton {
            get => ResourceManager.GetString("NoLinkSelectDescripton", resourceCulture);
        }
        
        internal static string NoPaperTypes {
            get => ResourceManager.GetString("NoPaperTypes", resourceCulture);
        }
        
        internal static string NoParentRightsDescription {
            get => ResourceManager.GetString("NoParentRightsDescription", resourceCulture);
        }
        
        internal static string NoRowNumber {
            get => ResourceManager.GetString("NoRowNumber", resourceCulture);
        }
        
        internal static string NoSettings {
            get => ResourceManager.GetString("NoSettings", resourceCulture);
        }
        
        internal static string NoShapes {
            get => ResourceManager.GetString("NoShapes", resourceCulture);
        }
        
        internal static string NoShapesDetail {
            get => ResourceManager.GetString("NoShapesDetail", resourceCulture);
        }
        
        internal static string NOT_Rescheduled {
            get => ResourceManager.GetString("NOT_Rescheduled", resourceCulture);
        }
        
        internal static string NOT_Rescheduled_Warning {
            get => ResourceManager.GetString("NOT_Rescheduled_Warning", resourceCulture);
        }
        
        internal static string NotconnectedCantShowCodes {
            get => ResourceManager.GetString("NotconnectedCantShowCodes", resourceCulture);
        }
        
        internal static string NotconnectedCantShowCosts {
            get => ResourceManager.GetString("NotconnectedCantShowCosts", resourceCulture);
        }
        
        internal static string NotconnectedCantShowUDF {
            get => ResourceManager.GetString("NotconnectedCantShowUDF", resourceCulture);
        }
        
        internal static string NoViewCodeSort {
            get => ResourceManager.GetString("NoViewCodeSort", resourceCulture);
        }
        
        internal static string OK {
            get => ResourceManager.GetString("OK", resourceCulture);
        }
        
        internal static string Page_ci {
            get => ResourceManager.GetString("Page_ci", resourceCulture);
        }
        
        internal static string Pages {
            get => ResourceManager.GetString("Pages", resourceCulture);
        }
        
        internal static string PaperSize {
            get => ResourceManager.GetString("PaperSize", resourceCulture);
        }
        
        internal static string ParameterNotFound {
            get => ResourceManager.GetString("ParameterNotFound", resourceCulture);
        }
        
        internal static string ppAlap {
            get => ResourceManager.GetString("ppAlap", resourceCulture);
        }
        
        internal static string ppAsap {
            get => ResourceManager.GetString("ppAsap", resourceCulture);
        }
        
        internal static string ppAsapZeroFloat {
            get => ResourceManager.GetString("ppAsapZeroFloat", resourceCulture);
        }
        
        internal static string ppObjectTypeppBar {
            get => ResourceManager.GetString("ppObjectTypeppBar", resourceCulture);
        }
        
        internal static string ppObjectTypeppMilestone {
            get => ResourceManager.GetString("ppObjectTypeppMilestone", resourceCulture);
        }
        
        internal static string ppObjectTypeppTask {
            get => ResourceManager.GetString("ppObjectTypeppTask", resourceCulture);
        }
        
        internal static string PrecedenceFail {
            get => ResourceManager.GetString("PrecedenceFail", resourceCulture);
        }
        
        internal static string PrinterNotesAreaCaption {
            get => ResourceManager.GetString("PrinterNotesAreaCaption", resourceCulture);
        }
        
        internal static string PrinterNotSet {
            get => ResourceManager.GetString("PrinterNotSet", resourceCulture);
        }
        
        internal static string PrinterOptions {
            get => ResourceManager.GetString("PrinterOptions", resourceCulture);
        }
        
        internal static string PrintPreview {
            get => ResourceManager.GetString("PrintPreview", resourceCulture);
        }
        
        internal static string PropertiesPanelDescription {
            get => ResourceManager.GetString("PropertiesPanelDescription", resourceCulture);
        }
        
        internal static string Reading_Links {
            get => ResourceManager.GetString("Reading_Links", resourceCulture);
        }
        
        internal static string Ready {
            get => ResourceManager.GetString("Ready", resourceCulture);
        }
        
        internal static string ResetAll {
            get => ResourceManager.GetString("ResetAll", resourceCulture);
        }
        
        internal static string ResetAllCheck {
            get => ResourceManager.GetString("ResetAllCheck", resourceCulture);
        }
        
        internal static string ResetCompactView_tooltip {
            get => ResourceManager.GetString("ResetCompactView_tooltip", resourceCulture);
        }
        
        internal static string ReturnandFix {
            get => ResourceManager.GetString("ReturnandFix", resourceCulture);
        }
        
        internal static string Save {
            get => ResourceManager.GetString("Save", resourceCulture);
        }
        
        internal static string SaveChanges_q {
            get => ResourceManager.GetString("SaveChanges_q", resourceCulture);
        }
        
        internal static string SaveChanges_t {
            get => ResourceManager.GetString("SaveChanges_t", resourceCulture);
        }
        
        internal static string SaveFileAsDialogPrompt {
            get => ResourceManager.GetString("SaveFileAsDialogPrompt", resourceCulture);
        }
        
        internal static string SecurityRightsIssue {
            get => ResourceManager.GetString("SecurityRightsIssue", resourceCulture);
        }
        
        internal static string SetPrinterFirst {
            get => ResourceManager.GetString("SetPrinterFirst", resourceCulture);
        }
        
        internal static string ShapeNumber {
            get => ResourceManager.GetString("ShapeNumber", resourceCulture);
        }
        
        internal static string ShowHide_CompactViewShortCut {
            get => ResourceManager.GetString("ShowHide_CompactViewShortCut", resourceCulture);
        }
        
        internal static string Softlinkloop {
            get => ResourceManager.GetString("Softlinkloop", resourceCulture);
        }
        
        internal static string TaskValueDrives_Content {
            get => ResourceManager.GetString("TaskValueDrives_Content", resourceCulture);
        }
        
        internal static string TaskValueDrives_FILL {
            get => ResourceManager.GetString("TaskValueDrives_FILL", resourceCulture);
        }
        
        internal static string TaskValueDrives_Image {
            get => ResourceManager.GetString("TaskValueDrives_Image", resourceCulture);
        }
        
        internal static string TaskValueDrives_Shape {
            get => ResourceManager.GetString("TaskValueDrives_Shape", resourceCulture);
        }
        
        internal static string TaskValueMember_Fill {
            get => ResourceManager.GetString("TaskValueMember_Fill", resourceCulture);
        }
        
        internal static string TaskValueMember_ShortName {
            get => ResourceManager.GetString("TaskValueMember_ShortName", resourceCulture);
        }
        
        internal static string TaskValueMember_SortOrder {
            get => ResourceManager.GetString("TaskValueMember_SortOrder", resourceCulture);
        }
        
        internal static string TaskValueMember_Value {
            get => ResourceManager.GetString("TaskValueMember_Value", resourceCulture);
        }
        
        internal static string TaskValueName_BLANK {
            get => ResourceManager.GetString("TaskValueName_BLANK", resourceCulture);
        }
        
        internal static string TaskValueName_Code {
            get => ResourceManager.GetString("TaskValueName_Code", resourceCulture);
        }
        
        internal static string TaskValueName_Cost {
            get => ResourceManager.GetString("TaskValueName_Cost", resourceCulture);
        }
        
        internal static string TaskValueName_Critical {
            get => ResourceManager.GetString("TaskValueName_Critical", resourceCulture);
        }
        
        internal static string TaskValueName_Duration {
            get => ResourceManager.GetString("TaskValueName_Duration", resourceCulture);
        }
        
        internal static string TaskValueName_EarlyEnd {
            get => ResourceManager.GetString("TaskValueName_EarlyEnd", resourceCulture);
        }
        
        internal static string TaskValueName_EarlyStart {
            get => ResourceManager.GetString("TaskValueName_EarlyStart", resourceCulture);
        }
        
        internal static string TaskValueName_EndDate {
            get => ResourceManager.GetString("TaskValueName_EndDate", resourceCulture);
        }
        
        internal static string TaskValueName_FIXEDITEM {
            get => ResourceManager.GetString("TaskValueName_FIXEDITEM", resourceCulture);
        }
        
        internal static string TaskValueName_FreeEnd {
            get => ResourceManager.GetString("TaskValueName_FreeEnd", resourceCulture);
        }
        
        internal static string TaskValueName_FreeFloat {
            get => ResourceManager.GetString("TaskValueName_FreeFloat", resourceCulture);
        }
        
        internal static string TaskValueName_FreeStart {
            get => ResourceManager.GetString("TaskValueName_FreeStart", resourceCulture);
        }
        
        internal static string TaskValueName_ID {
            get => ResourceManager.GetString("TaskValueName_ID", resourceCulture);
        }
        
        internal static string TaskValueName_Income {
            get => ResourceManager.GetString("TaskValueName_Income", resourceCulture);
        }
        
        internal static string TaskValueName_LateEnd {
            get => ResourceManager.GetString("TaskValueName_LateEnd", resourceCulture);
        }
        
        internal static string TaskValueName_LateStart {
            get => ResourceManager.GetString("TaskValueName_LateStart", resourceCulture);
        }
        
        internal static string TaskValueName_LogicalPrecedence {
            get => ResourceManager.GetString("TaskValueName_LogicalPrecedence", resourceCulture);
        }
        
        internal static string TaskValueName_Name {
            get => ResourceManager.GetString("TaskValueName_Name", resourceCulture);
        }
        
        internal static string TaskValueName_NetCost {
            get => ResourceManager.GetString("TaskValueName_NetCost", resourceCulture);
        }
        
        internal static string TaskValueName_NetIncome {
            get => ResourceManager.GetString("TaskValueName_NetIncome", resourceCulture);
        }
        
        internal static string TaskValueName_Notes {
            get => ResourceManager.GetString("TaskValueName_Notes", resourceCulture);
        }
        
        internal static string TaskValueName_ObjectType {
            get => ResourceManager.GetString("TaskValueName_ObjectType", resourceCulture);
        }
        
        internal static string TaskValueName_ParentTaskName {
            get => ResourceManager.GetString("TaskValueName_ParentTaskName", resourceCulture);
        }
        
        internal static string TaskValueName_Pathname {
            get => ResourceManager.GetString("TaskValueName_Pathname", resourceCulture);
        }
        
        internal static string TaskValueName_Placement {
            get => ResourceManager.GetString("TaskValueName_Placement", resourceCulture);
        }
        
        internal static string TaskValueName_Progress {
            get => ResourceManager.GetString("TaskValueName_Progress", resourceCulture);
        }
        
        internal static string TaskValueName_ProgressOPC {
            get => ResourceManager.GetString("TaskValueName_ProgressOPC", resourceCulture);
        }
        
        internal static string TaskValueName_StartDate {
            get => ResourceManager.GetString("TaskValueName_StartDate", resourceCulture);
        }
        
        internal static string TaskValueName_TotalDuration {
            get => ResourceManager.GetString("TaskValueName_TotalDuration", resourceCulture);
        }
        
        internal static string TaskValueName_TotalFloat {
            get => ResourceManager.GetString("TaskValueName_TotalFloat", resourceCulture);
        }
        
        internal static string TaskValueName_UDF {
            get => ResourceManager.GetString("TaskValueName_UDF", resourceCulture);
        }
        
        internal static string TaskValueName_UniqueId {
            get => ResourceManager.GetString("TaskValueName_UniqueId", resourceCulture);
        }
        
        internal static string TaskValueName_UntitledTaskValue {
            get => ResourceManager.GetString("TaskValueName_UntitledTaskValue", resourceCulture);
        }
        
        internal static string TaskValueName_WBNCode {
            get => ResourceManager.GetString("TaskValueName_WBNCode", resourceCulture);
        }
        
        internal static string TaskValueName_WBNPathname {
            get => ResourceManager.GetString("TaskValueName_WBNPathname", resourceCulture);
        }
        
        internal static string TaskValueName_WBSCode {
            get => ResourceManager.GetString("TaskValueName_WBSCode", resourceCulture);
        }
        
        internal static string TaskValueName_WBSName {
            get => ResourceManager.GetString("TaskValueName_WBSName", resourceCulture);
        }
        
        internal static string TaskValueSource_Auto {
            get => ResourceManager.GetString("TaskValueSource_Auto", resourceCulture);
        }
        
        internal static string TaskValueSource_Bar {
            get => ResourceManager.GetString("TaskValueSource_Bar", resourceCulture);
        }
        
        internal static string TaskValueSource_BarAndTask {
            get => ResourceManager.GetString("TaskValueSource_BarAndTask", resourceCulture);
        }
        
        internal static string TaskValueSource_FIXEDVALUE {
            get => ResourceManager.GetString("TaskValueSource_FIXEDVALUE", resourceCulture);
        }
        
        internal static string TaskValueSource_Task {
            get => ResourceManager.GetString("TaskValueSource_Task", resourceCulture);
        }
        
        internal static string TaskValueSource_Unknown {
            get => ResourceManager.GetString("TaskValueSource_Unknown", resourceCulture);
        }
        
        internal static string THISRESOURCEFILE {
            get => ResourceManager.GetString("THISRESOURCEFILE", resourceCulture);
        }
        
        internal static string tooltip_TaskOrder {
            get => ResourceManager.GetString("tooltip_TaskOrder", resourceCulture);
        }
        
        internal static string TooManyTasks {
            get => ResourceManager.GetString("TooManyTasks", resourceCulture);
        }
        
        internal static string TooManyTasksCaption {
            get => ResourceManager.GetString("TooManyTasksCaption", resourceCulture);
        }
        
        internal static string UDF_Name {
            get => ResourceManager.GetString("UDF_Name", resourceCulture);
        }
        
        internal static string UDF_ObjectType {
            get => ResourceManager.GetString("UDF_ObjectType", resourceCulture);
        }
        
        internal static string UDF_ValueType {
            get => ResourceManager.GetString("UDF_ValueType", resourceCulture);
        }
        
        internal static string UnexpectedError {
            get => ResourceManager.GetString("UnexpectedError", resourceCulture);
        }
        
        internal static string UnknownDriverType {
            get => ResourceManager.GetString("UnknownDriverType", resourceCulture);
        }
        
        internal static string UnknownEntry {
            get => ResourceManager.GetString("UnknownEntry", resourceCulture);
        }
        
        internal static string UnknownImage {
            get => ResourceManager.GetString("UnknownImage", resourceCulture);
        }
        
        internal static string UnknownImageCollection {
            get => ResourceManager.GetString("UnknownImageCollection", resourceCulture);
        }
        
        internal static string UnknownMember {
            get => ResourceManager.GetString("UnknownMember", resourceCulture);
        }
        
        internal static string UnknownText {
            get => ResourceManager.GetString("UnknownText", resourceCulture);
        }
        
        internal static string UnsupportedView {
            get => ResourceManager.GetString("UnsupportedView", resourceCulture);
        }
        
        internal static string ViewSortedOnCode {
            get => ResourceManager.GetString("ViewSortedOnCode", resourceCulture);
        }
    }
}

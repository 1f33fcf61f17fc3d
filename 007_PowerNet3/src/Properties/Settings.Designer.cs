namespace PowerNet3.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool MustUpgrade {
            get {
                return ((bool)(this["MustUpgrade"]));
            }
            set {
                this["MustUpgrade"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50, 50")]
        public global::System.Drawing.Point frm_location {
            get {
                return ((global::System.Drawing.Point)(this["frm_location"]));
            }
            set {
                this["frm_location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1200, 800")]
        public global::System.Drawing.Size frm_mainSize {
            get {
                return ((global::System.Drawing.Size)(this["frm_mainSize"]));
            }
            set {
                this["frm_mainSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState frm_mainWindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["frm_mainWindowState"]));
            }
            set {
                this["frm_mainWindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public int RightPanelSize {
            get {
                return ((int)(this["RightPanelSize"]));
            }
            set {
                this["RightPanelSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public int PickerWidth_code {
            get {
                return ((int)(this["PickerWidth_code"]));
            }
            set {
                this["PickerWidth_code"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public int PickerHeight_code {
            get {
                return ((int)(this["PickerHeight_code"]));
            }
            set {
                this["PickerHeight_code"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public int PickerWidth_cost {
            get {
                return ((int)(this["PickerWidth_cost"]));
            }
            set {
                this["PickerWidth_cost"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public int PickerHeight_cost {
            get {
                return ((int)(this["PickerHeight_cost"]));
            }
            set {
                this["PickerHeight_cost"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public int PickerWidth_udf {
            get {
                return ((int)(this["PickerWidth_udf"]));
            }
            set {
                this["PickerWidth_udf"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public int PickerHeight_udf {
            get {
                return ((int)(this["PickerHeight_udf"]));
            }
            set {
                this["PickerHeight_udf"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int PreviewDialogLeft {
            get {
                return ((int)(this["PreviewDialogLeft"]));
            }
            set {
                this["PreviewDialogLeft"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int PreviewDialogTop {
            get {
                return ((int)(this["PreviewDialogTop"]));
            }
            set {
                this["PreviewDialogTop"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public int PreviewDialogWidth {
            get {
                return ((int)(this["PreviewDialogWidth"]));
            }
            set {
                this["PreviewDialogWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public int PreviewDialogHeight {
            get {
                return ((int)(this["PreviewDialogHeight"]));
            }
            set {
                this["PreviewDialogHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int MessageLogLeft {
            get {
                return ((int)(this["MessageLogLeft"]));
            }
            set {
                this["MessageLogLeft"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int MessageLogTop {
            get {
                return ((int)(this["MessageLogTop"]));
            }
            set {
                this["MessageLogTop"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public int MessageLogWidth {
            get {
                return ((int)(this["MessageLogWidth"]));
            }
            set {
                this["MessageLogWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int FormatsDialogLeft {
            get {
                return ((int)(this["FormatsDialogLeft"]));
            }
            set {
                this["FormatsDialogLeft"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int FormatsDialogTop {
            get {
                return ((int)(this["FormatsDialogTop"]));
            }
            set {
                this["FormatsDialogTop"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int FormatsDialogWidth {
            get {
                return ((int)(this["FormatsDialogWidth"]));
            }
            set {
                this["FormatsDialogWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int FormatsDialogHeight {
            get {
                return ((int)(this["FormatsDialogHeight"]));
            }
            set {
                this["FormatsDialogHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public float frm_FormatLastRenderedFontSize {
            get {
                return ((float)(this["frm_FormatLastRenderedFontSize"]));
            }
            set {
                this["frm_FormatLastRenderedFontSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50, 50")]
        public global::System.Drawing.Point frm_fontPosition {
            get {
                return ((global::System.Drawing.Point)(this["frm_fontPosition"]));
            }
            set {
                this["frm_fontPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size frm_fontSize {
            get {
                return ((global::System.Drawing.Size)(this["frm_fontSize"]));
            }
            set {
                this["frm_fontSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public float frm_fontLastRenderedFontSize {
            get {
                return ((float)(this["frm_fontLastRenderedFontSize"]));
            }
            set {
                this["frm_fontLastRenderedFontSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LinksPanel_Categories_ExpandedState {
            get {
                return ((bool)(this["LinksPanel_Categories_ExpandedState"]));
            }
            set {
                this["LinksPanel_Categories_ExpandedState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LinksPanel_Format_ExpandedState {
            get {
                return ((bool)(this["LinksPanel_Format_ExpandedState"]));
            }
            set {
                this["LinksPanel_Format_ExpandedState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LinksPanel_PredSucc_ExpandedState {
            get {
                return ((bool)(this["LinksPanel_PredSucc_ExpandedState"]));
            }
            set {
                this["LinksPanel_PredSucc_ExpandedState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool linksPanel_Styles_ExpandedState {
            get {
                return ((bool)(this["linksPanel_Styles_ExpandedState"]));
            }
            set {
                this["linksPanel_Styles_ExpandedState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PrinterPanel_BorderItemsExpandedState {
            get {
                return ((bool)(this["PrinterPanel_BorderItemsExpandedState"]));
            }
            set {
                this["PrinterPanel_BorderItemsExpandedState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PrinterPanel_LayoutExpandedState {
            get {
                return ((bool)(this["PrinterPanel_LayoutExpandedState"]));
            }
            set {
                this["PrinterPanel_LayoutExpandedState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PrinterPanel_MainExpandedState {
            get {
                return ((bool)(this["PrinterPanel_MainExpandedState"]));
            }
            set {
                this["PrinterPanel_MainExpandedState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PropertiesPanel_DTC_ExpandedState {
            get {
                return ((bool)(this["PropertiesPanel_DTC_ExpandedState"]));
            }
            set {
                this["PropertiesPanel_DTC_ExpandedState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PropertiesPanel_Find_ExpandedState {
            get {
                return ((bool)(this["PropertiesPanel_Find_ExpandedState"]));
            }
            set {
                this["PropertiesPanel_Find_ExpandedState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PropertiesPanel_LinkProperties_ExpandedState {
            get {
                return ((bool)(this["PropertiesPanel_LinkProperties_ExpandedState"]));
            }
            set {
                this["PropertiesPanel_LinkProperties_ExpandedState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TasksPanel_ArrangeExpandedState {
            get {
                return ((bool)(this["TasksPanel_ArrangeExpandedState"]));
            }
            set {
                this["TasksPanel_ArrangeExpandedState"] = value;
            }
        }
    }
}

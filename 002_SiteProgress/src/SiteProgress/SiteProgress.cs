namespace SiteProgress {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class MirilioSiteProgress {
        
        private MirilioSiteProgressHeader headerField;
        
        private MirilioSiteProgressDetails detailsField;
        
        private MirilioSiteProgressTask[] wBSField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public MirilioSiteProgressHeader Header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MirilioSiteProgressDetails Details {
            get {
                return this.detailsField;
            }
            set {
                this.detailsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Task", IsNullable=false)]
        public MirilioSiteProgressTask[] WBS {
            get {
                return this.wBSField;
            }
            set {
                this.wBSField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class MirilioSiteProgressHeader {
        
        private bool mirilioIDField;
        
        private string companyIDField;
        
        private string serverIDField;
        
        private string divisionIdField;
        
        private string deviceIDField;
        
        private MirilioSiteProgressHeaderAllowedUse allowedUseField;
        
        private string fileGUIDField;
        
        private string localeField;
        
        private string aux1Field;
        
        private string aux2Field;
        
        private string aux3Field;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool MirilioID {
            get {
                return this.mirilioIDField;
            }
            set {
                this.mirilioIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string CompanyID {
            get {
                return this.companyIDField;
            }
            set {
                this.companyIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ServerID {
            get {
                return this.serverIDField;
            }
            set {
                this.serverIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string DivisionId {
            get {
                return this.divisionIdField;
            }
            set {
                this.divisionIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string DeviceID {
            get {
                return this.deviceIDField;
            }
            set {
                this.deviceIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public MirilioSiteProgressHeaderAllowedUse AllowedUse {
            get {
                return this.allowedUseField;
            }
            set {
                this.allowedUseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string FileGUID {
            get {
                return this.fileGUIDField;
            }
            set {
                this.fileGUIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string Locale {
            get {
                return this.localeField;
            }
            set {
                this.localeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Aux1 {
            get {
                return this.aux1Field;
            }
            set {
                this.aux1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string Aux2 {
            get {
                return this.aux2Field;
            }
            set {
                this.aux2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string Aux3 {
            get {
                return this.aux3Field;
            }
            set {
                this.aux3Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class MirilioSiteProgressDetails {
        
        private byte aSPVersionField;
        
        private MirilioSiteProgressDetailsFreeTextNotes freeTextNotesField;
        
        private MirilioSiteProgressDetailsNote[] notesField;
        
        private MirilioSiteProgressDetailsCode[] codesField;
        
        private bool autoCompleteField;
        
        private byte ticksField;
        
        private System.DateTime dateModifiedField;
        
        private System.DateTime dateCreatedField;
        
        private MirilioSiteProgressDetailsStatus statusField;
        
        private string mailStatusField;
        
        private object mailReturnAddressField;
        
        private string line1Field;
        
        private string line2Field;
        
        private bool wBNField;
        
        private bool uniqueIDField;
        
        private byte tickModeField;
        
        private byte turnModeField;
        
        private bool slipField;
        
        private bool pathnameField;
        
        private bool autoProgressField;
        
        private bool progressMethodField;
        
        private byte progressDateField;
        
        private bool coloursField;
        
        private MirilioSiteProgressDetailsStatusColour[] statusColoursField;
        
        private bool plannedStartField;
        
        private bool actualStartField;
        
        private bool plannedEndField;
        
        private bool actualEndField;
        
        private bool plannedDurationField;
        
        private bool plannedperField;
        
        private bool remDurationField;
        
        private bool editableDurationField;
        
        private string displaynameField;
        
        private string projectNameField;
        
        private string projectTypeField;
        
        private string sourceFilePathField;
        
        private string dSIDField;
        
        private string prjIDField;
        
        private string subProjectField;
        
        private string serverNameField;
        
        private System.DateTime exportDateField;
        
        private uint projectIDField;
        
        private string userField;
        
        private string modifiedByField;
        
        private string modeField;
        
        private string[] projectUsersField;
        
        private MirilioSiteProgressDetailsPassword[] passwordsField;
        
        [System.Xml.Serialization.XmlElementAttribute("ASP-Version", Order=0)]
        public byte ASPVersion {
            get {
                return this.aSPVersionField;
            }
            set {
                this.aSPVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MirilioSiteProgressDetailsFreeTextNotes FreeTextNotes {
            get {
                return this.freeTextNotesField;
            }
            set {
                this.freeTextNotesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Note", IsNullable=false)]
        public MirilioSiteProgressDetailsNote[] Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Code", IsNullable=false)]
        public MirilioSiteProgressDetailsCode[] Codes {
            get {
                return this.codesField;
            }
            set {
                this.codesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool AutoComplete {
            get {
                return this.autoCompleteField;
            }
            set {
                this.autoCompleteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public byte Ticks {
            get {
                return this.ticksField;
            }
            set {
                this.ticksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public System.DateTime DateModified {
            get {
                return this.dateModifiedField;
            }
            set {
                this.dateModifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public System.DateTime DateCreated {
            get {
                return this.dateCreatedField;
            }
            set {
                this.dateCreatedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public MirilioSiteProgressDetailsStatus Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string MailStatus {
            get {
                return this.mailStatusField;
            }
            set {
                this.mailStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public object MailReturnAddress {
            get {
                return this.mailReturnAddressField;
            }
            set {
                this.mailReturnAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string Line1 {
            get {
                return this.line1Field;
            }
            set {
                this.line1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string Line2 {
            get {
                return this.line2Field;
            }
            set {
                this.line2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool WBN {
            get {
                return this.wBNField;
            }
            set {
                this.wBNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public bool UniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public byte TickMode {
            get {
                return this.tickModeField;
            }
            set {
                this.tickModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public byte TurnMode {
            get {
                return this.turnModeField;
            }
            set {
                this.turnModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool Slip {
            get {
                return this.slipField;
            }
            set {
                this.slipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool Pathname {
            get {
                return this.pathnameField;
            }
            set {
                this.pathnameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool AutoProgress {
            get {
                return this.autoProgressField;
            }
            set {
                this.autoProgressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public bool ProgressMethod {
            get {
                return this.progressMethodField;
            }
            set {
                this.progressMethodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public byte ProgressDate {
            get {
                return this.progressDateField;
            }
            set {
                this.progressDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public bool Colours {
            get {
                return this.coloursField;
            }
            set {
                this.coloursField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=23)]
        [System.Xml.Serialization.XmlArrayItemAttribute("StatusColour", IsNullable=false)]
        public MirilioSiteProgressDetailsStatusColour[] StatusColours {
            get {
                return this.statusColoursField;
            }
            set {
                this.statusColoursField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public bool PlannedStart {
            get {
                return this.plannedStartField;
            }
            set {
                this.plannedStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public bool ActualStart {
            get {
                return this.actualStartField;
            }
            set {
                this.actualStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public bool PlannedEnd {
            get {
                return this.plannedEndField;
            }
            set {
                this.plannedEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public bool ActualEnd {
            get {
                return this.actualEndField;
            }
            set {
                this.actualEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public bool PlannedDuration {
            get {
                return this.plannedDurationField;
            }
            set {
                this.plannedDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public bool Plannedper {
            get {
                return this.plannedperField;
            }
            set {
                this.plannedperField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public bool RemDuration {
            get {
                return this.remDurationField;
            }
            set {
                this.remDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public bool EditableDuration {
            get {
                return this.editableDurationField;
            }
            set {
                this.editableDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string Displayname {
            get {
                return this.displaynameField;
            }
            set {
                this.displaynameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string ProjectName {
            get {
                return this.projectNameField;
            }
            set {
                this.projectNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string ProjectType {
            get {
                return this.projectTypeField;
            }
            set {
                this.projectTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string SourceFilePath {
            get {
                return this.sourceFilePathField;
            }
            set {
                this.sourceFilePathField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string DSID {
            get {
                return this.dSIDField;
            }
            set {
                this.dSIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string PrjID {
            get {
                return this.prjIDField;
            }
            set {
                this.prjIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string SubProject {
            get {
                return this.subProjectField;
            }
            set {
                this.subProjectField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string ServerName {
            get {
                return this.serverNameField;
            }
            set {
                this.serverNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=40)]
        public System.DateTime ExportDate {
            get {
                return this.exportDateField;
            }
            set {
                this.exportDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public uint ProjectID {
            get {
                return this.projectIDField;
            }
            set {
                this.projectIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public string ModifiedBy {
            get {
                return this.modifiedByField;
            }
            set {
                this.modifiedByField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public string Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=45)]
        [System.Xml.Serialization.XmlArrayItemAttribute("KnownUser", IsNullable=false)]
        public string[] ProjectUsers {
            get {
                return this.projectUsersField;
            }
            set {
                this.projectUsersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=46)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Password", IsNullable=false)]
        public MirilioSiteProgressDetailsPassword[] Passwords {
            get {
                return this.passwordsField;
            }
            set {
                this.passwordsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class MirilioSiteProgressDetailsNote {
        
        private string noteNameField;
        
        private uint idField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string NoteName {
            get {
                return this.noteNameField;
            }
            set {
                this.noteNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class MirilioSiteProgressDetailsCode {
        
        private uint idField;
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public uint ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
}

namespace SiteProgress {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class MirilioSiteProgressDetailsStatusColour {
        
        private string statusNameField;
        
        private string rGBColourField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string StatusName {
            get {
                return this.statusNameField;
            }
            set {
                this.statusNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RGBColour {
            get {
                return this.rGBColourField;
            }
            set {
                this.rGBColourField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class MirilioSiteProgressDetailsPassword {
        
        private string userField;
        
        private string pswdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string user {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string pswd {
            get {
                return this.pswdField;
            }
            set {
                this.pswdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class MirilioSiteProgressTask {
        
        private uint pdaIDField;   

        private string taskNameField;
        
        private byte taskTypeField;
        
        private uint taskIDField;

        private uint barIDField;
        
        private uint buildStageField;
        
        private decimal previousProgressField;
        
        private decimal latestProgressField;
        
        private string notesField;

        private bool milestoneField;

        private System.DateTime plannedStartField;
        
        private System.Nullable<System.DateTime> actualEndField;
        
        private System.Nullable<System.DateTime> actualStartField;
        
        private System.DateTime plannedEndField;
        
        private object plannedDurationField;

        private decimal plannedPerField;
        
        private decimal remDurationField;
        
        private bool remDurationFieldSpecified;
        
        private decimal totalDurationField;
        
        private bool totalDurationFieldSpecified;
        
        private decimal slipDaysField;
        
        private string parentIDField;
        
        private string parentNaturalOrderField;
        
        private string wBNField;
        
        private string uniqueIDField;

        private bool editedField;
        
        private MirilioSiteProgressTaskDueStatus dueStatusField;
        
        private string[] usersField;
        
        private MirilioSiteProgressTaskAttachment[] attachmentsField;
        
        private string[] textField;
        
        private uint idField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public uint pdaID {
            get {
                return this.pdaIDField;
            }
            set {
                this.pdaIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string TaskName {
            get {
                return this.taskNameField;
            }
            set {
                this.taskNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public byte TaskType {
            get {
                return this.taskTypeField;
            }
            set {
                this.taskTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public uint TaskID {
            get {
                return this.taskIDField;
            }
            set {
                this.taskIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public uint BarID {
            get {
                return this.barIDField;
            }
            set {
                this.barIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public uint BuildStage {
            get {
                return this.buildStageField;
            }
            set {
                this.buildStageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal PreviousProgress {
            get {
                return this.previousProgressField;
            }
            set {
                this.previousProgressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal LatestProgress {
            get {
                return this.latestProgressField;
            }
            set {
                this.latestProgressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool Milestone {
            get {
                return this.milestoneField;
            }
            set {
                this.milestoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=10)]
        public System.DateTime PlannedStart {
            get {
                return this.plannedStartField;
            }
            set {
                this.plannedStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true, Order=11)]
        public System.Nullable<System.DateTime> ActualEnd {
            get {
                return this.actualEndField;
            }
            set {
                this.actualEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true, Order=12)]
        public System.Nullable<System.DateTime> ActualStart {
            get {
                return this.actualStartField;
            }
            set {
                this.actualStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=13)]
        public System.DateTime PlannedEnd {
            get {
                return this.plannedEndField;
            }
            set {
                this.plannedEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public object PlannedDuration {
            get {
                return this.plannedDurationField;
            }
            set {
                this.plannedDurationField = value;
            }
        }
            
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public decimal PlannedPer {
            get {
                return this.plannedPerField;
            }
            set {
                this.plannedPerField = value;
            }
        }
            
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public decimal RemDuration {
            get {
                return this.remDurationField;
            }
            set {
                this.remDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RemDurationSpecified {
            get {
                return this.remDurationFieldSpecified;
            }
            set {
                this.remDurationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public decimal TotalDuration {
            get {
                return this.totalDurationField;
            }
            set {
                this.totalDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalDurationSpecified {
            get {
                return this.totalDurationFieldSpecified;
            }
            set {
                this.totalDurationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public decimal SlipDays {
            get {
                return this.slipDaysField;
            }
            set {
                this.slipDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string ParentID {
            get {
                return this.parentIDField;
            }
            set {
                this.parentIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string ParentNaturalOrder {
            get {
                return this.parentNaturalOrderField;
            }
            set {
                this.parentNaturalOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string WBN {
            get {
                return this.wBNField;
            }
            set {
                this.wBNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string UniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public bool Edited {
            get {
                return this.editedField;
            }
            set {
                this.editedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public MirilioSiteProgressTaskDueStatus DueStatus {
            get {
                return this.dueStatusField;
            }
            set {
                this.dueStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Name", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Order=25)]
        public string[] Users {
            get {
                return this.usersField;
            }
            set {
                this.usersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Attachment", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Order=26)]
        public MirilioSiteProgressTaskAttachment[] Attachments {
            get {
                return this.attachmentsField;
            }
            set {
                this.attachmentsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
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
    public partial class MirilioSiteProgressTaskAttachment {
        
        private string internalRefField;
        
        private string mirilioRefField;
        
        private string dateTimeField;
        
        private string gPSLocationField;
        
        private string uRLField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string InternalRef {
            get {
                return this.internalRefField;
            }
            set {
                this.internalRefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string MirilioRef {
            get {
                return this.mirilioRefField;
            }
            set {
                this.mirilioRefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string GPSLocation {
            get {
                return this.gPSLocationField;
            }
            set {
                this.gPSLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string URL {
            get {
                return this.uRLField;
            }
            set {
                this.uRLField = value;
            }
        }
    }
}

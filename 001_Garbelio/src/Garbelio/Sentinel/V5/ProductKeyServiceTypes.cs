namespace Garbelio.Sentinel.V5 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [Newtonsoft.Json.JsonObject(Title = "productKeyVariantProduct")]
    [System.Xml.Serialization.XmlRootAttribute("productKeyVariantProduct")]public class ProductKeyVariantProduct : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string variantIdField;
        
        private string variantInfoField;
        
        private ProductKeyVariantProductCommonLicenseAttribute[] commonLicenseAttributesField;
        
        private Fingerprint[] variantFingerprintsField;
        
        private ProductKeyVariantProductActivationAttribute[] activationAttributesField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "variantId")]
        [System.Xml.Serialization.XmlElementAttribute("variantId")]
        public string VariantId {
            get {
                return this.variantIdField;
            }
            set {
                this.variantIdField = value;
                this.RaisePropertyChanged("VariantId");
            }
        }
        
        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "variantInfo")]
        [System.Xml.Serialization.XmlElementAttribute("variantInfo")]
        public string VariantInfo {
            get {
                return this.variantInfoField;
            }
            set {
                this.variantInfoField = value;
                this.RaisePropertyChanged("VariantInfo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("commonLicenseAttributes")]
        [System.Xml.Serialization.XmlArrayItemAttribute("commonLicenseAttribute", IsNullable=false)]
        public ProductKeyVariantProductCommonLicenseAttribute[] CommonLicenseAttributes {
            get {
                return this.commonLicenseAttributesField;
            }
            set {
                this.commonLicenseAttributesField = value;
                this.RaisePropertyChanged("commonLicenseAttributes");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("variantFingerprints")]
        [System.Xml.Serialization.XmlArrayItemAttribute("variantFingerprint", IsNullable=false)]
        public Fingerprint[] VariantFingerprints {
            get {
                return this.variantFingerprintsField;
            }
            set {
                this.variantFingerprintsField = value;
                this.RaisePropertyChanged("variantFingerprints");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("activationAttributes")]
        [System.Xml.Serialization.XmlArrayItemAttribute("activationAttribute", IsNullable=false)]
        public ProductKeyVariantProductActivationAttribute[] ActivationAttributes {
            get {
                return this.activationAttributesField;
            }
            set {
                this.activationAttributesField = value;
                this.RaisePropertyChanged("activationAttributes");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [Newtonsoft.Json.JsonObject(Title = "productKeyVariantProductCommonLicenseAttribute")]
    [System.Xml.Serialization.XmlRootAttribute("productKeyVariantProductCommonLicenseAttribute")]public class ProductKeyVariantProductCommonLicenseAttribute : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private string valueField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "name")]
        [System.Xml.Serialization.XmlElementAttribute("name")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "value")]
        [System.Xml.Serialization.XmlElementAttribute("value")]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [Newtonsoft.Json.JsonObject(Title = "productKeyVariantProductActivationAttribute")]
    [System.Xml.Serialization.XmlRootAttribute("productKeyVariantProductActivationAttribute")]public class ProductKeyVariantProductActivationAttribute : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private string valueField;
        
        private bool readOnlyField;
        
        private string mandatoryField;
        
        private ProductKeyVariantProductActivationAttributeAssociatedAttribute associatedAttributeField;
        
        private string groupNameField;
        
        private string subGroupNameField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "name")]
        [System.Xml.Serialization.XmlElementAttribute("name")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "value")]
        [System.Xml.Serialization.XmlElementAttribute("value")]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
        
        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "readOnly")]
        [System.Xml.Serialization.XmlElementAttribute("readOnly")]
        public bool ReadOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
                this.RaisePropertyChanged("ReadOnly");
            }
        }
        
        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "mandatory")]
        [System.Xml.Serialization.XmlElementAttribute("mandatory")]
        public string Mandatory {
            get {
                return this.mandatoryField;
            }
            set {
                this.mandatoryField = value;
                this.RaisePropertyChanged("Mandatory");
            }
        }
        
        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "associatedAttribute")]
        [System.Xml.Serialization.XmlElementAttribute("associatedAttribute")]
        public ProductKeyVariantProductActivationAttributeAssociatedAttribute AssociatedAttribute {
            get {
                return this.associatedAttributeField;
            }
            set {
                this.associatedAttributeField = value;
                this.RaisePropertyChanged("AssociatedAttribute");
            }
        }
        
        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "groupName")]
        [System.Xml.Serialization.XmlElementAttribute("groupName")]
        public string GroupName {
            get {
                return this.groupNameField;
            }
            set {
                this.groupNameField = value;
                this.RaisePropertyChanged("GroupName");
            }
        }
        
        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "subGroupName")]
        [System.Xml.Serialization.XmlElementAttribute("subGroupName")]
        public string SubGroupName {
            get {
                return this.subGroupNameField;
            }
            set {
                this.subGroupNameField = value;
                this.RaisePropertyChanged("SubGroupName");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [Newtonsoft.Json.JsonObject(Title = "productKeyVariantProductActivationAttributeAssociatedAttribute")]
    [System.Xml.Serialization.XmlRootAttribute("productKeyVariantProductActivationAttributeAssociatedAttribute")]public class ProductKeyVariantProductActivationAttributeAssociatedAttribute : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private string valueField;
        
        private bool readOnlyField;
        
        private bool mandatoryField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "name")]
        [System.Xml.Serialization.XmlElementAttribute("name")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "value")]
        [System.Xml.Serialization.XmlElementAttribute("value")]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
        
        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "readOnly")]
        [System.Xml.Serialization.XmlElementAttribute("readOnly")]
        public bool ReadOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
                this.RaisePropertyChanged("ReadOnly");
            }
        }
        
        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "mandatory")]
        [System.Xml.Serialization.XmlElementAttribute("mandatory")]
        public bool Mandatory {
            get {
                return this.mandatoryField;
            }
            set {
                this.mandatoryField = value;
                this.RaisePropertyChanged("Mandatory");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [Newtonsoft.Json.JsonObject(Title = "productKeyCustomAttribute")]
    [System.Xml.Serialization.XmlRootAttribute("productKeyCustomAttribute")]public class ProductKeyCustomAttribute : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private string valueField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "name")]
        [System.Xml.Serialization.XmlElementAttribute("name")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        /// <remarks/>
        [Newtonsoft.Json.JsonProperty(PropertyName = "value")]
        [System.Xml.Serialization.XmlElementAttribute("value")]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
    }

    public class ProductsFromJson
    {
        public Product product { get; set; }

        public class Product
        {
            public Namespace _namespace { get; set; }
            public string id { get; set; }
            public string creationDate { get; set; }
            public string lastModifiedDate { get; set; }
            public string externalId { get; set; }
            public Nameversion nameVersion { get; set; }
            public bool deployed { get; set; }
            public string description { get; set; }
            public string state { get; set; }
            public string refId1 { get; set; }
            public string refId2 { get; set; }
            public Family family { get; set; }
            public string activationMethod { get; set; }
            public string productType { get; set; }
            public int fixedQuantity { get; set; }
            public object customAttributes { get; set; }
            public object productAttributes { get; set; }
            public Productfeatures productFeatures { get; set; }
        }

        public class Namespace
        {
            public string id { get; set; }
            public string name { get; set; }
        }

        public class Nameversion
        {
            public string name { get; set; }
            public string version { get; set; }
        }

        public class Family
        {
            public string familyId { get; set; }
            public string familyName { get; set; }
        }

        public class Productfeatures
        {
            public Productfeature[] productFeature { get; set; }
        }

        public class Productfeature
        {
            public Feature feature { get; set; }
            public string state { get; set; }
            public Defaultlicensemodel defaultLicenseModel { get; set; }
        }

        public class Feature
        {
            public string id { get; set; }
            public string externalId { get; set; }
            public int identifier { get; set; }
            public Nameversion1 nameVersion { get; set; }
        }

        public class Nameversion1
        {
            public string name { get; set; }
            public string version { get; set; }
        }

        public class Defaultlicensemodel
        {
            public Enforcement enforcement { get; set; }
            public Licensemodel licenseModel { get; set; }
            public bool isFixed { get; set; }
        }

        public class Enforcement
        {
            public string id { get; set; }
            public string name { get; set; }
            public string version { get; set; }
        }

        public class Licensemodel
        {
            public string id { get; set; }
            public string name { get; set; }
        }
    }
}

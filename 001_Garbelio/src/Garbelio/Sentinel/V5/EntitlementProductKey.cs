using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Garbelio.Sentinel.V5
{
	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "4.6.1586.0")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	[XmlRootAttribute(ElementName = "productKey")]
    [Newtonsoft.Json.JsonObjectAttribute(Title = "productKey")]
	public class EntitlementProductKey : object, INotifyPropertyChanged
	{

		private string pkIdField;

		private System.DateTime startDateField;

		private bool startDateFieldSpecified;

		private EntitlementProductKeyExpiry expiryField;

		private string idField;

		private EntitlementProductKeyEnforcement enforcementField;

		private string totalQuantityField;

		private string availableQuantityField;

		private string splittedQuantityField;

		private EntitlementProductKeyActivationMethod activationMethodField;

		private bool activationMethodFieldSpecified;

		private string fixedQuantityField;

		private EntitlementProductKeyState stateField;

		private bool stateFieldSpecified;

		private Fingerprint[] productKeyFingerprintsField;

		private EntitlementProductKeyItem itemField;

		private EntitlementProductKeyCommonLicenseAttribute[] commonLicenseAttributesField;

		private EntitlementProductKeyNamedUser[] namedUsersField;

		private EntitlementProductKeyActivationAttribute[] activationAttributesField;

		private ProductKeyVariantProduct[] variantProductsField;

		private ProductKeyCustomAttribute[] customAttributesField;

		/// <remarks/>
		public EntitlementProductKey()
		{
			this.totalQuantityField = "1";
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "pkId")]
        [Newtonsoft.Json.JsonPropertyAttribute("pkId")]
		public string PkId
		{
			get
			{
				return this.pkIdField;
			}
			set
			{
				this.pkIdField = value;
				this.RaisePropertyChanged("PkId");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "startDate")]
        [Newtonsoft.Json.JsonPropertyAttribute("startDate")]
		public System.DateTime StartDate
		{
			get
			{
				return this.startDateField;
			}
			set
			{
				this.StartDateSpecified = true;
				this.startDateField = value;
				this.RaisePropertyChanged("StartDate");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "startDateSpecified")]
        [Newtonsoft.Json.JsonPropertyAttribute("startDateSpecified")]
		public bool StartDateSpecified
		{
			get
			{
				return this.startDateFieldSpecified;
			}
			set
			{
				this.startDateFieldSpecified = value;
				this.RaisePropertyChanged("StartDateSpecified");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "expiry")]
        [Newtonsoft.Json.JsonPropertyAttribute("expiry")]
		public EntitlementProductKeyExpiry Expiry
		{
			get
			{
				return this.expiryField;
			}
			set
			{
				this.expiryField = value;
				this.RaisePropertyChanged("Expiry");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "id")]
        [Newtonsoft.Json.JsonPropertyAttribute("id")]
		public string Id
		{
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
				this.RaisePropertyChanged("Id");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "enforcement")]
        [Newtonsoft.Json.JsonPropertyAttribute("enforcement")]
		public EntitlementProductKeyEnforcement Enforcement
		{
			get
			{
				return this.enforcementField;
			}
			set
			{
				this.enforcementField = value;
				this.RaisePropertyChanged("Enforcement");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "totalQuantity")]
        [Newtonsoft.Json.JsonPropertyAttribute("totalQuantity")]
		public string TotalQuantity
		{
			get
			{
				return this.totalQuantityField;
			}
			set
			{
				this.totalQuantityField = value;
				this.RaisePropertyChanged("TotalQuantity");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "availableQuantity")]
        [Newtonsoft.Json.JsonPropertyAttribute("availableQuantity")]
		public string AvailableQuantity
		{
			get
			{
				return this.availableQuantityField;
			}
			set
			{
				this.availableQuantityField = value;
				this.RaisePropertyChanged("AvailableQuantity");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "splittedQuantity")]
        [Newtonsoft.Json.JsonPropertyAttribute("splittedQuantity")]
		public string SplittedQuantity
		{
			get
			{
				return this.splittedQuantityField;
			}
			set
			{
				this.splittedQuantityField = value;
				this.RaisePropertyChanged("SplittedQuantity");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "activationMethod")]
        [Newtonsoft.Json.JsonPropertyAttribute("activationMethod")]
		public EntitlementProductKeyActivationMethod ActivationMethod
		{
			get
			{
				return this.activationMethodField;
			}
			set
			{
				this.ActivationMethodSpecified = true;
				this.activationMethodField = value;
				this.RaisePropertyChanged("ActivationMethod");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "activationMethodSpecified")]
        [Newtonsoft.Json.JsonPropertyAttribute("activationMethodSpecified")]
		public bool ActivationMethodSpecified
		{
			get
			{
				return this.activationMethodFieldSpecified;
			}
			set
			{
				this.activationMethodFieldSpecified = value;
				this.RaisePropertyChanged("ActivationMethodSpecified");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "fixedQuantity")]
        [Newtonsoft.Json.JsonPropertyAttribute("fixedQuantity")]
		public string FixedQuantity
		{
			get
			{
				return this.fixedQuantityField;
			}
			set
			{
				this.fixedQuantityField = value;
				this.RaisePropertyChanged("FixedQuantity");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "state")]
        [Newtonsoft.Json.JsonPropertyAttribute("state")]
		public EntitlementProductKeyState State
		{
			get
			{
				return this.stateField;
			}
			set
			{
				this.StateSpecified = true;
				this.stateField = value;
				this.RaisePropertyChanged("State");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "stateSpecified")]
        [Newtonsoft.Json.JsonPropertyAttribute("stateSpecified")]
		public bool StateSpecified
		{
			get
			{
				return this.stateFieldSpecified;
			}
			set
			{
				this.stateFieldSpecified = value;
				this.RaisePropertyChanged("StateSpecified");
			}
		}

		/// <remarks/>
		[XmlArrayItemAttribute("productKeyFingerprint", IsNullable = false)]
		[XmlArray(ElementName = "productKeyFingerprints")]
		public Fingerprint[] ProductKeyFingerprints
		{
			get
			{
				return this.productKeyFingerprintsField;
			}
			set
			{
				this.productKeyFingerprintsField = value;
				this.RaisePropertyChanged("productKeyFingerprints");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "item")]
        [Newtonsoft.Json.JsonPropertyAttribute("item")]
		public EntitlementProductKeyItem ProductKeyItem
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
				this.RaisePropertyChanged("Item");
			}
		}

		/// <remarks/>
		[XmlArrayItemAttribute("commonLicenseAttribute", IsNullable = false)]
		[XmlArray(ElementName = "commonLicenseAttributes")]
		public EntitlementProductKeyCommonLicenseAttribute[] CommonLicenseAttributes
		{
			get
			{
				return this.commonLicenseAttributesField;
			}
			set
			{
				this.commonLicenseAttributesField = value;
				this.RaisePropertyChanged("commonLicenseAttributes");
			}
		}

		/// <remarks/>
		[XmlArrayItemAttribute("namedUser", IsNullable = false)]
		[XmlArray(ElementName = "namedUsers")]
		public EntitlementProductKeyNamedUser[] NamedUsers
		{
			get
			{
				return this.namedUsersField;
			}
			set
			{
				this.namedUsersField = value;
				this.RaisePropertyChanged("namedUsers");
			}
		}

		/// <remarks/>
		[XmlArrayItemAttribute("activationAttribute", IsNullable = false)]
		[XmlArray(ElementName = "activationAttributes")]
		public EntitlementProductKeyActivationAttribute[] ActivationAttributes
		{
			get
			{
				return this.activationAttributesField;
			}
			set
			{
				this.activationAttributesField = value;
				this.RaisePropertyChanged("activationAttributes");
			}
		}

		/// <remarks/>
		[XmlArrayItemAttribute("variantProduct", IsNullable = false)]
		[XmlArray(ElementName = "variantProducts")]
		public ProductKeyVariantProduct[] VariantProducts
		{
			get
			{
				return this.variantProductsField;
			}
			set
			{
				this.variantProductsField = value;
				this.RaisePropertyChanged("variantProducts");
			}
		}

		/// <remarks/>
		[XmlArrayItemAttribute("customAttribute", IsNullable = false)]
		[XmlArray(ElementName = "customAttributes")]
		public ProductKeyCustomAttribute[] CustomAttributes
		{
			get
			{
				return this.customAttributesField;
			}
			set
			{
				this.customAttributesField = value;
				this.RaisePropertyChanged("customAttributes");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "4.6.1586.0")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	[XmlRootAttribute(ElementName = "entitlementProductKeyExpiry")]
    [Newtonsoft.Json.JsonObjectAttribute(Title = "entitlementProductKeyExpiry")]
	public class EntitlementProductKeyExpiry : object, INotifyPropertyChanged
	{

		private bool neverExpiresField;

		private bool neverExpiresFieldSpecified;

		private System.DateTime endDateField;

		private bool endDateFieldSpecified;

		private string expiryInDaysField;

		/// <remarks/>
		[XmlElementAttribute(ElementName = "neverExpires")]
        [Newtonsoft.Json.JsonPropertyAttribute("neverExpires")]
		public bool NeverExpires
		{
			get
			{
				return this.neverExpiresField;
			}
			set
			{
				this.NeverExpiresSpecified = true;
				this.neverExpiresField = value;
				this.RaisePropertyChanged("NeverExpires");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "neverExpiresSpecified")]
        [Newtonsoft.Json.JsonPropertyAttribute("neverExpiresSpecified")]
		public bool NeverExpiresSpecified
		{
			get
			{
				return this.neverExpiresFieldSpecified;
			}
			set
			{
				this.neverExpiresFieldSpecified = value;
				this.RaisePropertyChanged("NeverExpiresSpecified");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "endDate")]
        [Newtonsoft.Json.JsonPropertyAttribute("endDate")]
		public System.DateTime EndDate
		{
			get
			{
				return this.endDateField;
			}
			set
			{
				this.EndDateSpecified = true;
				this.endDateField = value;
				this.RaisePropertyChanged("EndDate");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "endDateSpecified")]
        [Newtonsoft.Json.JsonPropertyAttribute("endDateSpecified")]
		public bool EndDateSpecified
		{
			get
			{
				return this.endDateFieldSpecified;
			}
			set
			{
				this.endDateFieldSpecified = value;
				this.RaisePropertyChanged("EndDateSpecified");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "expiryInDays")]
        [Newtonsoft.Json.JsonPropertyAttribute("expiryInDays")]
		public string ExpiryInDays
		{
			get
			{
				return this.expiryInDaysField;
			}
			set
			{
				this.expiryInDaysField = value;
				this.RaisePropertyChanged("ExpiryInDays");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "4.6.1586.0")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	[XmlRootAttribute(ElementName = "entitlementProductKeyEnforcement")]
    [Newtonsoft.Json.JsonObjectAttribute(Title = "entitlementProductKeyEnforcement")]
	public class EntitlementProductKeyEnforcement : object, INotifyPropertyChanged
	{

		private string idField;

		private string nameField;

		private string versionField;

		/// <remarks/>
		[XmlElementAttribute(ElementName = "id")]
        [Newtonsoft.Json.JsonPropertyAttribute("id")]
		public string Id
		{
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
				this.RaisePropertyChanged("Id");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "name")]
        [Newtonsoft.Json.JsonPropertyAttribute("name")]
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
				this.RaisePropertyChanged("Name");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "version")]
        [Newtonsoft.Json.JsonPropertyAttribute("version")]
		public string Version
		{
			get
			{
				return this.versionField;
			}
			set
			{
				this.versionField = value;
				this.RaisePropertyChanged("Version");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "4.6.1586.0")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	[XmlRootAttribute(ElementName = "item")]
    [Newtonsoft.Json.JsonObjectAttribute(Title = "item")]
	public class EntitlementProductKeyItem : object, INotifyPropertyChanged
	{

		private ItemProduct itemField;

		/// <remarks/>
		[XmlElementAttribute(ElementName = "itemProduct", Type = typeof(ItemProduct))]
		public ItemProduct Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
				this.RaisePropertyChanged("Item");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "4.6.1586.0")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	[XmlRootAttribute(ElementName = "entitlementProductKeyItemItemSuite")]
    [Newtonsoft.Json.JsonObjectAttribute(Title = "entitlementProductKeyItemItemSuite")]
	public class ItemSuite : object, INotifyPropertyChanged
	{

		private EntitlementProductKeyItemItemSuiteSuite suiteField;

		private ItemProduct[] itemProductsField;

        /// <remarks/>
        [XmlElementAttribute(ElementName = "suite")]
        [Newtonsoft.Json.JsonPropertyAttribute("suite")]
		public EntitlementProductKeyItemItemSuiteSuite Suite
		{
			get
			{
				return this.suiteField;
			}
			set
			{
				this.suiteField = value;
				this.RaisePropertyChanged("Suite");
			}
		}

		/// <remarks/>
		[XmlArrayItemAttribute("itemProduct", IsNullable = false)]
		[XmlArray(ElementName = "itemProducts")]
		public ItemProduct[] ItemProducts
		{
			get
			{
				return this.itemProductsField;
			}
			set
			{
				this.itemProductsField = value;
				this.RaisePropertyChanged("itemProducts");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "4.6.1586.0")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	[XmlRootAttribute(ElementName = "entitlementProductKeyItemItemSuiteSuite")]
    [Newtonsoft.Json.JsonObjectAttribute(Title = "entitlementProductKeyItemItemSuiteSuite")]
	public class EntitlementProductKeyItemItemSuiteSuite : object, INotifyPropertyChanged
	{

		private string idField;

		private EntitlementProductKeyItemItemSuiteSuiteNameVersion nameVersionField;

		/// <remarks/>
		[XmlElementAttribute(ElementName = "id")]
        [Newtonsoft.Json.JsonPropertyAttribute("id")]
		public string Id
		{
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
				this.RaisePropertyChanged("Id");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "nameVersion")]
        [Newtonsoft.Json.JsonPropertyAttribute("nameVersion")]
		public EntitlementProductKeyItemItemSuiteSuiteNameVersion NameVersion
		{
			get
			{
				return this.nameVersionField;
			}
			set
			{
				this.nameVersionField = value;
				this.RaisePropertyChanged("NameVersion");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "4.6.1586.0")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	[XmlRootAttribute(ElementName = "entitlementProductKeyItemItemSuiteSuiteNameVersion")]
    [Newtonsoft.Json.JsonObjectAttribute(Title = "entitlementProductKeyItemItemSuiteSuiteNameVersion")]
	public class EntitlementProductKeyItemItemSuiteSuiteNameVersion : object, INotifyPropertyChanged
	{

		private string nameField;

		private string versionField;

		/// <remarks/>
		[XmlElementAttribute(ElementName = "name")]
        [Newtonsoft.Json.JsonPropertyAttribute("name")]
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
				this.RaisePropertyChanged("Name");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "version")]
        [Newtonsoft.Json.JsonPropertyAttribute("version")]
		public string Version
		{
			get
			{
				return this.versionField;
			}
			set
			{
				this.versionField = value;
				this.RaisePropertyChanged("Version");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "4.6.1586.0")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	[XmlRootAttribute(ElementName = "entitlementProductKeyCommonLicenseAttribute")]
    [Newtonsoft.Json.JsonObjectAttribute(Title = "entitlementProductKeyCommonLicenseAttribute")]
	public class EntitlementProductKeyCommonLicenseAttribute : object, INotifyPropertyChanged
	{

		private string nameField;

		private string valueField;

		/// <remarks/>
		[XmlElementAttribute(ElementName = "name")]
        [Newtonsoft.Json.JsonPropertyAttribute("name")]
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
				this.RaisePropertyChanged("Name");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "value")]
        [Newtonsoft.Json.JsonPropertyAttribute("value")]
		public string Value
		{
			get
			{
				return this.valueField;
			}
			set
			{
				this.valueField = value;
				this.RaisePropertyChanged("Value");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "4.6.1586.0")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	[XmlRootAttribute(ElementName = "entitlementProductKeyNamedUser")]
    [Newtonsoft.Json.JsonObjectAttribute(Title = "entitlementProductKeyNamedUser")]
	public class EntitlementProductKeyNamedUser : object, INotifyPropertyChanged
	{

		private string nameField;

		/// <remarks/>
		[XmlElementAttribute(ElementName = "name")]
        [Newtonsoft.Json.JsonPropertyAttribute("name")]
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
				this.RaisePropertyChanged("Name");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "4.6.1586.0")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	[XmlRootAttribute(ElementName = "entitlementProductKeyActivationAttribute")]
    [Newtonsoft.Json.JsonObjectAttribute(Title = "entitlementProductKeyActivationAttribute")]
	public class EntitlementProductKeyActivationAttribute : object, INotifyPropertyChanged
	{

		private string nameField;

		private string valueField;

		private bool readOnlyField;

		private bool readOnlyFieldSpecified;

		private bool mandatoryField;

		private bool mandatoryFieldSpecified;

		private ProductKeyVariantProductActivationAttributeAssociatedAttribute associatedAttributeField;

		private string groupNameField;

		private string subGroupNameField;

		/// <remarks/>
		[XmlElementAttribute(ElementName = "name")]
        [Newtonsoft.Json.JsonPropertyAttribute("name")]
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
				this.RaisePropertyChanged("Name");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "value")]
        [Newtonsoft.Json.JsonPropertyAttribute("value")]
		public string Value
		{
			get
			{
				return this.valueField;
			}
			set
			{
				this.valueField = value;
				this.RaisePropertyChanged("Value");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "readOnly")]
        [Newtonsoft.Json.JsonPropertyAttribute("readOnly")]
		public bool ReadOnly
		{
			get
			{
				return this.readOnlyField;
			}
			set
			{
				this.ReadOnlySpecified = true;
				this.readOnlyField = value;
				this.RaisePropertyChanged("ReadOnly");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "readOnlySpecified")]
        [Newtonsoft.Json.JsonPropertyAttribute("readOnlySpecified")]
		public bool ReadOnlySpecified
		{
			get
			{
				return this.readOnlyFieldSpecified;
			}
			set
			{
				this.readOnlyFieldSpecified = value;
				this.RaisePropertyChanged("ReadOnlySpecified");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "mandatory")]
        [Newtonsoft.Json.JsonPropertyAttribute("mandatory")]
		public bool Mandatory
		{
			get
			{
				return this.mandatoryField;
			}
			set
			{
				this.MandatorySpecified = true;
				this.mandatoryField = value;
				this.RaisePropertyChanged("Mandatory");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "mandatorySpecified")]
        [Newtonsoft.Json.JsonPropertyAttribute("mandatorySpecified")]
		public bool MandatorySpecified
		{
			get
			{
				return this.mandatoryFieldSpecified;
			}
			set
			{
				this.mandatoryFieldSpecified = value;
				this.RaisePropertyChanged("MandatorySpecified");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "associatedAttribute")]
        [Newtonsoft.Json.JsonPropertyAttribute("associatedAttribute")]
		public ProductKeyVariantProductActivationAttributeAssociatedAttribute AssociatedAttribute
		{
			get
			{
				return this.associatedAttributeField;
			}
			set
			{
				this.associatedAttributeField = value;
				this.RaisePropertyChanged("AssociatedAttribute");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "groupName")]
        [Newtonsoft.Json.JsonPropertyAttribute("groupName")]
		public string GroupName
		{
			get
			{
				return this.groupNameField;
			}
			set
			{
				this.groupNameField = value;
				this.RaisePropertyChanged("GroupName");
			}
		}

		/// <remarks/>
		[XmlElementAttribute(ElementName = "subGroupName")]
        [Newtonsoft.Json.JsonPropertyAttribute("subGroupName")]
		public string SubGroupName
		{
			get
			{
				return this.subGroupNameField;
			}
			set
			{
				this.subGroupNameField = value;
				this.RaisePropertyChanged("SubGroupName");
			}
		}

		/// <remarks/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <remarks/>
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}

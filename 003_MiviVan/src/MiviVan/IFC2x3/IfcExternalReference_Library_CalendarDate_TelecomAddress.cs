/*
 * Models four IFC2x3 resources as IfcEntity-based classes: external references, library
 * information, calendar dates and telecom addresses. Each class fills its private fields in
 * AssignAttributes by reading positional values from its own node, then calls
 * IfcNode.CompressSubNodes. In Serialize, each class writes those same fields to an Archive after
 * base.Serialize has run. Publisher, version date and library references are never stored in
 * fields; they are looked up among the node's children each time the property is read. The
 * ApexResource numbers on properties are a separate numbering from the positional indices used
 * while reading.
 */
using System;
using Apex;
namespace MiviVan.IFC2x3 {
    /// <summary>
    /// Abstract
    /// </summary>
    public abstract class IfcExternalReference : IfcEntity {
        /// <summary>
        /// Location and ItemReference are read in AssignAttributes with an empty-string fallback
        /// argument, and the setters below replace them without any check.
        /// </summary>
        private string location;
        private string itemReference;
        /// <summary>
        /// Assigns an (optional) URL to specify where additional external information can be found.
        /// Attribute index: 304
        /// </summary>
        [ApexResource(304)]
        public string Location {
            get {
                return this.location;
            }
            set {
                this.location = value;
            }
        }
        
        /// <summary>
        /// Assigns the text identifier which can then be used to identify the location of the resource
        /// within the external resource as specified by the Location attribute.
        /// Attribute index: 305
        /// </summary>
        [ApexResource(305)]
        public string ItemReference {
            get {
                return this.itemReference;
            }
            set {
                this.itemReference = value;
            }
        }

        /// <summary>
        /// Attribute index: 308
        /// </summary>
        [ApexResource(308)]
        public override string Name {
            get {
                return base.Name;
            }
            set {
                base.Name = value;
            }
        }

        /// <summary>
        /// Reads positions 0, 1 and 2, which follow the IFC2x3 attribute order Location,
        /// ItemReference, Name. Each read passes "" as the fallback.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
                        this.location = IfcNode.GetOptionalValue(this, 0,""); 
            this.itemReference = IfcNode.GetOptionalValue(this, 1,""); 
            // Name is set through the virtual property rather than a field, so a subclass that
            // overrides Name receives the value through its own setter.
            Name = IfcNode.GetOptionalValue(this, 2,""); 
            // Compression runs after all three reads and regardless of the compress argument,
            // unlike the geometry classes that only compress on request.
            IfcNode.CompressSubNodes(this);
        }
            
        /// <summary>
        /// Writes only the base IfcEntity data, so location and itemReference are absent from its
        /// output, while Serialize below includes them.
        /// </summary>
        public void SerializeOld(Archive ar) {
            base.Serialize(ar);
        }
        /// <summary>
        /// Base data first, then location, then itemReference. The archive sees the fields in this
        /// order, so the sequence must stay in step with whatever reads the archive back. Name has
        /// no call of its own here.
        /// </summary>
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.Serialize(ref location);
            ar.Serialize(ref itemReference);
        }
    }
    /// <summary>
    /// Holds a date as three small integers. The field types bound day and month to 0–255 and year
    /// to -32768–32767, whatever the source value was.
    /// </summary>
    [ApexResource(ClassID.IfcCalendarDate)]
    public class IfcCalendarDate : IfcEntity {
        
        /// <summary>
        /// Uppercase entity keyword as it is spelled in IFC STEP files.
        /// </summary>
        public const string TypeName = "IFCCALENDARDATE";
        private byte dayComponent;
        private byte monthComponent;
        private short yearComponent;

        /// <summary>
        /// Builds a new two-element array on every access, naming IfcLibraryInformation and
        /// IfcClassification, so callers should not rely on reference equality between reads.
        /// </summary>
        public override Type[] ParentTypes => new[] {
            typeof(IfcLibraryInformation),
            typeof(IfcClassification)
        };
        /// <summary>
        /// Attribute index: 301
        /// </summary>
        [ApexResource(301)]
        public byte DayComponent {
            get {
                return this.dayComponent;
            }
            set {
                this.dayComponent = value;
            }
        }
        
        /// <summary>
        /// Attribute index: 302
        /// </summary>
        [ApexResource(302)]
        public byte MonthComponent {
            get {
                return this.monthComponent;
            }
            set {
                this.monthComponent = value;
            }
        }
        
        /// <summary>
        /// Attribute index: 303
        /// </summary>
        [ApexResource(303)]
        public short YearComponent {
            get {
                return this.yearComponent;
            }
            set {
                this.yearComponent = value;
            }
        }

        /// <summary>
        /// Positions 0, 1 and 2 hold day, month and year, with fallbacks 1, 1 and 0 passed to
        /// GetInt. The casts narrow the int result: in the default unchecked context a day of 300
        /// is stored as 44 (300 − 256), and a year above 32767 wraps to a negative number.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
                        this.dayComponent = (byte) IfcNode.GetInt(this, 0, 1); 
            this.monthComponent = (byte) IfcNode.GetInt(this, 1, 1); 
            this.yearComponent = (short) IfcNode.GetInt(this, 2, 0); 
            IfcNode.CompressSubNodes(this);
        }
            
        /// <summary>
        /// Writes day, month, year in that order after the base data, matching the order
        /// AssignAttributes reads them.
        /// </summary>
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.Serialize(ref dayComponent);
            ar.Serialize(ref monthComponent);
            ar.Serialize(ref yearComponent);
        }

            /// <summary>
            /// Joins the base text and the three numbers with "=" and hyphens, without zero
            /// padding. For example, day 5, month 3, year 12 appends "=5-3-12", not "=05-03-0012".
            /// </summary>
            public override string ToString() {
            return  base.ToString() + "=" + dayComponent.ToString() + "-" + monthComponent.ToString() + "-" + yearComponent.ToString();
        }
                    
    }
    /// <summary>
    /// Library descriptor: Name and version come from positional values, while publisher, version
    /// date and the list of references are read from child nodes on demand.
    /// </summary>
    [ApexResource(ClassID.IfcLibraryInformation)]
    public class IfcLibraryInformation : IfcEntity {
        
        public const string TypeName = "IFCLIBRARYINFORMATION";
        private string version;

        internal override Bucket Bucket => Bucket.Libraries;
        /// <summary>
        /// Attribute index: 305
        /// </summary>
        [ApexResource(305)]
        public override string Name {
            get {
                return base.Name;
            }
            set {
                base.Name = value;
            }
        }
        
        /// <summary>
        /// Attribute index: 306
        /// </summary>
        [ApexResource(306)]
        public string Version => this.version;
        /// <summary>
        /// Attribute index: 307
        /// </summary>
        [ApexResource(307)]
        public IfcOrganization Publisher => IfcNode.GetOptionalChild<IfcOrganization>(this);
        /// <summary>
        /// Attribute index: 308
        /// </summary>
        [ApexResource(308)]
        public IfcCalendarDate VersionDate => IfcNode.GetOptionalChild<IfcCalendarDate>(this);
        /// <summary>
        /// Attribute index: 309
        /// </summary>
        [ApexResource(309)]
        public IfcLibraryReference[] LibraryReference => IfcNode.GetChilds<IfcLibraryReference>(this);

        /// <summary>
        /// Name is read with GetValue and version with GetOptionalValue, in line with the schema,
        /// where Name is required and Version optional. Publisher, version date and references are
        /// not read here as values; the properties above fetch them as children.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
                        Name = IfcNode.GetValue(this, 0,""); 
            this.version = IfcNode.GetOptionalValue(this, 1,""); 
            IfcNode.CompressSubNodes(this);
        }
            
        /// <summary>
        /// Only version is written after the base data. The child-based properties are not written
        /// by this method.
        /// </summary>
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.Serialize(ref version);
        }
    }
    /// <summary>
    /// Carries no data; its only member names IfcRelAssociatesLibrary as the parent type, in a
    /// fresh array on each access.
    /// </summary>
    [ApexResource(ClassID.IfcLibrarySelect)]
    public class IfcLibrarySelect : IfcSelect {
                
        public override Type[] ParentTypes => new[] {
            typeof(IfcRelAssociatesLibrary)
        };
    }
    
    [ApexResource(ClassID.IfcTelecomAddress)]
    public class IfcTelecomAddress : IfcAddress {
        
        public const string TypeName = "IFCTELECOMADDRESS";
        private string pagerNumber;
        private string wwwHomePageURL;

        private string[] telephoneNumbers;
        private string[] facsimileNumbers;
        private string[] electronicMailAddresses;
        /// <summary>
        /// Attribute index: 310
        /// </summary>
        [ApexResource(310)]
        public string[] TelephoneNumbers {
            get {
                return this.telephoneNumbers;
            }
            set {
                this.telephoneNumbers = value;
            }
        }
        
        /// <summary>
        /// Attribute index: 311
        /// </summary>
        [ApexResource(311)]
        public string[] FacsimileNumbers {
            get {
                return this.facsimileNumbers;
            }
            set {
                this.facsimileNumbers = value;
            }
        }
        
        /// <summary>
        /// Attribute index: 312
        /// </summary>
        [ApexResource(312)]
        public string PagerNumber {
            get {
                return this.pagerNumber;
            }
            set {
                this.pagerNumber = value;
            }
        }
        
        /// <summary>
        /// Attribute index: 313
        /// </summary>
        [ApexResource(313)]
        public string[] ElectronicMailAddresses {
            get {
                return this.electronicMailAddresses;
            }
            set {
                this.electronicMailAddresses = value;
            }
        }

        /// <summary>
        /// Attribute index: 314
        /// </summary>
        [ApexResource(314)]
        public string WWWHomePageURL {
            get {
                return this.wwwHomePageURL;
            }
            set {
                this.wwwHomePageURL = value;
            }
        }

        /// <summary>
        /// Reading starts at position 3 because, in IFC2x3, the inherited address attributes
        /// Purpose, Description and UserDefinedPurpose occupy positions 0 to 2. Positions 3 to 7
        /// follow the schema order: telephone, facsimile, pager, e-mail, web page. The three list
        /// values come from GetOptionalStringList and are kept as the arrays it returns.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
                        this.telephoneNumbers = IfcNode.GetOptionalStringList(this, 3); 
            this.facsimileNumbers = IfcNode.GetOptionalStringList(this, 4); 
            this.pagerNumber = IfcNode.GetOptionalValue(this, 5,""); 
            this.electronicMailAddresses = IfcNode.GetOptionalStringList(this, 6); 
            this.wwwHomePageURL = IfcNode.GetOptionalValue(this, 7,""); 
            IfcNode.CompressSubNodes(this);
        }
            
        /// <summary>
        /// Fields are written in the same order AssignAttributes reads them, after the base data,
        /// so reordering either method changes the archive sequence.
        /// </summary>
        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.Serialize(ref telephoneNumbers);
            ar.Serialize(ref facsimileNumbers);
            ar.Serialize(ref pagerNumber);
            ar.Serialize(ref electronicMailAddresses);
            ar.Serialize(ref wwwHomePageURL);
        }
    }
}

using System;
using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Defines a reference to a piece of information that has been part of a digital file laying some information prepared for a defined not necessarily predefined purpose. Usually the whole content of the file shall be used. Tracking of changes to the file and its accessing by other than the owner may be handled by external means. 
    /// </summary>
    /// <remarks>
    /// Documents can be used to detail specific processed information, that needs to be communicated between source and target IFC system. Documents can be identified using the unique <see cref="DocumentId"/> attribute of type <see cref="IfcIdentifier"/> and are classified using the <see cref="IfcDocumentReference"/> avaiable at the <see cref="IfcDocumentInformation"/>. Identifiers of type <see cref="IfcIdentifier"/> can either be:
    /// <list type="bullet">
    /// <item>
    /// <term><see cref="IfcDocumentInformation"/>.<see cref="DocumentId"/> = IfcProduct.GlobalId</term>
    /// <description>
    /// A document referencing a certain IFC Entity. to attach a document information to a certain IFCProduct, assign the GlobalId of the product to the <see cref="IfcIdentifier"/>.
    /// </description>
    /// </item>
    /// <item>
    /// <term><see cref="IfcDocumentInformation"/>.<see cref="DocumentId"/> = DocumentId of external documentation from DMS</term>
    /// <description>
    /// The external document may use a different way of identification. In case the document is only a reference to an external document identified within a repository. In this check not IFC but e.g. Docuware is used to identify the <see cref="IfcDocumentInformation"/> using the id of the document within Docuware.
    /// </description>
    /// </item>
    /// <item>
    /// <term><see cref="IfcDocumentInformation"/>.<see cref="DocumentId"/> = GlobalID Generated of the original Document</term>
    /// <description>The <see cref="IfcDocumentInformation"/> is used to capture the information classifications available within the original document. To attach the document information to the document store the GlobalId of the original document within the <see cref="IfcDocumentInformation"/>.
    /// </description>
    /// </item>
    /// </list>
    /// </remarks>
    [ApexResource(ClassID.IfcDocumentInformation)]
    public class IfcDocumentInformation : IfcEntity
    { // ENTITY
        public new const string TypeName = "IFCDOCUMENTINFORMATION";

        private string documentId;
        private string description;
        private string purpose;
        private string intendedUse;
        private string scope;
        private string revision;
        private IfcDateAndTime creationTime;
        private IfcDateAndTime lastRevisionTime;
        private sbyte? confidentiality;
        private sbyte? status;

        /// <summary>
        /// This holds the number of owner children at the front of the actor child list, either 0
        /// or 1. It is used to skip the owner when listing editors.
        /// </summary>
        private int documentOwner;
        private IfcCalendarDate validFrom;
        private IfcCalendarDate validUntil;

        /// <summary>
        /// <untranslated>Document identification as assigned by an organization.</untranslated>
        /// </summary>
        [ApexResource(309)]
        public string DocumentId
        {
            get { return this.documentId; }
        }

        /// <summary>
        /// Name by which this document is known. 
        /// </summary>
        /// <remarks>
        /// <token name="IfcDocumentInformation_Name_IfcDocumentInformation_Name_Name">
        ///   {b:The <see cref="IfcDocumentInformation.Name"/> attribute should receive a value that indicates the title or role of the document. It may even consist of a truncated description. e.g. EngineerCalculation, therefore its permited to copy the description to the name.}
        /// </token>
        /// </remarks>
        [ApexResource(310)]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// Description of the document.
        /// </summary>
        [ApexResource(311)]
        public string Description
        {
            get { return this.description; }
        }

        /// <summary>
        /// An optional classification of this document. If more than one then the least are document alternate classifications
        /// </summary>
        [ApexResource(312)]
        public IfcDocumentReference[] DocumentReferences
        {
            get { return this.GetChilds<IfcDocumentReference>(); }
        }

        /// <summary>
        /// Use of this document. For example This is used by the IsLibraryInSupportOf relationship to indicate which of the supplied documents are from a library and the purpose of the library document. For example, this document is a constraint to design.
        /// </summary>
        [ApexResource(313)]
        public string Purpose
        {
            get { return this.purpose; }
        }

        /// <summary>
        /// The intent of the use of this document. For example the document is to be used for design constraints.
        /// </summary>
        [ApexResource(314)]
        public string IntendedUse
        {
            get { return this.intendedUse; }
        }

        /// <summary>
        /// The scope over which this document is to be applied. For example this document is to be used for at least firewall separation in this building or for the whole building.
        /// </summary>
        [ApexResource(315)]
        public string Scope
        {
            get { return this.scope; }
        }

        /// <summary>
        /// Revision identifier of version of document.
        /// </summary>
        [ApexResource(316)]
        public string Revision
        {
            get { return this.revision; }
        }

        /// <summary>
        /// Owner of document. Defines the entity that administers the document, regardless of organization in which it originated.
        /// </summary>
        [ApexResource(317)]
        public IfcActorSelect DocumentOwner
        {
            get { return this.GetChild<IfcActorSelect>(0); }
        }

        /// <summary>
        /// Any other individual(s) or organization(s) with responsibility/authority over the contents (form) of this document. For example these were the people responsible for approving the construction of the building.
        /// </summary>
        [ApexResource(318)]
        public IfcActorSelect[] Editors
        {
            // Owner children come before editor children. For example, with an owner and children
            // [owner, e1, e2], Skip(1) gives [e1, e2]; with no owner, Skip(0) returns every actor
            // child.
            get { return this.GetChilds<IfcActorSelect>().Skip(this.documentOwner).ToArray(); }
        }

        /// <summary>
        /// Date and time of the creation of the document.
        /// </summary>
        [ApexResource(319)]
        public IfcDateAndTime CreationTime
        {
            get { return this.creationTime; }
        }

        /// <summary>
        /// Latest date and time of the revision of the document.
        /// </summary>
        [ApexResource(320)]
        public IfcDateAndTime LastRevisionTime
        {
            get { return this.lastRevisionTime; }
        }

        /// <summary>
        /// Entity containing the electronic format of this document. This attribute may be used to indicate which electronic applications can be used to print or view this document electronically.
        /// </summary>
        [ApexResource(321)]
        public IfcDocumentElectronicFormat ElectronicFormat
        {
            get { return this.GetOptionalChild<IfcDocumentElectronicFormat>(); }
        }

        /// <summary>
        /// <untranslated>Date from which information is valid.</untranslated>
        /// </summary>
        [ApexResource(322)]
        public IfcCalendarDate ValidFrom
        {
            get { return this.validFrom; }
        }

        /// <summary>
        /// <untranslated>Date until which information is valid.</untranslated>
        /// </summary>
        [ApexResource(323)]
        public IfcCalendarDate ValidUntil
        {
            get { return this.validUntil; }
        }

        /// <summary>
        /// Enumerated qualifier specifying the confidentiality of the document.
        /// </summary>
        [ApexResource(324)]
        public IfcDocumentConfidentialityEnum? Confidentiality
        {
            // A null stored byte maps to a null enum, which keeps an omitted confidentiality
            // distinct from the enum's first member.
            get { var val = this.confidentiality; return val.HasValue ? (IfcDocumentConfidentialityEnum)val : (IfcDocumentConfidentialityEnum?)null; }
        }

        /// <summary>
        /// Enumerated qualifier specifying the status of the document.
        /// </summary>
        [ApexResource(325)]
        public IfcDocumentStatusEnum? Status
        {
            get { var val = this.status; return val.HasValue ? (IfcDocumentStatusEnum)val : (IfcDocumentStatusEnum?)null; }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.documentId = this.GetValue(0);
            this.Name = this.GetValue(1);
            this.description = this.GetOptionalValue(2);
            this.purpose = this.GetOptionalValue(4);
            this.intendedUse = this.GetOptionalValue(5);
            this.scope = this.GetOptionalValue(6);
            this.revision = this.GetOptionalValue(7);
            // The owner at position 8 must be assigned before the editors at position 9. This
            // keeps it first among the actor children, which the Editors skip count relies on.
            this.AssignAttributes<IfcActorSelect>(8, context, compress);
            // This is computed right after the owner is assigned and before any editor exists, so
            // it reflects the owner alone.
            this.documentOwner = this.DocumentOwner == null ? 0 : 1;
            this.AssignAttributes<IfcActorSelect>(9, context, compress);
            // An omitted date at positions 10, 11, 13 or 14 leaves the matching field null.
            this.creationTime = IfcNull.SetOptionalValueAsNull<IfcDateAndTime>(this, 10) as IfcDateAndTime;
            this.lastRevisionTime = IfcNull.SetOptionalValueAsNull<IfcDateAndTime>(this, 11) as IfcDateAndTime;
            this.validFrom = IfcNull.SetOptionalValueAsNull<IfcCalendarDate>(this, 13) as IfcCalendarDate;
            this.validUntil = IfcNull.SetOptionalValueAsNull<IfcCalendarDate>(this, 14) as IfcCalendarDate;
            // Both enums are optional and stay null when absent.
            this.confidentiality = this.GetOptionalEnum<IfcDocumentConfidentialityEnum>(15);
            this.status = this.GetOptionalEnum<IfcDocumentStatusEnum>(16);
            if (compress)
                this.CompressSubNodes();
        }

        /// <exclude/>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.documentId);
            ar.Serialize(ref this.description);
            ar.Serialize(ref this.purpose);
            ar.Serialize(ref this.intendedUse);
            ar.Serialize(ref this.scope);
            ar.Serialize(ref this.revision);
            // The archive layout is fixed: the strings first, then the two nullable enums. The
            // owner count comes last.
            ar.Serialize(ref this.confidentiality);
            ar.Serialize(ref this.status);
            // The owner count is written only for archive version 11 or later. For an older
            // archive this step is skipped, the count keeps whatever value it already held, and
            // Editors skips that many children.
            if (ar.Version >= ApexVersion.V11)
                ar.Serialize(ref this.documentOwner);
        }

    }
}

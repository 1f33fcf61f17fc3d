/*
 * Holds a classification's attributes, read by position from the parsed entity and written to or
 * read from an archive. AssignAttributes lets the base read its attributes first, then fills
 * fields 0 to 6, where only the name at 3 is read as required. Passing false to the base leaves
 * sub-node compression to this level, after every attribute has been read. Serialize writes the
 * base data, then the five strings and the token array in a fixed order.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcClassification4)]
	public class IfcClassification : IfcExternalInformation
    {
        public const string TypeName = "IFCCLASSIFICATION";

        internal override Bucket Bucket => Bucket.Classification;

        string source;
        string edition;
        string editionDate;
        string description;
        string location;
        string[] referenceTokens;

        [ApexResource(310)]
        public string Source { get { return source; } set { source = value; } }
        [ApexResource(311)]
        public string Edition { get { return edition; } set { edition = value; } }
        [ApexResource(312)]
        public string EditionDate { get { return editionDate; } set { editionDate = value; } }
        [ApexResource(316)]
        public override string Name { get => base.Name; set => base.Name = value; }
        [ApexResource(323)]
        public string Description { get { return description; } set { description = value; } }
        [ApexResource(324)]
        public string Location { get { return location; } set { location = value; } }
        /// <summary>
        /// Read-only from outside: the array is set only by AssignAttributes or by deserialization.
        /// </summary>
        [ApexResource(325)]
        public string[] ReferenceTokens { get { return referenceTokens; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            source = GetOptionalValue(0, "");
            edition = GetOptionalValue(1, "");
            editionDate = GetOptionalValue(2, "");
            // Name goes through the base property, and this class's Serialize does not write it.
            Name = GetValue(3, "");
            description = GetOptionalValue(4, "");
            location = GetOptionalValue(5, "");
            referenceTokens = GetOptionalStringList(6);
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref source);
            ar.Serialize(ref edition);
            ar.Serialize(ref editionDate);
            ar.Serialize(ref description);
            ar.Serialize(ref location);
            ar.Serialize(ref referenceTokens);
		}
	}
}

/*
 * Describes a person: an id, family name and given name from attributes 0 to 2, and lists of
 * middle names, prefix titles and suffix titles from attributes 3 to 5. All of these can be set
 * directly. Roles and addresses are read from the optional child nodes and not stored. Serialize
 * passes the six fields in the same order they are read, after the base data.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcPerson)]
    public class IfcPerson : IfcEntity
    {
        public const string TypeName = "IFCPERSON";

        public override Type[] ParentTypes { get { return new Type[] { typeof(IfcPersonAndOrganization) }; } }

        private string id;     // OPTIONAL genlib-optional : FIXED
        [ApexResource(301)]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        private string familyName;     // OPTIONAL genlib-optional : FIXED
        [ApexResource(302)]
        public string FamilyName
        {
            get { return familyName; }
            set { familyName = value; }
        }
        private string givenName;			// OPTIONAL genlib-optional : FIXED
        [ApexResource(303)]
        public string GivenName
        {
            get { return givenName; }
            set { givenName = value; }
        }
        /// <summary>
        /// All three string arrays come from GetOptionalStringList, so what an absent list looks
        /// like depends on that method.
        /// </summary>
        private string[] middleNames;		// OPTIONAL genlib-optional : FIXED
        [ApexResource(304)]
        public string[] MiddleNames
        {
            get { return middleNames; }
            set { middleNames = value; }
        }
        private string[] prefixTitles;		// OPTIONAL genlib-optional : FIXED
        [ApexResource(305)]
        public string[] PrefixTitles
        {
            get { return prefixTitles; }
            set { prefixTitles = value; }
        }
        private string[] suffixTitles;		// OPTIONAL genlib-optional : FIXED
        [ApexResource(306)]
        public string[] SuffixTitles
        {
            get { return suffixTitles; }
            set { suffixTitles = value; }
        }
        [ApexResource(307)]
        public IfcActorRole[] Roles
        {
            get
            {
                // Read on each access from optional children; a person with no roles is allowed.
                return GetOptionalChilds<IfcActorRole>();
            }
        }

        [ApexResource(308)]
        public IfcAddress[] Addresses
        {
            get
            {
                return GetOptionalChilds<IfcAddress>();
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // AssignAttributes does not call base.AssignAttributes; each optional string defaults
            // to "".
            id = GetOptionalValue(0, "");
            familyName = GetOptionalValue(1, "");
            givenName = GetOptionalValue(2, "");
            // Indices 3 to 5 are lists, so they go through GetOptionalStringList rather than
            // GetOptionalValue.
            middleNames = GetOptionalStringList(3);
            prefixTitles = GetOptionalStringList(4);
            suffixTitles = GetOptionalStringList(5);

            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref id);
            ar.Serialize(ref familyName);
            ar.Serialize(ref givenName);
            // The arrays are passed by reference, so the archive works on the whole field.
            ar.Serialize(ref middleNames);
            ar.Serialize(ref prefixTitles);
            ar.Serialize(ref suffixTitles);
        }
    }
}

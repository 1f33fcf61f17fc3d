/*
 * A postal address that extends IfcAddress with seven optional fields. The base reads purpose,
 * description and user-defined purpose from attributes 0 to 2; this type reads attributes 3 to 9
 * and then compresses the sub-nodes. Its parent types are IfcSite and IfcBuilding, replacing the
 * person and organization list of the base. Serialize appends its seven fields after the base
 * fields.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcPostalAddress)]
    public class IfcPostalAddress : IfcAddress
    {
        public const string TypeName = "IFCPOSTALADDRESS";

        public override Type[] ParentTypes { get { return new Type[] { typeof(IfcSite), typeof(IfcBuilding) }; } }

        private string internalLocation;     // OPTIONAL genlib-optional : FIXED

        [ApexResource(310)]
        public string InternalLocation
        {
            get { return internalLocation; }
            set { internalLocation = value; }
        }
        /// <summary>
        /// The address lines are a list, read from attribute 4 with GetOptionalStringList.
        /// </summary>
        private string[] addressLines;     // OPTIONAL genlib-optional : FIXED
        [ApexResource(311)]
        public string[] AddressLines
        {
            set { addressLines = value; }
            get { return addressLines; }
        }
        private string postalBox;     // OPTIONAL genlib-optional : FIXED

        [ApexResource(312)]
        public string PostalBox
        {
            get { return postalBox; }
            set
            {
                postalBox = value;
            }
        }
        private string town;     // OPTIONAL genlib-optional : FIXED

        [ApexResource(313)]
        public string Town
        {
            get { return town; }
            set { town = value; }
        }
        private string region;     // OPTIONAL genlib-optional : FIXED

        [ApexResource(314)]
        public string Region
        {
            get { return region; }
            set { region = value; }
        }
        private string postalCode;     // OPTIONAL genlib-optional : FIXED

        [ApexResource(315)]
        public string PostalCode
        {
            get { return postalCode; }
            set { postalCode = value; }
        }
        private string country;     // OPTIONAL genlib-optional : FIXED

        [ApexResource(316)]
        public string Country
        {
            get { return country; }
            set { country = value; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // This must run first: the base fills attributes 0 to 2, and this method continues at
            // index 3.
            base.AssignAttributes(parent, context, compress);

            // Each missing optional string becomes "".
            internalLocation = GetOptionalValue(3, "");
            addressLines = GetOptionalStringList(4);
            postalBox = GetOptionalValue(5, "");
            town = GetOptionalValue(6, "");
            region = GetOptionalValue(7, "");
            postalCode = GetOptionalValue(8, "");
            country = GetOptionalValue(9, "");

            // The base IfcAddress does not compress the sub-nodes, so it is done here once all the
            // attributes are read.
            CompressSubNodes();
        }


        public override void Serialize(Archive ar)
        {
            // The base archives purpose, description and userDefinedPurpose before these seven
            // fields.
            base.Serialize(ar);

            ar.Serialize(ref internalLocation);
            ar.Serialize(ref addressLines);
            ar.Serialize(ref postalBox);
            ar.Serialize(ref town);
            ar.Serialize(ref region);
            ar.Serialize(ref postalCode);
            ar.Serialize(ref country);
        }
    }
}

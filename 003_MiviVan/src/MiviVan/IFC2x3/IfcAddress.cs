/*
 * Abstract base for addresses whose parents are organizations or persons. It reads an optional
 * purpose enum and two optional strings from attributes 0 to 2, and passes them to the archive
 * after the base data. Subclasses such as IfcPostalAddress call this AssignAttributes first and
 * then read their own attributes from index 3 on.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    public abstract class IfcAddress : IfcEntity
    {
        public override Type[] ParentTypes { get { return new Type[] { typeof(IfcOrganization), typeof(IfcPerson) }; } }

        /// <summary>
        /// Null means the optional purpose attribute was absent; otherwise it holds the enum value
        /// as an sbyte.
        /// </summary>
        private sbyte? purpose;		// OPTIONAL genlib-optional : FIXED

        [ApexResource(301)]
        public IfcAddressTypeEnum? Purpose
        {
            get
            {
                // An absent purpose stays null for callers instead of turning into the enum's zero
                // value.
                if (!purpose.HasValue)
                {
                    return default(IfcAddressTypeEnum?);
                }
                return (IfcAddressTypeEnum?)purpose.GetValueOrDefault();
            }
        }
        private string description;     // OPTIONAL genlib-optional : FIXED

        [ApexResource(302)]
        public string Description
        {
            get { return description; }
        }
        private string userDefinedPurpose;     // OPTIONAL genlib-optional : FIXED

        [ApexResource(303)]
        public string UserDefinedPurpose
        {
            get { return userDefinedPurpose; }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // GetOptionalEnum yields a nullable value, so a missing attribute 0 leaves purpose
            // null.
            purpose = GetOptionalEnum<IfcAddressTypeEnum>(0);
            description = GetOptionalValue(1, "");
            userDefinedPurpose = GetOptionalValue(2, "");
        }


        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Subclasses append their own fields after these three, so this order is part of every
            // derived layout.
            ar.Serialize(ref purpose);
            ar.Serialize(ref description);
            ar.Serialize(ref userDefinedPurpose);
        }
    }
}

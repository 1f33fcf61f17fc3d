/*
 * Holds one actor role taken from positional attributes: a role enum from attribute 0, and two
 * optional strings from attributes 1 and 2. AssignAttributes fills the private fields once, and
 * the read-only properties expose them, with the role converted back to its enum. Serialize passes
 * the three fields to the archive by reference after the base data, so their order there fixes the
 * archive layout.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcActorRole)]
    public class IfcActorRole : IfcEntity
    {
        public const string TypeName = "IFCACTORROLE";

        public override Type[] ParentTypes { get { return new Type[] { typeof(IfcPerson), typeof(IfcPersonAndOrganization) }; } }

        /// <summary>
        /// Kept as an sbyte because GetEnum yields that type; the Role getter casts it back to
        /// IfcRoleEnum.
        /// </summary>
        private sbyte role;			// MANDATORY		
        [ApexResource(301)]
        public IfcRoleEnum Role
        {
            get
            {
                return (IfcRoleEnum)role;
            }
        }
        private string userDefinedRole;     // OPTIONAL genlib-optional : FIXED
        [ApexResource(302)]
        public string UserDefinedRole
        {
            get { return userDefinedRole; }
        }
        private string description;     // OPTIONAL genlib-optional : FIXED
        [ApexResource(303)]
        public string Description
        {
            get { return description; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            try
            {
                role = GetEnum<IfcRoleEnum>(0);
            }
            catch
            {
                // Any exception while reading attribute 0 is swallowed, and the role falls back to
                // USERDEFINED instead of aborting the whole assignment.
                role = (sbyte)IfcRoleEnum.USERDEFINED;
            }
            // Missing optional strings become the empty string "", so these fields are not left
            // null by this method.
            userDefinedRole = GetOptionalValue(1, "");
            description = GetOptionalValue(2, "");
            CompressSubNodes();
        }


        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // The order role, userDefinedRole, description must stay in step with any archive
            // written earlier in that order.
            ar.Serialize(ref role);
            ar.Serialize(ref userDefinedRole);
            ar.Serialize(ref description);
        }
    }
}

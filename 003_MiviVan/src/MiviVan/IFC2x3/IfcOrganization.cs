/*
 * Describes an organization. The id, name and description come from attributes 0 to 2 and can also
 * be set directly. Roles and addresses are not stored; they are read from the optional child
 * nodes. Serialize passes only id and description after the base data, and the name is held by the
 * base Name property.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcOrganization)]
    public class IfcOrganization : IfcEntity
    {
        public const string TypeName = "IFCORGANIZATION";

        public override Type[] ParentTypes { get { return new Type[] { typeof(IfcPersonAndOrganization), typeof(IfcLibraryInformation) }; } }

        private string id;			// OPTIONAL genlib-optional : FIXED
        [ApexResource(302)]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        [ApexResource(304)]
        public override string Name { get => base.Name; set => base.Name = value; }

        private string description;     // OPTIONAL genlib-optional : FIXED
        [ApexResource(305)]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [ApexResource(309)]
        public IfcActorRole[] Roles
        {
            get
            {
                // Roles and addresses come from optional children on each access, so organizations
                // without them are allowed.
                return GetOptionalChilds<IfcActorRole>();
            }
        }

        [ApexResource(310)]
        public IfcAddress[] Addresses
        {
            get
            {
                return GetOptionalChilds<IfcAddress>();
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // AssignAttributes does not call base.AssignAttributes; it reads attributes 0 to 2
            // directly.
            id = GetOptionalValue(0, "");
            // Name uses GetValue while the other two use GetOptionalValue, but all three default
            // to "".
            Name = GetValue(1, "");
            description = GetOptionalValue(2, "");

            CompressSubNodes();
        }


        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref id);
            ar.Serialize(ref description);
        }
    }
}

/*
 * Pairs a person with an organization, both required children, plus optional roles, and belongs
 * under an owner history. It keeps no fields of its own, so AssignAttributes only compresses the
 * sub-nodes. Each property resolves its value from the children when read.
 */
using Apex;
using System;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcPersonAndOrganization)]
    public class IfcPersonAndOrganization : IfcEntity
    {
        public const string TypeName = "IFCPERSONANDORGANIZATION";

        public override Type[] ParentTypes { get { return new Type[] { typeof(IfcOwnerHistory) }; } }

        [ApexResource(301)]
        public IfcPerson ThePerson
        {
            get
            {
                // GetChild is used, not GetOptionalChild, so the person and the organization are
                // both treated as required.
                return GetChild<IfcPerson>();
            }
        }
        [ApexResource(302)]
        public IfcOrganization TheOrganization
        {
            get
            {
                return GetChild<IfcOrganization>();
            }
        }
        [ApexResource(303)]
        public IfcActorRole[] Roles
        {
            get
            {
                return GetOptionalChilds<IfcActorRole>();
            }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            CompressSubNodes();
        }
    }
}

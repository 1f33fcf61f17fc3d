/*
 * Links a person to an organization with optional roles. It has no fields of its own: the person,
 * the organization and the roles are found among its child nodes on each access. AssignAttributes
 * only compresses, and Serialize adds nothing after the base data.
 */
using Apex;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcPersonAndOrganization4)]
	public class IfcPersonAndOrganization : IfcEntity {

		public const string TypeName = "IFCPERSONANDORGANIZATION";

		[ApexResource(310)]
		public IfcPerson ThePerson{get{ return this.GetChild<IfcPerson>(); } }

		[ApexResource(311)]
		public IfcOrganization TheOrganization{get{ return this.GetChild<IfcOrganization>(); } }

		[ApexResource(312)]
		public IfcActorRole[] Roles{get{ return this.GetOptionalChilds<IfcActorRole>(); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
		} //
	} //
} //

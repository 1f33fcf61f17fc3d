/*
 * Holds an organization's identification, name and description, read from slots 0–2. Only the name
 * is required, through GetValue. Roles and addresses are not stored: each access gathers the
 * optional child nodes of those types into a new array lookup. Serialize writes identification and
 * description after the base data.
 */
using Apex;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcOrganization4)]
	public class IfcOrganization : IfcEntity {

		public const string TypeName = "IFCORGANIZATION";

		private string identification;
		private string description;

		[ApexResource(310)]
		public string Identification{get{return this.identification;}set{this.identification = value;}}

		/// <summary>
		/// Overridden only to attach resource 311; it reads and writes the base Name.
		/// </summary>
		[ApexResource(311)]
		public override string Name{get{ return base.Name; }set{ base.Name = value;}}

		[ApexResource(312)]
		public string Description{get{ return this.description; }set{ this.description = value;}}

		[ApexResource(313)]
		public IfcActorRole[] Roles{get{ return this.GetOptionalChilds<IfcActorRole>(); } }

		[ApexResource(314)]
		public IfcAddress[] Addresses{get{ return this.GetOptionalChilds<IfcAddress>(); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			this.identification = this.GetOptionalValue(0, "");
			// The name is assigned through the property, so it lands in the base storage.
			this.Name = this.GetValue(1, "");
			this.description = this.GetOptionalValue(2, "");
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
			ar.Serialize(ref this.identification);
			ar.Serialize(ref this.description);
		} //
	} //
} //

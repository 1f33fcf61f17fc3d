/*
 * Reads an actor role entity from its parsed node and stores it in an archive. AssignAttributes
 * fills the role from attribute slot 0, the user-defined role from slot 1 and the description from
 * slot 2. Serialize writes them after the base data.
 */
using System.Web;
using System.Windows.Forms;
using Apex;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcActorRole4)]
	public class IfcActorRole : IfcEntity {

		public const string TypeName = "IFCACTORROLE";

		private string userDefinedRole;
		private string description;
		/// <summary>
		/// Stored as a signed byte and cast back to IfcRoleEnum on every read of Role.
		/// </summary>
		private sbyte role;

		[ApexResource(310)]
		public IfcRoleEnum Role{get{return (IfcRoleEnum)this.role;}}

		[ApexResource(311)]
		public string UserDefinedRole{get{return this.userDefinedRole;}}

		[ApexResource(312)]
		public string Description{get{return this.description;}}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			// The base gets false, so compression (when asked for) runs once here, after this
			// class has read its own slots.
			base.AssignAttributes(parent, context, false);
			try{
				this.role = this.GetEnum<IfcRoleEnum>(0);
			} catch { this.role = (sbyte)IfcRoleEnum.USERDEFINED; } //try
			this.userDefinedRole = this.GetOptionalValue(1, "");
			this.description = this.GetOptionalValue(2, "");
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
			ar.Serialize(ref this.role);
			ar.Serialize(ref this.userDefinedRole);
			ar.Serialize(ref this.description);
		} //
	} //
} //

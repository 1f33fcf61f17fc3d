/*
 * Abstract base for address entities. It reads the optional purpose enum, description and
 * user-defined purpose from slots 0–2 and serializes them in that order. It never calls
 * CompressSubNodes; the derived address classes read slots from 3 on and compress afterwards.
 */
using System.Web;
using System.Windows.Forms;
using Apex;

namespace MiviVan.IFC4 {
	public abstract class IfcAddress : IfcEntity {

		private string description;
		private string userDefinedPurpose;
		/// <summary>
		/// Nullable, so an absent purpose stays null rather than becoming an enum member.
		/// </summary>
		private sbyte? purpose;

		[ApexResource(310)]
		public IfcAddressTypeEnum? Purpose{get{return (IfcAddressTypeEnum?)this.purpose;}}

		[ApexResource(311)]
		public string Description{get{return this.description;}}

		[ApexResource(312)]
		public string UserDefinedPurpose{get{return this.userDefinedPurpose;}}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			this.purpose = this.GetOptionalEnum<IfcAddressTypeEnum>(0);
			this.description = this.GetOptionalValue(1, "");
			this.userDefinedPurpose = this.GetOptionalValue(2, "");
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
			ar.Serialize(ref this.purpose);
			ar.Serialize(ref this.description);
			ar.Serialize(ref this.userDefinedPurpose);
		} //
	} //
} //

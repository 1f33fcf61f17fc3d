/*
 * Extends the base address with telecom details. The base reads slots 0–2, and this class reads
 * slots 3–8: telephone numbers, facsimile numbers, pager number, electronic mail addresses,
 * wWWHomePageURL and messaging IDs. The single values are optional strings that default to empty,
 * and the rest are optional string lists. Serialize appends all six after the base fields, in the
 * same order as reading.
 */
using System.Web;
using System.Windows.Forms;
using Apex;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcTelecomAddress4)]
	public class IfcTelecomAddress : IfcAddress {

		public const string TypeName = "IFCTELECOMADDRESS";

		private string pagerNumber;
		private string wWWHomePageURL;
		/// <summary>
		/// The array getters hand back the stored reference, so changing an element changes the
		/// address itself.
		/// </summary>
		private string[] telephoneNumbers;
		private string[] facsimileNumbers;
		private string[] electronicMailAddresses;
		private string[] messagingIDs;

		[ApexResource(320)]
		public string[] TelephoneNumbers{get{return this.telephoneNumbers;} set{this.telephoneNumbers = value;}}

		[ApexResource(321)]
		public string[] FacsimileNumbers{get{return this.facsimileNumbers;} set{this.facsimileNumbers = value;}}

		[ApexResource(322)]
		public string PagerNumber{get{return this.pagerNumber;} set{this.pagerNumber = value;}}

		[ApexResource(323)]
		public string[] ElectronicMailAddresses{get{return this.electronicMailAddresses;} set{this.electronicMailAddresses = value;}}

		[ApexResource(324)]
		public string WWWHomePageURL{get{return this.wWWHomePageURL;} set{this.wWWHomePageURL = value;}}

		[ApexResource(325)]
		public string[] MessagingIDs{get{return this.messagingIDs;} set{this.messagingIDs = value;}}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Numbering starts at 3 because the base AssignAttributes has already read slots 0–2.
			this.telephoneNumbers = this.GetOptionalStringList(3);
			this.facsimileNumbers = this.GetOptionalStringList(4);
			this.pagerNumber = this.GetOptionalValue(5, "");
			this.electronicMailAddresses = this.GetOptionalStringList(6);
			this.wWWHomePageURL = this.GetOptionalValue(7, "");
			this.messagingIDs = this.GetOptionalStringList(8);
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		/// <summary>
		/// The order of these calls fixes where each telecom field sits in the archive after the
		/// base address data.
		/// </summary>
		public override void Serialize(Archive ar) {
			base.Serialize (ar);
			ar.Serialize(ref this.telephoneNumbers);
			ar.Serialize(ref this.facsimileNumbers);
			ar.Serialize(ref this.pagerNumber);
			ar.Serialize(ref this.electronicMailAddresses);
			ar.Serialize(ref this.wWWHomePageURL);
			ar.Serialize(ref this.messagingIDs);
		} //
	} //
} //

/*
 * Extends the base address with a postal location. The base reads slots 0–2, and this class reads
 * slots 3–9: internal location, address lines, postal box, town, region, postal code and country.
 * All are optional and default to empty strings, except the address lines, which are an optional
 * string list. Serialize appends them, in assignment order, after the base address fields.
 */
using System.Web;
using System.Windows.Forms;
using Apex;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcPostalAddress4)]
	public class IfcPostalAddress : IfcAddress {

		public const string TypeName = "IFCPOSTALADDRESS";

		private string internalLocation;
		private string postalBox;
		private string town;
		private string region;
		private string postalCode;
		private string country;
		/// <summary>
		/// Slot 4, between the internal location and the postal box in both reading and writing
		/// order.
		/// </summary>
		private string[] addressLines;

		[ApexResource(320)]
		public string InternalLocation{get{return this.internalLocation;} set{this.internalLocation = value;}}

		[ApexResource(321)]
		public string[] AddressLines{get{return this.addressLines;} set{this.addressLines = value;}}

		[ApexResource(322)]
		public string PostalBox{get{return this.postalBox;} set{this.postalBox = value;}}

		[ApexResource(323)]
		public string Town{get{return this.town;} set{this.town = value;}}

		[ApexResource(324)]
		public string Region{get{return this.region;} set{this.region = value;}}

		[ApexResource(325)]
		public string PostalCode{get{return this.postalCode;} set{this.postalCode = value;}}

		[ApexResource(326)]
		public string Country{get{return this.country;} set{this.country = value;}}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Numbering starts at 3 because the base AssignAttributes has already consumed slots
			// 0–2.
			this.internalLocation = this.GetOptionalValue(3, "");
			this.addressLines = this.GetOptionalStringList(4);
			this.postalBox = this.GetOptionalValue(5, "");
			this.town = this.GetOptionalValue(6, "");
			this.region = this.GetOptionalValue(7, "");
			this.postalCode = this.GetOptionalValue(8, "");
			this.country = this.GetOptionalValue(9, "");
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		/// <summary>
		/// The base fields go first, so the order of these calls fixes where each postal field sits
		/// in the archive after them.
		/// </summary>
		public override void Serialize(Archive ar) {
			base.Serialize (ar);
			ar.Serialize(ref this.internalLocation);
			ar.Serialize(ref this.addressLines);
			ar.Serialize(ref this.postalBox);
			ar.Serialize(ref this.town);
			ar.Serialize(ref this.region);
			ar.Serialize(ref this.postalCode);
			ar.Serialize(ref this.country);
		} //
	} //
} //

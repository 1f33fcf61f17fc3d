/*
 * Holds a person's identification, family name and given name as optional strings from slots 0–2.
 * Middle names and prefix and suffix titles are optional string lists from slots 3–5. Serialize
 * writes all six in that order after the base data. Roles and addresses come from child nodes on
 * each access and are not serialized here.
 */
using System.Web;
using System.Windows.Forms;
using Apex;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcPerson4)]
	public class IfcPerson : IfcEntity {

		public const string TypeName = "IFCPERSON";

		private string identification;
		private string familyName;
		private string givenName;
		/// <summary>
		/// The array getters return the stored reference, so a caller that changes an element
		/// changes this person's data.
		/// </summary>
		private string[] middleNames;
		private string[] prefixTitles;
		private string[] suffixTitles;

		[ApexResource(310)]
		public string Identification{get{return this.identification;}set{this.identification = value;}}

		[ApexResource(311)]
		public string FamilyName{get{return this.familyName;}set{this.familyName = value;}}

		[ApexResource(312)]
		public string GivenName{get{return this.givenName;}set{this.givenName = value;}}

		[ApexResource(313)]
		public string[] MiddleNames{get{return this.middleNames;}set{this.middleNames = value;}}

		[ApexResource(314)]
		public string[] PrefixTitles{get{return this.prefixTitles;}set{this.prefixTitles = value;}}

		[ApexResource(315)]
		public string[] SuffixTitles{get{return this.suffixTitles;}set{this.suffixTitles = value;}}

		/// <summary>
		/// Built from optional IfcActorRole children on every access; there is no field behind it.
		/// </summary>
		[ApexResource(316)]
		public IfcActorRole[] Roles{get{ return this.GetOptionalChilds<IfcActorRole>(); } }

		[ApexResource(317)]
		public IfcAddress[] Addresses{get{ return this.GetOptionalChilds<IfcAddress>(); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			this.identification = this.GetOptionalValue(0, "");
			this.familyName = this.GetOptionalValue(1, "");
			this.givenName = this.GetOptionalValue(2, "");
			// Each list slot is read with GetOptionalStringList, because any of the three may be
			// absent.
			this.middleNames = this.GetOptionalStringList(3);
			this.prefixTitles = this.GetOptionalStringList(4);
			this.suffixTitles = this.GetOptionalStringList(5);
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref this.identification);
			ar.Serialize(ref this.familyName);
			ar.Serialize(ref this.givenName);
			ar.Serialize(ref this.middleNames);
			ar.Serialize(ref this.prefixTitles);
			ar.Serialize(ref this.suffixTitles);
		} //
	} //
} //

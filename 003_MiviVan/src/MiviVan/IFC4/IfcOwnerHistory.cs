/*
 * Records who owns an entity and how it changed. The owning and last-modifying users and
 * applications are not fields: they are child nodes looked up by index, with 0 for owning and 1
 * for last-modifying. State and change action are optional enums kept as nullable bytes, the
 * last-modified date is optional with a default of 0, and the creation date is required. Dates are
 * plain ints, serialized in assignment order.
 */
using Apex;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcOwnerHistory4)]
	public class IfcOwnerHistory : IfcEntity {

		public const string TypeName = "IFCOWNERHISTORY";

		private int lastModifiedDate;
		private int creationDate;
		private sbyte? state;
		private sbyte? changeAction;

		/// <summary>
		/// The first IfcPersonAndOrganization child. LastModifyingUser takes the second, so child
		/// order decides which is which.
		/// </summary>
		[ApexResource(310)]
		public IfcPersonAndOrganization OwningUser{get{return this.GetChild<IfcPersonAndOrganization>(0);}}

		[ApexResource(311)]
		public IfcApplication OwningApplication{get{return this.GetChild<IfcApplication>(0);}}

		/// <summary>
		/// Setting null clears the optional state.
		/// </summary>
		[ApexResource(312)]
		public IfcStateEnum? State{get{return (IfcStateEnum?)this.state;} set{ this.state = (sbyte?)value; }}

		/// <summary>
		/// Stored as a nullable byte, so null means the slot was absent.
		/// </summary>
		[ApexResource(313)]
		public IfcChangeActionEnum? ChangeAction{get{return (IfcChangeActionEnum?)this.changeAction;} set{ this.changeAction = (sbyte?)value; }}

		[ApexResource(314)]
		public int LastModifiedDate{ get{ return this.lastModifiedDate; } set{ this.lastModifiedDate = value; } }

		[ApexResource(315)]
		public IfcPersonAndOrganization LastModifyingUser{ get{ return this.GetChild<IfcPersonAndOrganization>(1); } }

		[ApexResource(316)]
		public IfcApplication LastModifyingApplication{ get{ return this.GetChild<IfcApplication>(1); } }

		[ApexResource(317)]
		public int CreationDate{ get{ return this.creationDate; } set{ this.creationDate = value; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Slots 0, 1, 5 and 6 hold the user and application references, which are reached as
			// child nodes and are not read here.
			this.state = this.GetOptionalEnum<IfcStateEnum>(2);
			this.changeAction = this.GetOptionalEnum<IfcChangeActionEnum>(3);
			// An absent last-modified date reads as 0.
			this.lastModifiedDate = this.GetOptionalInt(4, 0);
			// The creation date in slot 7 is required and has no fallback value.
			this.creationDate = this.GetInt(7);
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
			ar.Serialize(ref this.state);
			ar.Serialize(ref this.changeAction);
			ar.Serialize(ref this.lastModifiedDate);
			ar.Serialize(ref this.creationDate);
		} //
	} //
} //

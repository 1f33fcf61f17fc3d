using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The IfcApprovalActorRelationship relates an [IfcActor] or an [IfcOrganization] to a specific [IfcApproval]. The relationship is described by an [IfcActorRole].
	/// </summary>
	/// HISTORY: New Entity in IFC Release 2.0
	[ApexResource(ClassID.IfcApprovalActorRelationship)]
	public class IfcApprovalActorRelationship : IfcEntity
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCAPPROVALACTORRELATIONSHIP";

		/// <summary>
		/// [SELECT IfcActor] The actor or the organization that is approving.
		/// </summary>
		/// <seealso cref="IfcActorSelect type definition"/>
		[ApexResource(310)]
		public IfcActorSelect Actor
		{
			// Actor, Approval and Role each take the first child of their type, so they depend on
			// the child types staying distinct.
			get { return GetChild<IfcActorSelect>(); }
		}

		/// <summary>
		/// [IfcApproval] The specific identification of the approval that is referred to.
		/// </summary>
		[ApexResource(311)]
		public IfcApproval Approval
		{
			get { return GetChild<IfcApproval>(); }
		}

		/// <summary>
		/// [IfcActorRole] The specific role that is played by the actor or person during his involvement in the approval process.
		/// </summary>
		[ApexResource(312)]
		public IfcActorRole Role
		{
			get { return GetChild<IfcActorRole>(); }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Must only call up to base, not parent class, as attributes transcendence
			base.AssignAttributes(parent, context, false);
			// Attribute 0 is the SELECT for the actor, so it needs IfcSelect. Approval and role
			// are ordinary child references.
			IfcSelect.AssignAttributes<IfcActorSelect>(this, 0, context, compress); // actor

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
		#endregion
	}
}

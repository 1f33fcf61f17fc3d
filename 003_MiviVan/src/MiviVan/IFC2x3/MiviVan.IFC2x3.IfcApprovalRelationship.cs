using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The IfcApprovalRelationship allows to structure approvals into hierarchies should it be necessary.
	///
	/// The domain of the IfcApprovalRelationship is any instance of [IfcApproval] or any instance of [IfcApprovalRelationship]. The IfcApprovalRelationship thus provides a self reference (arrow up) for the [IfcApproval].
	/// Informal Propositions:
	///	Relating approval and related approval shall be of the same topic. For example mesh sizes for wall reinforcement shall not mixed with mesh sizes for slab reinforcement.
	/// </summary>
	/// HISTORY: New Entity in IFC Release 2.0
	[ApexResource(ClassID.IfcApprovalRelationship)]
	public class IfcApprovalRelationship : IfcEntity
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCAPPROVALRELATIONSHIP";

		private string description;

		/// <summary>
		/// [IfcApproval] A reference to an approval, used by the relationship as the child (more local) entity in the hierarchy of approvals.
		/// </summary>
		[ApexResource(310)]
		public IfcApproval RelatedApproval
		{
			// Both approvals share one type, so the child index tells them apart: 0 is the related
			// approval and 1 the relating one. Swapping the two would invert the hierarchy.
			get { return GetChild<IfcApproval>(0); }
		}

		/// <summary>
		/// [IfcApproval] A reference to an approval, used by the relationship as the parent (more global) entity in the hierarchy of approvals.
		/// </summary>
		[ApexResource(311)]
		public IfcApproval RelatingApproval
		{
			get { return GetChild<IfcApproval>(1); }
		}

		/// <summary>
		/// [IfcText] Description of the approval_relationship.
		/// </summary>
		[ApexResource(312)]
		public string Description
		{
			get { return description; }
		}

		/// <summary>
		/// [IfcLabel] A short name of the relationship, or the attribute can hold the role the theship plays in the network.That role may be an instance of IfcApprovalRelationship(sub network) or an instance of IfcApproval(leaf).
		/// </summary>
		[ApexResource(313)]
		public override string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Must only call up to base, not parent class, as attributes transcendence
			base.AssignAttributes(parent, context, false);
			// An absent description becomes an empty string, not null.
			this.description = GetOptionalValue(2, "");
			// Name is required and is read at index 3, after Description, unlike most entities.
			Name = GetValue(3, "");

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Only the description is written here; Name is assumed to be handled by the base
			// serializer.
			ar.Serialize(ref description);
		}
		#endregion
	}
}

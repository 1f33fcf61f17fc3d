using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The IfcApprovalPropertyRelationship relates any instance of [IfcProperty] (other than IfcProperty itself) to instance of [IfcApproval]. The collection of [IfcProperty]s defines the identification set for a particular [IfcApproval].
	/// </summary>
	/// HISTORY: New Entity in IFC Release 2.0
	[ApexResource(ClassID.IfcApprovalPropertyRelationship)]
	public class IfcApprovalPropertyRelationship : IfcEntity
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCAPPROVALPROPERTYRELATIONSHIP";

		/// <summary>
		/// [IfcProperty] A set of [IfcProperty]s that provides the identification property set for a specific [IfcApproval].
		/// <para>Cardinality: [1:*]</para>
		/// </summary>
		[ApexResource(310)]
		public IfcProperty[] ApprovedProperties
		{
			// Cardinality [1:*], but an empty array comes back when no property children exist.
			get { return GetChilds<IfcProperty>(); }
		}

		/// <summary>
		/// [IfcApproval] The specific identification of the approval that is referred to.
		/// </summary>
		[ApexResource(311)]
		public IfcApproval Approval
		{
			get { return GetChild<IfcApproval>(); }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Must only call up to base, not parent class, as attributes transcendence
			base.AssignAttributes(parent, context, false);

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

using System.Linq;

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The 'IfcClassificationItemRelationship' associates Classification Items.
	/// </summary>
	/// <remarks>Definition from IAI: 
	/// With it the generalization / specialization is modeled by an entity
	/// 'IfcClassificationItemRelationship'.The entity contains the information, which
	/// is the specialization(narrower term) and which one is the generalization(broader term)
	/// of a hierarchical concept system.The following figure shows 'three' instances of
	/// IfcClassificationItem interrelated by 'two' instances of
	/// 'IfcClassificationItemRelationship'.
	/// 
	/// Example:
	/// 
	/// Refer to the example on the header page.
	///  
	/// Formal Propositions:
	/// 
	///   - NoCyclicRelationType
	///   Cyclic relations are not allowed.
	/// </remarks>
	[ApexResource(ClassID.IfcClassificationItemRelationship)]
	public class IfcClassificationItemRelationship : IfcEntity
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCCLASSIFICATIONITEMRELATIONSHIP";

		/// <summary>
		/// The items affected by the specified relationship.
		/// </summary>
		/// <seealso cref="IfcClassificationItem entity definition"/>
		[ApexResource(310)]
		public IfcClassificationItem RelatingItem
		{
			// The first classification item child is the relating item; First throws when there
			// are no children.
			get { return GetChilds<IfcClassificationItem>().First(); }
		}

		/// <summary>
		/// The related items which the specified 'items' are to be defined as, in the relationship.
		/// </summary>
		/// <seealso cref="IfcClassificationItem entity definition"/>
		[ApexResource(311)]
		public IfcClassificationItem[] RelatedItems
		{
			// Every child after the first is a related item; with a single child the array is
			// empty.
			get { return GetChilds<IfcClassificationItem>().Skip(1).ToArray(); }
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

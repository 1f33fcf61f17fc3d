using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcResourceLevelRelationship" /> is the supertype of all resource level relationships.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: Abstract super type of all relationship entities with resource level of abstraction.
	///   </para>
	/// </remarks>
	/// <revisionHistory>
	///   <list type="table">
	///     <listheader>
	///       <term>Revision</term>
	///       <description>Description</description>
	///     </listheader>
	///     <item>
	///       <term>IFC4</term>
	///       <description>Initial release</description>
	///     </item>
	///     <item>
	///       <term>IFC2x2</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	public abstract class IfcResourceLevelRelationship : IfcEntity
	{
		[ApexResource(309)]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		private string description;

		[ApexResource(310)]
		public string Description
		{
			get
			{
				return description;
			}
		}

		/// <summary>
		/// The name is optional here (position 0), unlike in several sibling supertypes where it is
		/// required. Subtypes hold their related entities as child nodes.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			Name = GetOptionalValue(this, 0);
			description = GetOptionalValue(this, 1);
		}

		/// <summary>
		/// Only the description is archived; subtypes append their own fields after it.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref description);
		}
	}
}

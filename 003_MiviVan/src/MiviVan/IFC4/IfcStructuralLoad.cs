using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcStructuralLoad" /> is the supertype of all group entities for different types of load.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: A load applied to a body or surface. This is the supertype of all load cases, combinations and actions.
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
	///   </list>
	/// </revisionHistory>
	public abstract class IfcStructuralLoad : IfcEntity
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

		/// <summary>
		/// Position 0 holds the optional name, the only attribute this supertype reads.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			Name = GetOptionalValue(this, 0);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}

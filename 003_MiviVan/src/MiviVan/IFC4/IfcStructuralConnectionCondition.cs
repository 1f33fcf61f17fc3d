using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcStructuralConnectionCondition" /> is the supertype of
	///   <see cref="T:MiviVan.IFC4.IfcFailureConnectionCondition" /> and <see cref="T:MiviVan.IFC4.IfcSlippageConnectionCondition" />,
	///   representing a specific failure state for a structural connection, e.g. slippage in a specific direction.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: A failure condition (Tension, compression or general failure) for connection element or slippage information in
	///   specific directions.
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
	///       <term>IFC2X</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	public abstract class IfcStructuralConnectionCondition : IfcEntity
	{
		[ApexResource(305)]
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
		/// Position 0 holds the optional name. Subtypes read their direction and failure values
		/// after it.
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

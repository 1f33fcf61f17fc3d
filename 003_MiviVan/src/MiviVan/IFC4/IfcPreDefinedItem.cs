using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcPreDefinedItem" /> is the supertype of entities providing information about pre-defined rendering item.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: Pre-defined presentation item, which describes a particular appearance for the visualization of a product, e.g.
	///   pre-defined color and pre-defined font. This is an abstract entity.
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
	public abstract class IfcPreDefinedItem : IfcPresentationItem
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
		/// Position 0 holds the required name. There is no compression step here; that is left to
		/// the concrete subtypes.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			Name = GetValue(this, 0);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}

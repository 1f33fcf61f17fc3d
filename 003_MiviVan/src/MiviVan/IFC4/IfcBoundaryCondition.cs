using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcBoundaryCondition" /> is the supertype of <see cref="T:MiviVan.IFC4.IfcBoundaryEdgeCondition" /> and
	///   <see cref="T:MiviVan.IFC4.IfcBoundaryFaceCondition" />.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: A boundary condition for the edges or vertices of the structural curve or surface elements. The boundary condition
	///   is nonspecific with regard to its stiffness properties.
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
	public abstract class IfcBoundaryCondition : IfcEntity
	{
		[ApexResource(301)]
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
		/// Position 0 holds the optional name, the only attribute at this level.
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

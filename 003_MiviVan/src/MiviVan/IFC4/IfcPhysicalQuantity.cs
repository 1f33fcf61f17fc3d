using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcPhysicalQuantity" /> is the generic supertype and an abstract entity that defines physical quantities
	///   applicable to a particular occurance of an element or of a type.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: This entity defines the generic physical quantity that can be given to instances and that measure a property that
	///   can be associated to occurrences of objects or products or resources.. This entity should not be used directly, instead one of the
	///   specific quantity types should be used.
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
	public abstract class IfcPhysicalQuantity : IfcEntity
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

		/// <summary>
		///   <para>
		///   Optional description of the quantity as given.
		///   </para>
		/// </summary>
		/// <term>Description</term>
		/// <value>
		///   <para>
		///   Specification: The optional description supporting a textual explanation for the quantity.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: Description about the quantity. This can be for example the definition of length; an indication of the quality of
		///   the data. This is optional.
		///   </para>
		/// </remarks>
		[ApexResource(310)]
		public string Description
		{
			get
			{
				return description;
			}
		}

		/// <summary>
		/// Position 0 is the required name and position 1 the optional description. Subclasses read
		/// their own attributes from position 2 on.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			Name = GetValue(this, 0);
			description = GetOptionalValue(this, 1);
		}

		/// <summary>
		/// Only the description is archived at this level. Name is handled by the base class.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref description);
		}
	}
}

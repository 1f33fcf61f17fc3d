using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcShapeAspect" /> defines a specific aspect of the shape of an instance of <see cref="T:MiviVan.IFC4.IfcProduct"
	///   />.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: Aspects of a product which are part of the shape but which are characterized by certain shape properties. Shape
	///   aspects can be used, e.g. to define product representations it to defines pre-defined column or stair types or to define standard wall
	///   profiles etc. The shape aspect defines a set of shape models by their properties, including the boundary representation model and
	///   its material or layered representation model and its material.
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
	///       <description>Making the instances accessible via the post command (Nested)</description>
	///     </item>
	///     <item>
	///       <term>IFC2x2</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	[global::Apex.ApexResource(global::Apex.ClassID.IfcShapeAspect4)]
	public class IfcShapeAspect : IfcEntity
	{
		public new const string TypeName = "IFCSHAPEASPECT";

		[ApexResource(310)]
		public IfcShapeModel[] ShapeRepresentations => GetChilds<IfcShapeModel>(this);

		[ApexResource(311)]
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

		[ApexResource(312)]
		public string Description
		{
			get
			{
				return description;
			}
		}

		private bool productDefinitional;

		[ApexResource(313)]
		public bool ProductDefinitional
		{
			get
			{
				return productDefinitional;
			}
		}

		/// <summary>
		///   <para>
		///   Definition of related specific representations.
		///   </para>
		/// </summary>
		/// <term>PartOfProductDefinitionShape</term>
		/// <value>
		///   <para>
		///   Specification: Optional product shape, to which the individual shape representations are aggregated. If no definition is given, then the
		///   shape representations are related to the individual object's properties.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: Contains the links to all (several) shape representations that belong to this shape aspect. In the case of a
		///   particular column type, for example, the shape aspect refers to the column shapes covering a full set of all possible column shape
		///   parameters as defined by the shape representation. A particular column with given dimensions however would be defines as the product
		///   shape, being part of the shape aspect of column type (The example is steel construction, where a defined column size dimensions is
		///   interpretated as a specific column type).
		///   </para>
		/// </remarks>
		[ApexResource(314)]
		public IfcProductRepresentationSelect PartOfProductDefinitionShape => GetOptionalChild<IfcProductRepresentationSelect>(this);

		/// <summary>
		/// Position 0, the shape representations, is not read here; ShapeRepresentations takes them
		/// from the child nodes. Positions 1 to 3 are scalars. The flag at position 3 reads as
		/// false when missing. Position 4 becomes a select child.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			Name = GetOptionalValue(this, 1);
			description = GetOptionalValue(this, 2);
			productDefinitional = GetValue(this, 3, defaultValue: false);
			IfcSelect.AssignAttributes<IfcProductRepresentationSelect>(this, 4, context, compress);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// Name, the representations and the product shape are not written by this method.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref description);
			ar.Serialize(ref productDefinitional);
		}
	}
}

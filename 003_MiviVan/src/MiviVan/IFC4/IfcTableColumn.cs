using System;

using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   The abstract class defines columns within a table with identification specified in line, row and column position.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: This entity specifies a column within a table. It may contain a unit for the values given within the table.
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
	[global::Apex.ApexResource(global::Apex.ClassID.IfcTableColumn4)]
	public class IfcTableColumn : IfcEntity
	{
		public new const string TypeName = "IFCTABLECOLUMN";

		private string identifier;

		/// <summary>
		///   <para>
		///   Identifying key for the column. This should be unique within the table.
		///   </para>
		/// </summary>
		/// <term>Identifier</term>
		/// <value>
		///   <para>
		///   Specification: The unique literal identifier that provides an identification for the column within the table.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: Column identification that is unique for each column within the table.
		///   </para>
		/// </remarks>
		[ApexResource(310)]
		public string Identifier
		{
			get
			{
				return identifier;
			}
		}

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

		/// <summary>
		///   <para>
		///   Definition of the purpose and/or contents of the table column.
		///   </para>
		/// </summary>
		/// <term>Description</term>
		/// <value>
		///   <para>
		///   Specification: An optional textual description, clarifying the contents of the <see cref="P:MiviVan.IFC4.IfcTableColumn.Name" />
		///   .
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: A textual description that clarifies the purpose and/or contents of the column.
		///   </para>
		/// </remarks>
		[ApexResource(312)]
		public string Description
		{
			get
			{
				return description;
			}
		}

		/// <summary>
		///   <para>
		///   Type of the column's data and the optional measure units associated with the data.
		///   </para>
		/// </summary>
		/// <term>Unit</term>
		/// <value>
		///   <para>
		///   Specification: Optional type of the column's data and the optional measure units associated with the data. A selection between a
		///   natural unit ( <see cref="T:MiviVan.IFC4.IfcNamedUnit" />) or a derived unit ( <see cref="T:MiviVan.IFC4.IfcDerivedUnit" />).
		///   </para>
		/// </value>
		[ApexResource(313)]
		public IfcUnit Unit => GetOptionalChild<IfcUnit>(this);

		/// <summary>
		///   <para>
		///   Optional reference for the type of data that is included inthe column with a specific object path.
		///   </para>
		/// </summary>
		/// <term>ReferencePath</term>
		/// <value>
		///   <para>
		///   Specification: Optional reference to the type of data that is included in the column, given addiotionally by a specific object path.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: The reference of the type of data for the column. If provided, then the reference path gives a types, e.g. a
		///   ductsegment/area/SectionArea. If it is Nil, then the data in the column represents the product itself, i.e. to the occurences the table
		///   column provides specific individual data, in this case it refers to the ductsegment as a whole.
		///   </para>
		/// </remarks>
		[ApexResource(314)]
		public IfcReference ReferencePath => GetOptionalChild<IfcReference>(this);

		/// <summary>
		/// Identifier, name and description are all optional, at positions 0 to 2. Position 3, the
		/// unit, becomes a select child. Position 4, the reference path, is not read here and is
		/// only looked up among the children.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			identifier = GetOptionalValue(this, 0);
			Name = GetOptionalValue(this, 1);
			description = GetOptionalValue(this, 2);
			IfcSelect.AssignAttributes<IfcUnit>(this, 3, context, compress);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// Identifier is written before description. Name and the child references are not written
		/// by this method.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref identifier);
			ar.Serialize(ref description);
		}
	}
}

using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcProfileProperties" /> used to define user defined non-geometric properties on class level of profile
	///   definitions.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: The IfcProfileProperties attaches additional properties to an IfcProfileDef, by either containing a set of
	///   IfcProperty or using IfcPreDefinedProperties.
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
	///       <term>IFC2x</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	[global::Apex.ApexResource(global::Apex.ClassID.IfcProfileProperties4)]
	public class IfcProfileProperties : IfcExtendedProperties
	{
		public new const string TypeName = "IFCPROFILEPROPERTIES";

		/// <summary>
		///   <para>
		///   Definition of the profile for which product properties are given.
		///   </para>
		/// </summary>
		/// <term>ProfileDefinition</term>
		/// <value>
		///   <para>
		///   Specification: The profile definition to which the instance is associated.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: A reference to the profile to which the additional model properties apply. The actual assignment specification of
		///   the properties is contained within the supertype definition.
		///   </para>
		///   <para>
		///   Note: Property sets are applicable only to common profiles and materials profiles.
		///   </para>
		/// </remarks>
		[ApexResource(320)]
		public IfcProfileDef ProfileDefinition => GetChild<IfcProfileDef>(this);

		/// <summary>
		/// The profile arrives as a child node, so nothing is read at this level except through the
		/// base class.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}

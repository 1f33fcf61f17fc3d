using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   The entity <see cref="T:MiviVan.IFC4.IfcMaterialProfile" /> is a material complementary definition, used for multi-constituent
	///   materials.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: Contains the specification of the fraction of a material constituent that is given by its profile geometry.
	///   </para>
	///   <para>
	///   Rationale: The material profile provides the link from the profile defining the geometry to the material. Thus the product can be split
	///   into separate elements by the constituents of a multiple constituents material. The material profile also provides the base for
	///   calculation of cost estimations e.g. timber materials are available at certain crosssections. It is one of the four complementary
	///   definitions to the <see cref="T:MiviVan.IFC4.IfcMaterial" /> definition.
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
	///       <description>Category as an added attribute</description>
	///     </item>
	///     <item>
	///       <term>IFC2x2</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	[global::Apex.ApexResource(global::Apex.ClassID.IfcMaterialProfile4)]
	public class IfcMaterialProfile : IfcMaterialDefinition
	{
		public new const string TypeName = "IFCMATERIALPROFILE";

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
		///   Optional definition of the constituent in terms of a profile of the specific material.
		///   </para>
		/// </summary>
		/// <term>Description</term>
		/// <value>
		///   <para>
		///   Specification: Optional textual description, giving clarifying notes about the material profile.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: A free form description that gives clarifying notes about the material profile.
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
		///   <para>
		///   Specification of the component of the material constituent that has profile definition.
		///   </para>
		/// </summary>
		/// <term>Material</term>
		/// <value>
		///   <para>
		///   Specification: Specification of the component of the material constituent that has profile definition.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: Defines the constituent of the material that has profile definition.
		///   </para>
		/// </remarks>
		[ApexResource(311)]
		public IfcMaterial Material => GetOptionalChild<IfcMaterial>(this);

		/// <summary>
		///   <para>
		///   Optional indication of the profile to the material conststuent.
		///   </para>
		/// </summary>
		/// <term>Profile</term>
		/// <value>
		///   <para>
		///   Specification: The profile associated to the material component.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: The profile associated to the material component.
		///   </para>
		/// </remarks>
		[ApexResource(312)]
		public IfcProfileDef Profile => GetChild<IfcProfileDef>(this);

		private double? priority;

		/// <summary>
		///   <para>
		///   Number from 1 to n that defines the priority of the material profile in the geometry definition.
		///   </para>
		/// </summary>
		/// <term>Priority</term>
		/// <value>
		///   <para>
		///   Specification: The priority number of the material profile. Profiles of higher priority take preference on shared geometric area in
		///   comparison to profiles of lower priority.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: Priority number for the material profile. This priority takes preference over other (lower priority) profiles in
		///   geometrical area that is shared.
		///   </para>
		/// </remarks>
		[ApexResource(313)]
		public double? Priority => priority;

		private string category;

		/// <summary>
		///   <para>
		///   Optional category definition of the profile within the associated material layer.
		///   </para>
		/// </summary>
		/// <term>Category</term>
		/// <value>
		///   <para>
		///   Specification: Optional definition of the category for the material profile, e.g. “flange” or “web” in the case of an I-shape profile.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: Category for the material profile, e.g. “flange” or “web” in the case of an I-shape profile.
		///   </para>
		/// </remarks>
		[ApexResource(314)]
		public string Category => category;

		/// <summary>
		/// Positions 2 (material) and 3 (profile) are not read here; the Material and Profile
		/// properties look them up among the child nodes. Position 4 is the optional priority and
		/// position 5 the category.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			Name = GetOptionalValue(this, 0);
			description = GetOptionalValue(this, 1);
			// Priority is kept as a nullable double, so a missing value stays null instead of
			// becoming 0.
			priority = GetOptionalDouble(this, 4);
			category = GetOptionalValue(this, 5);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// The order description, priority, category is the archive format. Priority is written in
		/// the extended float form that allows null.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref description);
			ar.SerializeExFloat(ref priority);
			ar.Serialize(ref category);
		}

		/// <summary>
		/// Supplies the material for this definition, from the child node. It can be null when no
		/// material child is present.
		/// </summary>
		public override IfcMaterial ProvideMaterial()
		{
			return Material;
		}

		/// <summary>
		/// Files this entity under the material bucket.
		/// </summary>
		internal override Bucket Bucket => Bucket.Material;
	}
}

using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcSectionProperties" /> provides the associations for the additional information being relevant to the
	///   property frame of individual profile at specific locations.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: The IfcSectionProperties connects. a product shape aspect with a profile (by the product shape aspect) to further
	///   defining properties. These properties are given on the evaluation of the shape representation SweptSolid with the profile and the given
	///   position.
	///   </para>
	///   <para>
	///   Rationale: It is not clear yet, whether the IfcProperty are bound to the profile or to the profile-instance, i.e. in the instance
	///   context. Also it is not clear, whether the profile instance should be the evaluated profile, i.e. as defined by a SweptSolid shape
	///   representation, however for one swept solid only one profile instance may be referenced, or the position of the profile instance at
	///   start end end.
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
	[global::Apex.ApexResource(global::Apex.ClassID.IfcSectionProperties4)]
	public class IfcSectionProperties : IfcPreDefinedProperties
	{
		public new const string TypeName = "IFCSECTIONPROPERTIES";

		private sbyte sectionType;

		/// <summary>
		///   <para>
		///   Section type at start end end position on shape representation.
		///   </para>
		/// </summary>
		/// <term>SectionType</term>
		/// <value>
		///   <para>
		///   Specification: Section type at the start and end position on the shape representation for this individual profile.
		///   </para>
		/// </value>
		[ApexResource(310)]
		public IfcSectionTypeEnum SectionType
		{
			get
			{
				return (IfcSectionTypeEnum)sectionType;
			}
		}

		/// <summary>
		///   <para>
		///   Referenced profile definition at the beginning of the swept solid.
		///   </para>
		/// </summary>
		/// <term>StartProfile</term>
		/// <value>
		///   <para>
		///   Specification: Profile description at the beginning of associated swept solid, corresponds to the
		///   <c>IfcSweptSolid.SweptArea.Profile</c>.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Rationale: Instantiation of the profile is bound to the type, in that the data supplied by attribute are aligned to the specific
		///   instance.
		///   </para>
		/// </remarks>
		[ApexResource(311)]
		public IfcProfileDef StartProfile => GetChild<IfcProfileDef>(this);

		/// <summary>
		///   <para>
		///   Referenced profile definition at the end of the swept solid.
		///   </para>
		/// </summary>
		/// <term>EndProfile</term>
		/// <value>
		///   <para>
		///   Specification: Profile description at the end of associated swept solid, corresponds to the
		///   <c>IfcSweptSolid.SweptArea.Profile</c>.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Rationale: Instantiation of the profile is bound to the type, in that the data supplied by attribute are aligned to the specific
		///   instance.
		///   </para>
		/// </remarks>
		[ApexResource(312)]
		public IfcProfileDef EndProfile
		{
			// The second profile child is the end profile. When there is at most one profile child
			// this returns null instead of falling back to the start profile.
			get
			{
				IfcProfileDef[] array = GetChilds<IfcProfileDef>(this);
				if (array.Length <= 1)
				{
					return null;
				}
				return array[1];
			}
		}

		/// <summary>
		/// Position 0 is the required section type. The start and end profiles are children, in
		/// that order.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			sectionType = GetEnum<IfcSectionTypeEnum>(this, 0);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref sectionType);
		}
	}
}

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// This entity collects the properties associated to the cross section of a structural framing member.
	/// It extends IfcRelAssociates which introduces an any entity to be associated with properties,
	/// with the profile properties containing materials information too,
	/// used specifically for structural design analysis and commenting.
	///
	/// Material information of the structural analysis can be carried on either by the relationship
	/// realized by IfcRelAssociatesMaterial or for a profile by IfcRelAssociatesProfileProperties.
	/// In addition the profile properties can carry on the information needed for the structural
	/// analysis. Profile Properties collect all relevant information that are coupled
	/// to a structural item, such as IfcStructuralCurveMember. Please refer to
	/// the IfcStructuralMemberAbstractions for further definition.
	/// </summary>
	/// <remarks>
	/// Definition from IAI: 
	/// An association of one structural member to the profile definitions it references.The
	/// profile the member references is not necessarily the same as its original profile
	/// defines.Profile shifts can be realized by specification of a different profile section
	/// location(e.g.for eccentric members) or by profile rotation(to realize arbitrary member
	/// orientations along its main curve). The profile properties collect all information relevant
	/// for the structural analysis.
	/// 
	/// Formal Propositions:
	/// 
	///   - ProfileHasEccentricityHasOrientation
	///   Profile sections only need an orientation in case the profile location is given.
	///   
	/// NOTE IFC2x2 used to combine shape aspect and profile orientation as one Aspect, with the terminating aspect carrying on the section orientation.
	/// </remarks>
	[ApexResource(ClassID.IfcRelAssociatesProfileProperties)]
	public class IfcRelAssociatesProfileProperties : IfcRelAssociates
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCRELASSOCIATESPROFILEPROPERTIES";

		/// <summary>
		/// An informal reference to [IfcProfileProperties] collecting properties that shall be applied to the IfcProfileDef. NOTE this was originally an inverse relationship which has been made a local relationship to CPIC as defined by IAI
		/// </summary>
		[ApexResource(320)]
		public IfcProfileProperties RelatingProfileProperties
		{
			// Required relation, read with GetChild. Location and orientation are optional and may
			// be null.
			get { return GetChild<IfcProfileProperties>(); }
		}

		/// <summary>
		/// The definition of the offset, i.e. in case the profile does not lie at the reference point of the framing member.
		/// </summary>
		[ApexResource(321)]
		public IfcShapeAspect ProfileSectionLocation
		{
			get { return GetOptionalChild<IfcShapeAspect>(); }
		}

		/// <summary>
		/// The definition of the direction the profile section lie from the center of the structural framing.
		/// </summary>
		[ApexResource(322)]
		public IfcOrientationSelect ProfileOrientation
		{
			get { return GetOptionalChild<IfcOrientationSelect>(); }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Must only call up to base, not parent class, as attributes transcendence
			base.AssignAttributes(parent, context, false);
			// Attribute 7 is a SELECT of IfcOrientationSelect, so IfcSelect creates the matching
			// child node. The other related entities are plain child references.
			IfcSelect.AssignAttributes<IfcOrientationSelect>(this, 7, context, compress);

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		/// <summary>
		/// No local fields, so the archive layout matches the base class.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
		#endregion
	}
}

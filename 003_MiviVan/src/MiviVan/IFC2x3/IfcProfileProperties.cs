namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The IfcProfileProperties is used to attach profile properties according to the property set attachment rule to subtypes of IfcProfileDef.
	/// </summary>
	public abstract class IfcProfileProperties : IfcEntity
	{
		private string profileName;

		/// <summary>
		/// Name text associated with the profile that is visible to the user. This can be
		/// used to name a profile as a user specific value (e.g. RN 159 in Switzerland to
		/// identify a certain cross section shape).
		/// </summary>
		[Apex.ApexResource(310)] public string ProfileName => this.profileName;

		/// <summary>
		/// Reference to the associated profile for<br>
		/// which the properties are defined. This<br>
		/// includes profiles for the structural<br>
		/// cross section or end treatment.
		/// </summary>
		[Apex.ApexResource(311)] public IfcProfileDef ProfileDefinition => IfcNode.GetOptionalChild<IfcProfileDef>(this);

		/// <summary>
		/// Only the profile name is kept in a field. The profile definition is a child node reached
		/// through ProfileDefinition.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// Attribute 0 is optional, and an empty string is returned when it is absent.
			this.profileName = IfcNode.GetOptionalValue(this, 0, "");
		}

		/// <summary>
		/// Writes only the profile name after the base data, so the child profile definition is not
		/// stored by this method.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.profileName);
		}
	}
}

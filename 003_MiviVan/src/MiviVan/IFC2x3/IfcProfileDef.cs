namespace MiviVan.IFC2x3
{
	using System;
	using static Apex.DirectX;
	using Apex;
	using static Apex.DirectX;

	public abstract partial class IfcProfileDef : IfcEntity
	{
		private sbyte profileType;
		private string profileName;

		/// <summary>
		/// The ProfileType is used to distinguish the two fundamental types of
		/// profiles used, either (1) defined with respect to the two-dimensional profile
		/// coordinate system, or (2) defined by points with explicitly given coordinates
		/// in a coordinate space of one dimension less than that of the subtype of
		/// IfcGeometricRepresentationItem in which the profile is used (i.e. two dimensions for an IfcSurface
		/// or three dimensions for an IfcSolidModel).
		/// </summary>
		[Apex.ApexResource(301)]
		public IfcProfileTypeEnum ProfileType { get { return (IfcProfileTypeEnum)this.profileType; } }

		/// <summary>
		/// Profile Name
		/// Optional label for presentation purposes that provides a name/label for the
		/// profile to be displayed.
		/// NOTE: Names are often used side-by-side with profile standard names including
		/// both the name (IfcProfileDef.ProfileName) and the type of the name
		/// (IfcExtrudedAreaSolid.ProfileDefType).
		/// </summary>
		[Apex.ApexResource(302)]
		public string ProfileName { get { return this.profileName; } }

		public override Type[] ParentTypes { get { return new Type[] { typeof(IfcSolidModel) }; } }
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The profile type is read from attribute 0 and the optional name from attribute 1,
			// defaulting to an empty string.
			this.profileType = IfcNode.GetEnum<IfcProfileTypeEnum>(this, 0);
			this.profileName = IfcNode.GetOptionalValue(this, 1, "");
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			// The type and name are written after the base data in this order, and loading reads
			// them back in the same order.
			ar.Serialize(ref this.profileType);
			ar.Serialize(ref this.profileName);
		}
		public override string ToString()
		{
			return base.ToString() + "=" + IfcNode.ToString(this.profileType.ToString(), this.profileName);
		}
		internal virtual FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			// Subtypes that can be extruded must override this; the base throws.
			throw new Exception(this.GetType().ToString() + " doesn't define DefineCrossSection");
		}
		internal double FilletArea(double radius)
		{
			// This is the area between a square of side radius and a quarter circle in it, r² −
			// πr²/4; for r = 1 it gives about 0.2146.
			double rr = radius * radius;
			return rr - (Math.PI / 4) * rr;
		}

		public virtual bool IsSmooth { get { return false;  } }

		internal override SubBucket SubBucket { get { return MiviVan.SubBucket.Profiles; } }
	}
}

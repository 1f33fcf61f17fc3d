using System;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// An IfcSurfaceTexture is an IfcPresentationRepresentationItem.
	/// </summary>
	public abstract class IfcSurfaceTexture : IfcEntity
	{
		private bool repeatS;
		private bool repeatT;
		private sbyte textureType; // IfcSurfaceTextureEnum

		/// <summary>
		/// Indicates whether the texture shall be tiled across the surface in the sdirection (TRUE) or the native size of the texture used (FALSE).
		/// </summary>
		[Apex.ApexResource(310)] public bool RepeatS => this.repeatS;

		/// <summary>
		/// Indicates whether the texture shall be tiled across the surface in the tdirection (TRUE) or the native size of the texture used (FALSE).
		/// </summary>
		[Apex.ApexResource(311)] public bool RepeatT => this.repeatT;

		/// <summary>
		/// Type of the texture to be applied.
		/// </summary>
		[Apex.ApexResource(312)] public IfcSurfaceTextureEnum TextureType => (IfcSurfaceTextureEnum)this.textureType;

		/// <summary>
		/// Optional transformation operator used to transform the texture.
		/// </summary>
		[Apex.ApexResource(313)] public IfcCartesianTransformationOperator2D TextureTransform => IfcNode.GetOptionalChild<IfcCartesianTransformationOperator2D>(this);

		/// <summary>
		/// Both repeat flags are read with false as the default, and the texture type is read as an
		/// enum at position 2.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.repeatS = IfcNode.GetValue(this, 0, false);
			this.repeatT = IfcNode.GetValue(this, 1, false);
			// The type is stored as a signed byte and is cast back to IfcSurfaceTextureEnum when
			// TextureType is read.
			this.textureType = IfcNode.GetEnum<IfcSurfaceTextureEnum>(this, 2);
		}

		/// <summary>
		/// The field order here must match on write and read. The texture transform is a child node
		/// and is not archived by this method.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.repeatS);
			ar.Serialize(ref this.repeatT);
			ar.Serialize(ref this.textureType);
		}
	}
}

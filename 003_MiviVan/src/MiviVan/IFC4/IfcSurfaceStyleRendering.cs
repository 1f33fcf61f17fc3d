using System;

using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcSurfaceStyleRendering" /> is a specification of the rendering style as a combination of shading elements
	///   with additional rendering characteristics.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: The IfcSurfaceStyleRendering specifies a rendering method to be applied when attempting to represent an
	///   IfcStyledItem.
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
	///       <description>(Initial release)</description>
	///     </item>
	///     <item>
	///       <term>IFC2x</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	[global::Apex.ApexResource(global::Apex.ClassID.IfcSurfaceStyleRendering4)]
	public class IfcSurfaceStyleRendering : IfcSurfaceStyleShading
	{
		public new const string TypeName = "IFCSURFACESTYLERENDERING";

		private sbyte reflectanceMethod;

		/// <summary>
		///   <para>
		///   Description of the diffusely reflected colour within the surface. If provided, this colour excludes the effect of any diffusely reflected
		///   lighting:
		///   </para>
		/// </summary>
		/// <term>DiffuseColour</term>
		/// <value>
		///   <para>
		///   Optional specification of diffuse colour by value or via a factor colour map.
		///   </para>
		/// </value>
		[ApexResource(321)]
		public IfcColourOrFactor DiffuseColour => GetChild<IfcColourOrFactor>(this, 0);

		/// <summary>
		///   <para>
		///   Description of the transmitted colour within the surface. If provided, this colour excludes the effect of the transmissivity and diffuse
		///   transmission lighting:
		///   </para>
		/// </summary>
		/// <term>TransmissionColour</term>
		/// <value>
		///   <para>
		///   Optional specification of transmission colour by value or via a factor colour map.
		///   </para>
		/// </value>
		[ApexResource(322)]
		public IfcColourOrFactor TransmissionColour => GetChild<IfcColourOrFactor>(this, 1);

		/// <summary>
		///   <para>
		///   Description of the diffuse transmitted colour within the surface. If provided, this colour excludes the effect of the transmissivity and
		///   transmission lighting:
		///   </para>
		/// </summary>
		/// <term>DiffuseTransmissionColour</term>
		/// <value>
		///   <para>
		///   Optional specification of the diffuse transmission colour by value or via a factor colour map.
		///   </para>
		/// </value>
		[ApexResource(323)]
		public IfcColourOrFactor DiffuseTransmissionColour => GetChild<IfcColourOrFactor>(this, 2);

		/// <summary>
		///   <para>
		///   Description of reflection colour within the surface. If provided, this colour excludes the effect of any specular lighting:
		///   </para>
		/// </summary>
		/// <term>ReflectionColour</term>
		/// <value>
		///   <para>
		///   Optional specification of reflection colour by value or via a factor colour map.
		///   </para>
		/// </value>
		[ApexResource(324)]
		public IfcColourOrFactor ReflectionColour => GetChild<IfcColourOrFactor>(this, 3);

		/// <summary>
		///   <para>
		///   Description of the specular colour within the surface. If provided, this colour excludes the effect of any additional specular lighting.
		///   </para>
		/// </summary>
		/// <term>SpecularColour</term>
		/// <value>
		///   <para>
		///   Optional specification of specular colour by value or via a factor colour map.
		///   </para>
		/// </value>
		[ApexResource(325)]
		public IfcColourOrFactor SpecularColour => GetChild<IfcColourOrFactor>(this, 4);

		/// <summary>
		///   <para>
		///   Description of the specular colour highlight for the surface.
		///   </para>
		/// </summary>
		/// <term>SpecularHighlight</term>
		/// <value>
		///   <para>
		///   Optional specification of specular highlight formula which specifies the exponent used as a microfacet distribution function by value or
		///   by factor computation. The value can be N/A which indicates this feature is inactive.
		///   </para>
		/// </value>
		[ApexResource(326)]
		public IfcSpecularHighlightSelect SpecularHighlight => GetOptionalChild<IfcSpecularHighlightSelect>(this);

		/// <summary>
		///   <para>
		///   Optional method used to define how the contributions of the specular and diffuse parts are combined.
		///   </para>
		/// </summary>
		/// <term>ReflectanceMethod</term>
		/// <value>
		///   <para>
		///   Specification: Optional specification how specular and diffuse colour specifications are combined.
		///   </para>
		/// </value>
		[ApexResource(327)]
		public IfcReflectanceMethodEnum ReflectanceMethod
		{
			get
			{
				return (IfcReflectanceMethodEnum)reflectanceMethod;
			}
		}

		/// <summary>
		/// Positions 0 and 1 are read by the shading base class. Positions 2 to 6 are the five
		/// colour selects, added as children in order. The indexed getters 0 to 4 depend on that
		/// order, so an absent colour would shift every later one.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// These five calls must keep this order, because DiffuseColour through SpecularColour
			// read children by index 0 to 4.
			IfcSelect.AssignAttributes<IfcColourOrFactor>(this, 2, context, compress);
			IfcSelect.AssignAttributes<IfcColourOrFactor>(this, 3, context, compress);
			IfcSelect.AssignAttributes<IfcColourOrFactor>(this, 4, context, compress);
			IfcSelect.AssignAttributes<IfcColourOrFactor>(this, 5, context, compress);
			IfcSelect.AssignAttributes<IfcColourOrFactor>(this, 6, context, compress);
			IfcSelect.AssignAttributes<IfcSpecularHighlightSelect>(this, 7, context, compress);
			// The reflectance method at position 8 is read as a required enum.
			reflectanceMethod = GetEnum<IfcReflectanceMethodEnum>(this, 8);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// Older archives hold a transparency value at this point, which must be read to keep the
		/// stream aligned. Archives from version 35 on do not hold it.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			if (ar.Version < ApexVersion.V35)
			{
				ar.SerializeExFloat(ref transparency);
			}
			// The reflectance method comes after the optional legacy transparency value, in both
			// old and new archives.
			ar.Serialize(ref reflectanceMethod);
		}
	}
}

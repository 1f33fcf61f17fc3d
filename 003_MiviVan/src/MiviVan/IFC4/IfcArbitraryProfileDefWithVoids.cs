using System.Linq;

using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   The entity <see cref="T:MiviVan.IFC4.IfcArbitraryProfileDefWithVoids" /> defines a general profile shape and a number of voids in it.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: This profile is the same as arbitrary profile but has an area in which no material exists. This can be used to
	///   define a profile which has voids in it. The voids must be closed curves and not cross one another. A void can touch the outer curve,
	///   this other voids and it can even be partially outside the outer curve - but the resulting shape must be a valid, closed profile - thus
	///   crossing curves or getting tangent in areas, where material fills the profile are not allowed.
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
	///       <description>Extended to more curve types as inner curves</description>
	///     </item>
	///     <item>
	///       <term>IFC2X3</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	[global::Apex.ApexResource(global::Apex.ClassID.IfcArbitraryProfileDefWithVoids4)]
	public class IfcArbitraryProfileDefWithVoids : IfcArbitraryClosedProfileDef
	{
		public new const string TypeName = "IFCARBITRARYPROFILEDEFWITHVOIDS";

		/// <summary>
		///   <para>
		///   A set of closed curves shaping the inner voids within the profile that do not have material.
		///   </para>
		/// </summary>
		/// <term>InnerCurves</term>
		/// <value>
		///   <para>
		///   Specification: A list of none to many curves that shape the inner voids.
		///   </para>
		///   <para>
		///   Each curve is a bounded or closed curve and is placed into the profile by inheritance of the position of the supertype's outer curve.
		///   The inner curve may even cross the outer curve.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: Each curve going into an void area must be closed and they must not cross or touch each other or the other inner or
		///   outer curves.
		///   </para>
		/// </remarks>
		[ApexResource(330)]
		public IfcCurve[] InnerCurves
		{
			// The first flat curve child is the outer curve, so the voids are every curve after
			// it. With only an outer curve the result is an empty array, not null.
			get
			{
				return this.FlatChilds<IfcCurve>().Skip(1).ToArray();
			}
		}

		/// <summary>
		/// No attributes are read at this level. The outer and inner curves arrive as child nodes
		/// through the base class and are compressed once, here.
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

		/// <summary>
		/// Tessellates the outer curve together with every inner curve in one pass, so the inner
		/// curves become holes in the outer shape.
		/// </summary>
		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			// The inner curves are read once up front, because each read of InnerCurves builds a
			// new array.
			IfcCurve[] innerCurves = InnerCurves;
			uint id = 100u;
			context.DDC.dc.StartTess(id, 0, false);
			// The outer curve is added first, inside the same StartTess and EndTess pair as the
			// voids. Adding it outside that pair would leave the voids unattached to any outline.
			OuterCurve.AddToMesh(context);
			// Always true, since InnerCurves returns an array even when there are no voids.
			if (innerCurves != null)
			{
				IfcCurve[] array = innerCurves;
				foreach (IfcCurve ifcCurve in array)
				{
					ifcCurve.AddToMesh(context);
				}
			}
			FlatTriangleSoup flatTriangleSoup = new FlatTriangleSoup(false, 9);
			context.DDC.dc.EndTess(flatTriangleSoup);
			return flatTriangleSoup;
		}
	}
}

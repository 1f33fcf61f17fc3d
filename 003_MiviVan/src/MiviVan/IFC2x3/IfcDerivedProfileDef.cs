/*
 * Represents a profile derived from another profile. The cross-section is built by the parent
 * profile's own DefineCrossSection and then moved by the 2D transformation operator's matrix. The
 * parent profile and operator are fetched from child nodes on each access. Only the optional label
 * is kept in a field, which AssignAttributes fills and Serialize passes through the archive.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 134<br></br>
	/// Usage: concrete<br></br>
	/// </summary>
	[ApexResource(ClassID.IfcDerivedProfileDef)]
	public class IfcDerivedProfileDef : IfcProfileDef
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCDERIVEDPROFILEDEF";

		// Fields
		private string label;


		// Properties
		[ApexResource(310)]
		public IfcProfileDef ParentProfile
		{
			get
			{
				return this.GetChild<IfcProfileDef>();
			}
		}
		[ApexResource(311)]
		public IfcCartesianTransformationOperator2D Operator
		{
			get
			{
				return this.GetChild<IfcCartesianTransformationOperator2D>();
			}
		}
		[ApexResource(312)]
		public string Label
		{
			get
			{
				return this.label;
			}
		}


		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			this.label = GetOptionalValue(4, "");
			if (compress)
			{
				CompressSubNodes();
			}
		}
		/// <summary>
		/// implements Serialize for topology navigation
		/// </summary>
		/// <param name="ar"></param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.label);
		}

		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			FlatTriangleSoup section = this.ParentProfile.DefineCrossSection(context);
			WideMatrix43 transform = this.Operator.Transform;
			// The parent's section already carries the parent's own placement, so the operator's
			// transform is applied on top of it rather than replacing it.
			section.Transform(transform);
			return section;
		}
	}
}

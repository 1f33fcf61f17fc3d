/*
 * Abstract solid defined by a directrix curve from its first child and a list of cross-section
 * profiles from attribute 1. Both are fetched on every access, so Serialize adds nothing beyond
 * the base class.
 */
using Apex;
namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcSectionedSolid)]
	public abstract partial class IfcSectionedSolid : IfcSolidModel
	{
		public const string TypeName = "IFCSECTIONEDSOLID";

		#region Attributes

		[ApexResource(311)]
		public IfcCurve Directrix
		{
			get { return GetChild<IfcCurve>(); }
		}


		[ApexResource(312)]
		public IfcProfileDef[] CrossSections
		{
			get { return GetList<IfcProfileDef>(this, 1, false); }
		}

		#endregion Attribuites

		#region Methods

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}

		#endregion
	}
}

/*
 * Abstract curve defined relative to a basis curve. It stores the basis from its first child and
 * reports the same dimension as that basis.
 */
using Apex;
namespace MiviVan.IFC4
{
	// ABSTRACT SUPERTYPE OF (ONEOF (IfcGradientOffsetCurve,IfcHorizontalOffsetCurve,IfcProfileOffsetCurve,IfcVerticalOffsetCurve))
	// SUBTYPE OF IfcCurve;
	// BasisCurve : IfcCurve
	[ApexResource(ClassID.IfcOffsetCurve)]
	public abstract partial class IfcOffsetCurve : IfcCurve
	{
		public const string TypeName = "IFCOFFSETCURVE";

		#region Attributes
		private IfcCurve basisCurve;

		[ApexResource(310)]
		public IfcCurve BasisCurve
		{
			get { return basisCurve; }
		}

		public override int Dim
		{
			// Depends on BasisCurve being assigned first.
			get { return BasisCurve.Dim; }
		}

		#endregion Attribuites

		#region Methods

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress);
			basisCurve = GetChild<IfcCurve>();
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref basisCurve);
		}


		#endregion
	}
}

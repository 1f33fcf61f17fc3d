using System.Linq;
using Apex;

namespace MiviVan.IFC4
{
	// ENTITY IfcOffsetCurveByDistances;
	// SUBTYPE OF IfcOffsetCurve
	// OffsetValues : LIST[2:?] OF IfcDistanceExpression;
	[ApexResource(ClassID.IfcOffsetCurveByDistances)]
	public partial class IfcOffsetCurveByDistances : IfcOffsetCurve, ITaggedCurve
	{
		public const string TypeName = "IFCOFFSETCURVEBYDISTANCES";

		#region Attributes

		WideVector3[] cookedValues;

		[ApexResource(320)]
		public IfcDistanceExpression[] OffsetValues
		{
			// This is read from the node every time it is used and is not cached.
			get { return GetList<IfcDistanceExpression>(this, 1, false); }
		}

		[ApexResource(321)]
		public string Tag
		{
			get { return GetOptionalString(this, 2); }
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

		/// <summary>
		/// The offset curve's points: each offset value placed along the basis curve.
		/// </summary>
		public WideVector3[] InterpretOffsetValues(RenderContext context)
		{
			return OffsetValues.Select(value => value.Evaluate(context, BasisCurve, out _, true)).ToArray();
		}

		/// <summary>
		/// Nothing is drawn for this curve. It only serves as a reference for other geometry.
		/// </summary>
		public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
		{
			// An unrendered element
			return null;
		}

	}
}

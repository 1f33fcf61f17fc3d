/*
 * Composite curve that also holds a required bounded base curve and an optional end placement.
 * Both are read after the composite base attributes and serialized after the base fields in that
 * order. The curve's dimension is taken from the base curve, so reading Dim needs one.
 */
using Apex;
using System;
using static System.Math;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc3
{
	[ApexResource(ClassID.IfcSegmentedReferenceCurve_4x3rc3)]
	public class IfcSegmentedReferenceCurve : IFC4x3rc2.IfcCompositeCurve
	{
		public const string TypeName = "IFCSEGMENTEDREFERENCECURVE";

		private IFC4.IfcBoundedCurve baseCurve = null;
		private IFC4.IfcPlacement endPoint = null;

		[ApexResource(320)]
		public IFC4.IfcBoundedCurve BaseCurve { get => baseCurve; }
		[ApexResource(324)]
		public IFC4.IfcPlacement EndPoint { get => endPoint; }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			baseCurve = GetChild<IFC4.IfcBoundedCurve>();
			endPoint = GetOptionalChild<IFC4.IfcPlacement>(this);

			if (compress) CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.Serialize(ref baseCurve);
			ar.Serialize(ref endPoint);
		}
		public override int Dim => baseCurve.Dim;
	}
}

using Apex;
using System;

namespace MiviVan.IFC4x3rc3
{
    [ApexResource(ClassID.IfcSecondOrderPolynomialSpiral_4x3rc3)]
	public class IfcSecondOrderPolynomialSpiral : IfcSpiral, IFC4x3rc2.IIfcCurveSegmentCurve
	{
		public const string TypeName = "IFCSECONDORDERPOLYNOMIALSPIRAL";

		private double quadraticTerm = double.NaN;
		private double? linearTerm = null;
		private double? constantTerm = null;

		public override int Dim => 2;

		[ApexResource(330)]
		public double QuadraticTerm { get => quadraticTerm; }
		[ApexResource(332)]
		public double? LinearTerm { get => linearTerm; }
		[ApexResource(334)]
		public double? ConstantTerm { get => constantTerm; }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// The quadratic term is required and stays NaN until it is assigned. The linear and
			// constant terms are optional.
			quadraticTerm = GetDouble(this, 1);
			linearTerm = GetOptionalDouble(this, 2);
			constantTerm = GetOptionalDouble(this, 3);

			if (compress) CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.Serialize(ref quadraticTerm);
			ar.Serialize(ref linearTerm);
			ar.Serialize(ref constantTerm);
		}

		// follows Schreyer, 2013 but using first order terms of Birk, Bogenfeld, Kreuzinger, Pillwein, 2012
		// https://reliability.tugraz.at/Inhalt/Publications/Birk_et_al/spirals_for_traffic_routing.pdf
		protected override Polynomial CurvatureAtArcLengthPoly()
		{
			// Missing optional terms give a zero coefficient. The terms become coefficients 1/a, sign(b)/b²
			// and 1/c³, so a zero term yields an infinite coefficient.
			var a = constantTerm ?? 0;
			var b = linearTerm ?? 0;
			var c = quadraticTerm;

			return new Polynomial(new double[]
				{ constantTerm.HasValue ? 1/a : 0,
				linearTerm.HasValue ? Math.Sign(b) / (b*b) : 0,
				1/(c*c*c)
				});
		}

		public void TestSetup(double tick)
		{
			quadraticTerm = 4;
			linearTerm = -2;
			constantTerm = 3;

			// The cached polynomials are cleared so that the new terms take effect.
			ResetPolynomials();
		}
	}
}

/*
 * A spiral whose curvature polynomial is built from up to four coefficient terms read from
 * attributes 1 to 4; only the cubic term is required. IfcSpiral calls CurvatureAtArcLengthPoly
 * lazily and integrates it to get the angle. Changing the terms therefore needs ResetPolynomials,
 * as TestSetup does.
 */
using Apex;
using MiviVan.IFC4x3rc2;
using System;

using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc3
{
  [ApexCodeGen(functions: Filters.KeepHeader)]
  [ApexResource(ClassID.IfcThirdOrderPolynomialSpiral_4x3rc3)]
  public class IfcThirdOrderPolynomialSpiral : IfcSpiral, IIfcCurveSegmentCurve
  {
    public new const string TypeName = "IFCTHIRDORDERPOLYNOMIALSPIRAL";

    public override int Dim => 2;

    private double cubicTerm;
    private double? quadraticTerm;
    private double? linearTerm;
    private double? constantTerm;

    [ApexResource(330)] public double CubicTerm => cubicTerm;
    [ApexResource(332)] public double? QuadraticTerm => quadraticTerm;
    [ApexResource(334)] public double? LinearTerm => linearTerm;
    
    /// <summary>
    /// Exposed as a resource only from IFC4x3 RC4 on, although it is read and serialized for every
    /// schema.
    /// </summary>
    [ApexResource(336, MinSchema = IfcFileSchema.gs.IFC4x3_RC4)] 
    public double? ConstantTerm => constantTerm;

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = true)
    {
      base.AssignAttributes(parent, context, false);

      cubicTerm = GetDouble(1);
      quadraticTerm = GetOptionalDouble(2);
      linearTerm = GetOptionalDouble(3);
      constantTerm = GetOptionalDouble(4);

      if (compress)
        this.CompressSubNodes();
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);

      ar.Serialize(ref cubicTerm);
      ar.Serialize(ref quadraticTerm);
      ar.Serialize(ref linearTerm);
      ar.Serialize(ref constantTerm);
    }

    /// <summary>
    /// Missing terms give a zero coefficient; odd powers keep their sign through Math.Sign. For
    /// example L = -2 gives -1/4.
    /// </summary>
    protected override Polynomial CurvatureAtArcLengthPoly()
    {
      var K = constantTerm ?? default;
      var L = linearTerm ?? default;
      var Q = quadraticTerm ?? default;
      var C = cubicTerm;

      // The array holds the K, L, Q and C entries in that order. With TestSetup's terms (K = 3, L
      // = -2, Q = 4, C = 5) the entries are 1/3, -1/4, 1/64 and 1/625. C must be non-zero, since
      // zero gives 0/0, which is NaN.
      return new Polynomial(new[] { constantTerm.HasValue ? 1f / K : 0, linearTerm.HasValue ? Math.Sign(L) / L.Pow(2d) : 0, quadraticTerm.HasValue ? 1f / Q.Pow(3d) : 0, Math.Sign(C) / C.Pow(4d) });
    }

    public void TestSetup(double tick)
    {
      cubicTerm = 5;
      quadraticTerm = 4;
      linearTerm = -2;
      constantTerm = 3;
      // Clears the cached polynomials so the next InitPolynomials rebuilds them from the new
      // terms.
      ResetPolynomials();
    }
  }


}

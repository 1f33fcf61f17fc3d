/*
 * Models a plane spiral whose curvature along arc length is a polynomial supplied by a subclass,
 * and turns arc lengths into points, tangents and sample distances. InitPolynomials must run
 * before the angle and curvature evaluators; most public entry points call it themselves. It
 * caches the curvature polynomial and its integral, the tangent angle. Positions come from
 * numerically integrating the unit direction (cos θ, sin θ) from 0, followed by the optional
 * placement. Capped cumulative curvature rises with distance and is inverted by bisection, so
 * samples crowd where the curve bends; Steps chooses the cap and the sample count.
 */
using Apex;
using MiviVan.IFC4;
using MiviVan.IFC4x3rc2;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;

namespace MiviVan.IFC4x3rc3
{
  [ApexCodeGen(functions: Filters.KeepHeader)]
  public abstract partial class IfcSpiral : IfcCurve
  {
    /// <summary>
    /// Optional placement. When it is null, points and tangents stay in the spiral's own frame with
    /// no transform.
    /// </summary>
    private IfcAxis2Placement position;
    /// <summary>
    /// Tolerance passed to every Runge-Kutta integration here; ten times this value is the stopping
    /// threshold of the bisection searches.
    /// </summary>
    public const double RungeKuttaEpsilon = 1e-6;

    [ApexResource(320)]
    public IfcAxis2Placement Position => position;

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = true)
    {
      // Compression is deferred so it happens once, after the placement child is read.
      base.AssignAttributes(parent, context, false);

      position = GetOptionalChild<IfcAxis2Placement>();

      if (compress)
        this.CompressSubNodes();
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref position);
    }

    /// <summary>
    /// Both polynomials are cached by InitPolynomials. A null angle polynomial means they have not
    /// been built yet.
    /// </summary>
    private Polynomial curvatureAtArcLengthPoly;
    private Polynomial angleAtArcLengthPoly;
    protected Dictionary<WideRange1, WideVector2> simpsonHits;

    /// <summary>
    /// The base has no curvature and throws, so a subclass must override this or every evaluator
    /// that reads the polynomials.
    /// </summary>
    protected virtual Polynomial CurvatureAtArcLengthPoly()
    {
      throw new Exception($"CurvatureAtArcLengthPoly undefined for {GetType().Name}");
    }

    internal override void InitPolynomials(RenderContext a)
    {
      // Only the angle polynomial is tested. ResetPolynomials clears both, so the next call
      // rebuilds them.
      if (angleAtArcLengthPoly == null)
      {
        curvatureAtArcLengthPoly = CurvatureAtArcLengthPoly();
        angleAtArcLengthPoly = curvatureAtArcLengthPoly.Integrated;
      }
    }

    internal void ResetPolynomials()
    {
      curvatureAtArcLengthPoly = null;
      angleAtArcLengthPoly = null;
    }

    /// <summary>
    /// Requires InitPolynomials first, since the cached polynomial is null until then.
    /// </summary>
    internal virtual double SignedDistToCurvature(double s) => curvatureAtArcLengthPoly.Evaluate(s); 

    internal virtual double SignedDistToAngle(double s) => angleAtArcLengthPoly.Evaluate(s); 

    /// <summary>
    /// Mirrors negative distances, so the angle at -s equals the angle at s.
    /// </summary>
    internal double UnsignedDistToAngle(double s) => SignedDistToAngle(Math.Abs(s));

    public WideVector2 ArcLengthToUntransformedTangent(double dist)
    {
      InitPolynomials(null);
      // The tangent comes straight from the angle as (cos θ, sin θ). Init runs with a null context
      // here.
      var angleInRadian = UnsignedDistToAngle(dist);
      return new WideVector2(Math.Cos(angleInRadian), Math.Sin(angleInRadian));
    }

    public WideVector3 ArcLengthToTransformedTangent(RenderContext context, double dist)
    {
      var untransformedTangent = ArcLengthToUntransformedTangent(dist);
      var placement = Position;
      // Without a placement the 2D tangent is lifted with z = 0. Either way the result is
      // normalised to unit length.
      var transformedTangent = placement == null ? untransformedTangent.XY0 : placement.Transform(context).TransformNorm(untransformedTangent);
      return transformedTangent.Normalized;
    }

    /// <summary>
    /// u is first converted to arc length, so the tangent matches the point UToPoint gives for the
    /// same u.
    /// </summary>
    public override WideVector3 UToTangent(RenderContext context, double u)
    {
      var dist = UToArcLength(context, u);
      return ArcLengthToTransformedTangent(context, dist);
    }

    /// <summary>
    /// Applies the placement's coordinate transform, or returns pos unchanged when there is no
    /// placement.
    /// </summary>
    public WideVector3 TransformPoint(RenderContext context, in WideVector3 pos)
    {
      var t = Position;
      if (t == null)
        return pos;
      else
        return t.Transform(context).TransformCoord(pos);
    }

    /// <summary>
    /// Recursive two-component quadrature of f over [aIn, bIn]. It halves the interval until depth
    /// runs out or both components of the split-minus-whole difference are at most epsilon. A
    /// zero-width interval or any exception gives a zero vector.
    /// </summary>
    WideVector2 AdaptiveQuadratureTrapezoidal(double aIn, double bIn, Func<double, WideVector2> f, double epsilon, int maxRecursionDepth)
    {
      try
      {
        if (bIn - aIn == 0)
          return default;

        double a = aIn;
        double b = bIn;

        var fa = f(aIn);
        var fb = f(bIn);

        {
          WideVector2 f1(double aa, double bb, in WideVector2 faa, in WideVector2 fbb, int maxRecursionDepth)
          {
            // recursion depth could be somewhat imbalanced between start and end for steep spirals but it can't go negative when the signs change

            double intervalLength = bb - aa;
            WideVector2 h = new WideVector2(intervalLength, intervalLength);
            var whole = (faa + fbb) * h;

            double c = (aa + bb) * 0.5;
            var fc = f(c);

            var trapezium_a_to_c = (faa + fc) * 0.5 * h;
            var trapezium_c_to_b = (fc + fbb) * 0.5 * h;

            var isCreating_a_to_c_pentagon_at_tv = (faa + fbb * 2f + fc * 4f) / 6f * h;

            var isCreating_c_to_b_pentagon_at_tv = (fc + fbb * 2f + fbb * 4f) / 6f * h;

            var currentSum = trapezium_a_to_c + trapezium_c_to_b;

            if (trapezium_a_to_c.x < isCreating_a_to_c_pentagon_at_tv.x)
              Debug.WriteLine($"error>");

            if (trapezium_c_to_b.x < isCreating_c_to_b_pentagon_at_tv.x)
              Debug.WriteLine($"error>");

            if (trapezium_a_to_c.y < isCreating_a_to_c_pentagon_at_tv.y)
              Debug.WriteLine($"error>");

            if (trapezium_c_to_b.y < isCreating_c_to_b_pentagon_at_tv.y)
              Debug.WriteLine($"error>");

            // every time we add a new "corner" by splitting the range we start a new triangle at the halfway point.
            var differenceFromBigTrapezium = currentSum - whole;

            Debug.WriteLine($"adaptsim<{1 + maxRecursionDepth} {(isCreating_a_to_c_pentagon_at_tv.x < trapezium_a_to_c.x) || (isCreating_c_to_b_pentagon_at_tv.x < trapezium_c_to_b.x) || (isCreating_a_to_c_pentagon_at_tv.y < trapezium_a_to_c.y) || (isCreating_c_to_b_pentagon_at_tv.y < trapezium_c_to_b.y) }");

            if (
                (maxRecursionDepth <= 0)
                || (differenceFromBigTrapezium.x <= epsilon)
                && (differenceFromBigTrapezium.y <= epsilon)
                )
            {
              Debug.WriteLine($"adaptsim<{1 + maxRecursionDepth} trapezium_a_to_c: {std.num(trapezium_a_to_c.x, 4)}, {std.num(trapezium_c_to_b.x, 4)}; isCreating: {std.num(isCreating_a_to_c_pentagon_at_tv.x, 4)}, {std.num(isCreating_c_to_b_pentagon_at_tv.x, 4)}; i_o_c: {std.num(currentSum.x, 4)} vs {std.num(whole.x, 4)}");

              Debug.WriteLineIf(isCreating_a_to_c_pentagon_at_tv.x < trapezium_a_to_c.x, $"error>");
              Debug.WriteLineIf(isCreating_c_to_b_pentagon_at_tv.x < trapezium_c_to_b.x, $"error>");
              Debug.WriteLineIf(isCreating_a_to_c_pentagon_at_tv.y < trapezium_a_to_c.y, $"error>");
              Debug.WriteLineIf(isCreating_c_to_b_pentagon_at_tv.y < trapezium_c_to_b.y, $"error>");

              Debug.WriteLineIf(((isCreating_a_to_c_pentagon_at_tv.x < trapezium_a_to_c.x)
                || (isCreating_c_to_b_pentagon_at_tv.x < trapezium_c_to_b.x))
                || ((isCreating_a_to_c_pentagon_at_tv.y < trapezium_a_to_c.y)
                || (isCreating_c_to_b_pentagon_at_tv.y < trapezium_c_to_b.y)), "");

              const double underestimateNonlinearity = 2;

              return trapezium_a_to_c * underestimateNonlinearity + trapezium_c_to_b * underestimateNonlinearity + differenceFromBigTrapezium / 15d;
            }
            // Each half reuses the endpoint and midpoint values already evaluated, so each split
            // calls f once more.
            return f1(aa, c, faa, fc, maxRecursionDepth - 1) + f1(c, bb, fc, fbb, maxRecursionDepth - 1);
          };

          return f1(a, b, fa, fb, maxRecursionDepth);
        };
      }
      catch (Exception e)
      {
        Debug.WriteLine(e.Message);
        return default(WideVector2);
      }

    }

    /// <summary>
    /// Adaptive Simpson integration of a scalar f over [aIn, bIn]: a whole-interval estimate
    /// followed by recursive halving.
    /// </summary>
    double AdaptiveSimpson1D(double aIn, double bIn, Func<double, double> f, double epsilon, int maxRecursionDepth)
    {
      try
      {
        double intervalLength = ((double)bIn - (double)aIn);

        if (intervalLength == 0)
          return default(double);

        var fa = f(aIn);
        var fb = f(bIn);
        var fm = f((aIn + bIn) / 2);

        // Simpson's rule on the whole interval. For f = x² on [0, 2]: (0 + 4·1 + 4)·2/6 = 8/3,
        // exact for quadratics.
        var whole = (fa + fm * 4 + fb) * (intervalLength / 6);

        // Each level halves the tolerance and compares the two half-interval estimates with the
        // parent's. It then recurses into both halves, passing down their endpoint and midpoint
        // values so none are evaluated twice.
        double avg(double a, double b, double eps, in double whole, in double fa, in double fb, in double fm, int depthLeft)
        {
          //https://en.wikipedia.org/wiki/Adaptive_quadrature

          double
            eps_2 = eps / 2,
            h = (b - a) / 2,
            c = (a + (a + h)) / 2;

          // eps/2 equals eps only when eps is zero or infinite, and a == c once the interval can
          // no longer be split. Both cases throw to the catch below, so the whole integral comes
          // back as 0.
          if (eps_2 == eps)
            throw new Exception("won't converge");

          if (a == c)
            throw new Exception("won't converge");

          double
            d = (((a + h) + b) / 2);

          var fXSignCh_c = f(c);
          var fXSignCh_d = f(d);


          // c and d are the quarter and three-quarter points, so each line is Simpson's rule on
          // one half of length h. For example, [0, 2] gives c = 0.5 and d = 1.5.
          var OneIfTrapezoid_a_to_c = (fa + 4 * fXSignCh_c + fm) * (h / 6);
          var OneIfTrapezoid_c_to_b = (fm + 4 * fXSignCh_d + fb) * (h / 6);

          var differenceBetween_a_to_b_and_sumOf_c_to_b_and_a_to_c = OneIfTrapezoid_a_to_c + OneIfTrapezoid_c_to_b - whole;

          // minDepth is static, so it records the smallest remaining depth reached across every
          // instance.
          if (depthLeft < minDepth)
            minDepth = depthLeft;

          if (((depthLeft <= 0) || (Math.Abs(differenceBetween_a_to_b_and_sumOf_c_to_b_and_a_to_c) <= eps)))
          {
            // Adding a fifteenth of the difference is the Richardson correction for Simpson's
            // rule.
            return OneIfTrapezoid_a_to_c + OneIfTrapezoid_c_to_b + differenceBetween_a_to_b_and_sumOf_c_to_b_and_a_to_c / 15;
          }

          return avg(a, b: a + h, eps_2, in OneIfTrapezoid_a_to_c, fa, fm, in fXSignCh_c, depthLeft - 1) + avg(a + h, b, eps_2, in OneIfTrapezoid_c_to_b, fm, fb, in fXSignCh_d, depthLeft - 1);
        };


        // The tolerance is scaled by 15 to match the |S2 - S| ≤ 15ε test of standard adaptive
        // Simpson.
        var res = avg(aIn, bIn, epsilon * 15, in whole, fa, fb, fm, maxRecursionDepth);

        return res;
      }
      catch (Exception e)
      {
        // Any exception, including the non-convergence ones thrown above, ends the integration
        // with 0.
        Debug.WriteLine(e.Message);
        return default(double);
      }

    }

    /// <summary>
    /// 0 means not yet computed; it is set once by PointCount.
    /// </summary>
    private int pointCount;
    private static int minDepth = 999;

    /// <summary>
    /// Integrates the x and y components with two independent adaptive Simpson runs that share the
    /// tolerance and depth.
    /// </summary>
    public WideVector2 AdaptiveSimpson2SeparateD(double a, double b, Func<double, double> fx, Func<double, double> fy, double epsilon, int maxDepth)
    {
      return new WideVector2(AdaptiveSimpson1D(a, b, fx, epsilon, maxDepth), AdaptiveSimpson1D(a, b, fy, epsilon, maxDepth));
    }

    /// <summary>
    /// Samples per unit of length. It is also the largest inverse cap in Steps, which gives a
    /// smallest cap of 0.1.
    /// </summary>
    const double averageStepsPerMetre = 10;

    /// <summary>
    /// Unit direction at s. Integrating it from 0 gives the raw position, since x' = cos θ and y' =
    /// sin θ along arc length.
    /// </summary>
    WideVector2 fCosSin(double s)
    {
      var a = SignedDistToAngle(s);
      return new WideVector2(Math.Cos(a), Math.Sin(a));
    }

    /// <summary>
    /// Returns one transformed point for each integration method listed in the array; the array
    /// holds a single Runge-Kutta entry.
    /// </summary>
    public WideVector3[] PosAtSAllMethods(RenderContext context, double s)
    {
      InitPolynomials(context);
      var cartesianDelta = new[]
      {
        Apex.DirectX.General.AdaptiveRungeKutta2D(0, s, fCosSin, 0.01, RungeKuttaEpsilon),
      };
      return cartesianDelta.Select(cart => TransformPoint(context, cart.XY0)).ToArray();
    }

    public virtual WideVector2 DistToRawPos(RenderContext context, double s)
    {
      InitPolynomials(context);
      // A negative s integrates over 0..-s and negates the vector, so the curve is point-symmetric
      // about the origin: s = -5 gives minus the point at 5. fCosSin therefore only sees
      // non-negative s.
      return s < 0 ? -Apex.DirectX.General.AdaptiveRungeKutta2D(0, -s, fCosSin, 0.01, RungeKuttaEpsilon) : Apex.DirectX.General.AdaptiveRungeKutta2D(0, s, fCosSin, 0.01, RungeKuttaEpsilon);
    }

    /// <summary>
    /// s is arc length, so travel per unit s is 1, split into cos θ horizontally and sin θ
    /// vertically.
    /// </summary>
    internal override double BothTravelContributions(double s) => 1;
    internal override double HorizontalTravelContribution(double s) => Math.Cos(UnsignedDistToAngle(s));
    internal override double VerticalTravelContribution(double s) => Math.Sin(UnsignedDistToAngle(s));



    /// <summary>
    /// The raw integrated point is lifted to 3D with z = 0 and then placed.
    /// </summary>
    public WideVector3 PosAtS(RenderContext context, double s)
    {
      var p = DistToRawPos(context, s);
      return TransformPoint(context, p.XY0);
    }

    internal override WideVector3 UToPoint(RenderContext context, double u)
    {
      var dist = UToArcLength(context, u);
      return PosAtS(context, dist);
    }

    /// <summary>
    /// Bisection for the distance whose capped cumulative curvature equals the target. It relies on
    /// DistToCumulativeCurvature rising with distance; a target outside the values at the two
    /// bounds ends at one of the bounds.
    /// </summary>
    internal double CumulativeCurvatureToDist(RenderContext context, double cumulativeCurvature, double minDist, double maxDist, double cap)
    {
      // A negative target is mirrored by negating and swapping the bounds. For example, target -3
      // over [2, 8] searches 3 over [-8, -2] and negates the result.
      if (cumulativeCurvature < 0) return -CumulativeCurvatureToDist(context, -cumulativeCurvature, -maxDist, -minDist, cap);
      if (cumulativeCurvature == 0) return 0;
      while (true)
      {
        var middle = (minDist + maxDist) * 0.5;
        // Stops once the bracket is narrower than 1e-5 and returns its midpoint.
        if (maxDist - minDist < RungeKuttaEpsilon * 10) return middle;
        if (DistToCumulativeCurvature(context, middle, cap) > cumulativeCurvature)
          maxDist = middle;
        else
          minDist = middle;
      }
    }

    /// <summary>
    /// Inverts UToArcLength. It doubles the upper bound until its arc length reaches dist, then
    /// bisects until the arc length is within 1e-5 of dist; a negative dist is mirrored.
    /// </summary>
    internal override double ArcLengthToU(RenderContext context, double dist)
    {
      if (dist < 0) return -ArcLengthToU(context, -dist);
      if (dist == 0) return 0;
      double low = 0, high = dist;
      while (true)
      {
        var sampleInFuture = UToArcLength(context, high);
        if (sampleInFuture >= dist) break;
        low = sampleInFuture;
        high *= 2;
      }
      while (true)
      {
        var middle = (low + high) * 0.5;
        var middle2 = UToArcLength(context, middle);
        if (Math.Abs(middle2 - dist) < RungeKuttaEpsilon * 10) return middle;
        if (middle2 > dist)
          high = middle;
        else
          low = middle;
      }
    }

    /// <summary>
    /// Integrates sqrt(1 + κ²) with |κ| capped. The result is odd in dist and at least |dist| in
    /// size, and the cap bounds how much a sharply curved stretch can add.
    /// </summary>
    internal virtual double DistToCumulativeCurvature(RenderContext context, double dist, double cap)
    {
      InitPolynomials(context);
      if (dist > 0)
        return Apex.DirectX.General.AdaptiveRungeKutta1D(0, dist, fc, 0.01, RungeKuttaEpsilon);
      if (dist < 0)
        return -Apex.DirectX.General.AdaptiveRungeKutta1D(0, -dist, fc, 0.01, RungeKuttaEpsilon);
      return 0;
      // ReSharper disable once ImplicitlyCapturedClosure
      double fc(double s)
      {
        var curvature = SignedDistToCurvature(s);
        // Any curvature beyond the cap becomes +cap, and the squaring below makes the lost sign
        // irrelevant. For example, κ = 5 with cap 2 gives sqrt(5) ≈ 2.236 instead of sqrt(26).
        var curvature2 = Math.Abs(curvature) > cap ? cap : curvature;
        return Math.Sqrt(1 + curvature2 * curvature2);
      }
    }

    /// <summary>
    /// Integrates from 0 to |u|, so a negative u gives a negative length of the same size.
    /// </summary>
    internal virtual double UToArcLength(RenderContext context, double u)
    {
      InitPolynomials(context);
      if (u >= 0)
        return Apex.DirectX.General.AdaptiveRungeKutta1D(0, u, f, 0.01, RungeKuttaEpsilon);
      return -Apex.DirectX.General.AdaptiveRungeKutta1D(0, -u, f, 0.01, RungeKuttaEpsilon);
      // ReSharper disable once ImplicitlyCapturedClosure
      double f(double s)
      {
        var dangle_by_dpos = SignedDistToAngle(s);
        //sqrt(1 + (dy/dx)²) is the standard defn of the change in arclength where x = s
        return Math.Sqrt(1 + dangle_by_dpos * dangle_by_dpos);
      }
    }

    /// <summary>
    /// A range crossing zero is split into [0, -Min] and [0, Max]; for example, [-3, 5] becomes [0,
    /// 3] plus [0, 5]. A wholly negative range is mirrored, so for Min ≤ Max the result is a
    /// non-negative length.
    /// </summary>
    internal virtual double UToArcLength(RenderContext context, in WideRange1 u)
    {
      InitPolynomials(context);

      if (u.Min < 0)
        if (u.Max < 0) return UToArcLength(context, new WideRange1(-u.Max, -u.Min));
        else return UToArcLength(context, new WideRange1(0, -u.Min)) + UToArcLength(context, new WideRange1(0, u.Max));

      return Apex.DirectX.General.AdaptiveRungeKutta1D(u.Min, u.Max, f, 0.01, RungeKuttaEpsilon);

      // ReSharper disable once ImplicitlyCapturedClosure
      double f(double s)
      {
        var dangle_by_dpos = SignedDistToAngle(s);
        //sqrt(1 + (dy/dx)²) is the standard defn of the change in arclength where x = s
        return Math.Sqrt(1 + dangle_by_dpos * dangle_by_dpos);
      }
    }

    /// <summary>
    /// Cached sample count for the owning curve segment, computed with null contexts: n steps give
    /// n + 1 points.
    /// </summary>
    internal int PointCount(MiviVan.IFC4x3rc2.IfcCurveSegment owner)
    {
      if (pointCount == 0)
        pointCount = Steps(null, owner.SegmentStartDistance(null), owner.SegmentEndDistance(null)).steps + 1;
      return pointCount;
    }

    internal StepDetails Steps(RenderContext context, double distMin, double distMax)
    {
      // The ceiling is taken before scaling, so a length of 2.3 gives 3 · 10 = 30 steps.
      var steps = (int)(Math.Ceiling(distMax - distMin) * averageStepsPerMetre);
      // Bisects the inverse cap between 0.0001 (cap 10000) and 10 (cap 0.1) to find a cap where
      // cumulative curvature per step is near 0.1. A larger cap admits more curvature, and so more
      // curvature per step.
      double lowCapInverse = 0.0001;
      var lowDetails = new StepDetails(this, distMin, distMax, 1 / lowCapInverse, steps);
      double highCapInverse = averageStepsPerMetre;
      var highDetails = new StepDetails(this, distMin, distMax, 1 / highCapInverse, steps);
      StepDetails middleDetails;
      do
      {
        var middleCapInverse = (lowCapInverse + highCapInverse) / 2;
        middleDetails = new StepDetails(this, distMin, distMax, 1 / middleCapInverse, steps);
        // Too much curvature per step raises the lower inverse bound, which lowers the cap.
        if (middleDetails.CurvePerStep > 0.1)
        {
          lowCapInverse = middleCapInverse;
          lowDetails = middleDetails;
        }
        else
        {
          highCapInverse = middleCapInverse;
          highDetails = middleDetails;
        }
      } while (!(Math.Abs(highDetails.CurvePerStep - lowDetails.CurvePerStep) < 0.1));
      return middleDetails;
    }

    /// <summary>
    /// Lazy sequence of steps + 1 distances spaced evenly in capped cumulative curvature. context
    /// must be non-null, because the plan view debug line is written when enumeration starts.
    /// </summary>
    public IEnumerable<double> DetailAwareDistanceSamples(RenderContext context, double distMin, double distMax, double a)
    {
      var stepInfo = Steps(context, distMin, distMax);
      var lerpStep = 1d / stepInfo.steps;
      context.PlanView.Plan.AddDebugLine($"cc using {stepInfo.steps} samples, cap {stepInfo.cap}, total curve {stepInfo.TotalCurvature}");
      var distMinNow = distMin;
      for (var i = 0; i <= stepInfo.steps; i++)
      {
        // i = 0 gives ccMin and i = steps gives ccMax.
        var cumulativeCurvature = VecExtensions.Lerp(stepInfo.ccMin, stepInfo.ccMax, lerpStep * i);
        var dist = CumulativeCurvatureToDist(context, cumulativeCurvature, distMinNow, distMax, stepInfo.cap);
        // Distance rises with cumulative curvature, so each search starts from the previous result
        // on a shrinking bracket.
        distMinNow = dist;
        yield return dist;
      }
    }

    internal override WideVector3 DistToPoint(RenderContext context, double dist) => PosAtS(context, dist);

    /// <summary>
    /// Debug drawing: a red cross at the origin and the raw curve from -10 to 30. The drawing is
    /// offset by 15 per pair in x and 10 in y, between a push and a pop of the transform.
    /// </summary>
    public void TestDraw(RenderContext context, DisplayList dl, Color curvatureAwarecolour)
    {
      var dc = context.DDC;
      dc.Colour(Color.Red);
      var pairs = 1;

      int _ = default;
      dc.dc.PushTransform(_);
      for (var pair = 0; pair < pairs; pair++)
      {
        dc.dc.Transform = Matrix.IdTranslate(pair * 15, 10, 0);

        dc.dc.LineWidth = 2;
        dc.dc.SetDashStyle(_, 1f, _, 0);
        dl.PlaceCross(new Vector2(), 3);

        dc.dc.LineWidth = 0.5f;

        {
          double d = -10;
          double distMax = 30;

          TestDrawFixedStepsInDistance(context, dl, dc, d, distMax);
        }
      }
      TestFuseXY(context);
      dc.dc.PopTransform(_);
    }

    /// <summary>
    /// Draws the spiral's raw curve as a polyline through its points at every whole distance
    /// from d to distMax.
    /// </summary>
    void TestDrawFixedStepsInDistance(RenderContext context, DisplayList dl, DDC dc, double d, double distMax)
    {
      // The loop includes both ends, so -10 to 30 gives 41 points.
      var points = new System.Collections.Generic.List<Vector2>();
      for (var dist = d; dist <= distMax; dist += 1)
        points.Add(DistToRawPos(context, dist).Narrow);
      dl.PlacePolyLine(points);
    }

    /// <summary>
    /// Result of one cap trial: the capped cumulative curvature at both ends of the range, plus the
    /// step count.
    /// </summary>
    internal class StepDetails
    {
      public double cap;
      public double ccMin;
      public double ccMax;
      public int steps;

      public double TotalCurvature => ccMax - ccMin;
      public double CurvePerStep => TotalCurvature / steps;

      public StepDetails(IfcSpiral spiral, double distMin, double distMax, double cap, int steps)
      {
        this.cap = cap;
        ccMin = spiral.DistToCumulativeCurvature(null, distMin, cap);
        ccMax = spiral.DistToCumulativeCurvature(null, distMax, cap);
        this.steps = steps;
        // At least one step, so an empty range can't make CurvePerStep divide by zero.
        if (this.steps < 1)
          this.steps = 1;
      }
    }

  }

  /// <summary>
  /// Number formatting of the debug output: a value with the given number of decimals.
  /// </summary>
  internal static class std
  {
    internal static string num(double value, int decimals) => value.ToString("F" + decimals, System.Globalization.CultureInfo.InvariantCulture);
  }
}

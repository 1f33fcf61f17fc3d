/*
 * Represents a basis curve cut to a parameter interval, and converts between points and parameters
 * on it. Trimming selects are assigned from attribute slots 1 and 2, sense from 3 and the trimming
 * preference from 4; sampling goes through WholeCurvePoints3D, optionally constrained to a start
 * and end, and 2D sampling just drops Z. Parameter lookups dispatch on the basis curve's type, and
 * TraceOnce, declared alongside, fills a reference only once.
 */
using Apex;

using System;
using System.Linq;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcTrimmedCurve4)]
	public class IfcTrimmedCurve : IfcBoundedCurve
	{
		public new const string TypeName = "IFCTRIMMEDCURVE";

		// attributes
		private bool senseAgreement;
		private sbyte masterRepresentation;

		private IfcCurve basisCurve;
		
		
		// associated instances
		public override int Dim => BasisCurve.Dim;
		
		[ApexResource(310)]
		public IfcCurve BasisCurve {
			get {
				if( basisCurve == null )
					basisCurve = GetChild<IfcCurve>(this);
				return basisCurve;
			}
		}

		[ApexResource(311)]
		public INode[] Trim1 { get {
			// Flattens the child at slot 1 and drops IfcReference nodes, so only non-reference
			// trim values remain.
			var TrimOfPoints1st = (Nodes[1] as IfcNode).FlatChilds<IfcNode>().Where(n => !(n is IfcReference)).ToArray();
			return TrimOfPoints1st; } }
		
		[ApexResource(312)]
		public INode[] Trim2 { get {
			var TrimOfPoints2nd = (Nodes[2] as IfcNode).FlatChilds<IfcNode>().Where(n => !(n is IfcReference)).ToArray();
			return TrimOfPoints2nd; } }
		
		[ApexResource(313)]
		public bool SenseAgreement { get { return senseAgreement; } }

		// properties
		[ApexResource(314)]
		public IfcTrimmingPreference MasterRepresentation { get { return (IfcTrimmingPreference)masterRepresentation; } }

		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcTrimmingSelect>(this, 1, context, compress);
			IfcSelect.AssignAttributes<IfcTrimmingSelect>(this, 2, context, compress);
			
			senseAgreement = GetValue(this, 3, false);
			masterRepresentation = GetEnum<IfcTrimmingPreference>(this, 4);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref senseAgreement);
			ar.Serialize(ref masterRepresentation);
		}
		
		
		// drawing
		internal override WideRange1 USampleRange(RenderContext context)
		{
			// Conics are sampled over a full turn in radians, 0 to 2π; other curves over the unit
			// range.
			if (BasisCurve is IfcConic)
				return new WideRange1(0, Math3D.TwoPi);

			return WideRange1.Unit;
		}

		internal override void AddToMesh(RenderContext context)
		{
			WideVector2[] p = CurvePoints2D(context);
			context.DDC.dc.AddTessContour2(p, (uint)p.Count());
		}

		internal override WideVector2[] CurvePoints2D(RenderContext context, bool backwards = false, double? start = null, double? length = null)
		{
			return WholeCurvePoints3D(context, backwards, out _).Select(p => p.XY).ToArray();
		}

		internal override WideVector3[] CurvePoints3D(RenderContext context, bool backwards, double tStart, double tEnd, out double[] t)
		{
			if( tStart > tEnd ) {
				// An interval that wraps past zero gets a full turn added: with an angle unit of
				// π/180 radians the turn is 360, so 300 to 60 becomes 300 to 420.
				tEnd += Math3D.TwoPi / context.AngleUnitInRadians;
			}

			return WholeCurvePoints3D(context, backwards, out t, new WideVector2(tStart, tEnd));  // {mm}
		}

		internal override double PointToU(RenderContext context, in WideVector3 point)
		{
			switch( BasisCurve) {
				case IfcCircle a:
					return a.PointToU(context, in point);
				case IfcEllipse b:
					return b.PointToU(context, in point);
				case IfcLine c:
					return c.PointToU(in point);
			  }

			// Only circles, ellipses and lines are handled; other basis curves throw.
			throw new ArgumentException($"PointToU NYI: {BasisCurve}");
		}

		/// <summary>
		/// Unlike PointToU, conics give an angle measured in the curve's own frame, and B-spline
		/// curves are also accepted.
		/// </summary>
		internal double PointToUCase(RenderContext context, in WideVector3 point)
		{
			switch( BasisCurve) {
				case IfcCircle a:
					return PointToRadians(context, in point, a);
				case IfcEllipse b:
					return PointToRadians(context, in point, b);
				case IfcLine c:
					return c.PointToU(in point);
				case IfcBSplineCurveWithKnots d:
					return d.PointToU(context, in point);
			}

			throw new ArgumentException($"PointToUCase NYI: {BasisCurve}");
		}
		
		internal static double PointToRadians(RenderContext context, in WideVector3 point, IfcConic circle)
		{
			WideMatrix43 dct = circle.Transform(context);
			WideVector2 pCC = dct.Inverted.TransformCoordXY(in point);
			// Atan2 gives -π to π; negatives are shifted up, so a local point (0,-1) gives 3π/2
			// rather than -π/2.
			var atan = pCC.Atan2;
			if (atan < 0)
				atan += Math3D.TwoPi;
			return atan;
		}

		internal override WideVector3 UToPoint(RenderContext context, double t)
		{
			return BasisCurve.UToPoint(context, t);
		}
	}

	public class TraceOnce
	{
		/// <summary>
		/// Only the first call with a null reference allocates; later calls see it set and return.
		/// </summary>
		public static void Trace(ref TraceOnce tracer, string msg)
		{
			if( tracer != null )
				return;

			tracer = new TraceOnce();
		}
	}

}

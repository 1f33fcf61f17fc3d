using System;
using System.Linq;

namespace MiviVan.IFC2x3 {
	/// <summary>
	/// A composite curve segment is a bounded curve being one of the components of a composite curve.
	/// </summary>
	/// <remarks>
	/// An IfcCompositeCurveSegment belongs to an IfcCompositeCurve. Although it is traditionally referred to as a segment, an IfcCompositeCurveSegment is merely an enhanced version of an IfcBoundedCurve and can stand-alone, although historically it may have required the enhancement to be included in the IfcCompositeCurve.
	/// 
	/// HISTORY New entity in IFC Release 2.0
	/// </remarks>
	[Apex.ApexResource(Apex.ClassID.IfcCompositeCurveSegment)]
	public class IfcCompositeCurveSegment : IfcGeometricRepresentationItem {
		public new const string TypeName = "IFCCOMPOSITECURVESEGMENT";
		private sbyte transition;
		private bool sameSense;

		/// <summary>
		/// Segments may only be attached under a composite curve.
		/// </summary>
		public override Type[] ParentTypes { get; } = { typeof(IfcCompositeCurve) };

		public int Dim {
			get {
				// Throws if no parent curve child is present.
				return ParentCurve.Dim;
			}
		}

		[Apex.ApexResource(310)]
		public IfcTransitionCode Transition => (IfcTransitionCode)transition;

		[Apex.ApexResource(311)]
		public bool SameSense { get { return sameSense; } }

		[Apex.ApexResource(312)]
		public IfcCurve ParentCurve { get { return GetChild<IfcCurve>(); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = false) {
			base.AssignAttributes(parent, context, compress);

			// Attribute 0 is the transition code, stored as an sbyte so it can be archived
			// directly.
			transition = GetEnum<IfcTransitionCode>(0);
			// Missing sense defaults to false, which makes the composite curve reverse this
			// segment's points.
			sameSense = GetValue(1, false);

			if (compress)
				CompressSubNodes();
		}

		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			// Order of transition then sense is the archive layout; changing it breaks existing
			// files.
			ar.Serialize(ref transition);
			ar.Serialize(ref sameSense);
		}
	}
	[Apex.ApexResource(Apex.ClassID.IfcArbitraryOpenProfileDef)]
	public class IfcArbitraryOpenProfileDef : IfcProfileDef {
		public new const string TypeName = "IFCARBITRARYOPENPROFILEDEF";

		[Apex.ApexResource(310)]
		public IfcBoundedCurve Curve { get { return GetChild<IfcBoundedCurve>(); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = false) {
			base.AssignAttributes(parent, context, compress);
			if (compress)
				CompressSubNodes();
		}
	}

	[Apex.ApexResource(Apex.ClassID.IfcEllipse)]
	public class IfcEllipse : IfcConic {
		public new const string TypeName = "IFCELLIPSE";
		/// <summary>
		/// Defines the length of the semi-major ellipse axis, i.e. the greater radius of the ellipse. The IfcEllipse is defined by the IfcPlacement such that the placement origin coincides with the centre of the ellipse, and the (local) XY plane of the placement lies in the plane of the ellipse. The semi major axis coincides with the (local) X-direction of the placement.
		/// </summary>
		/// <value>The greater radius of the ellipse.</value>
		[Apex.ApexResource(310)]
		public double SemiAxis1 => semiAxis1;

		/// <summary>
		/// Defines the length of the semi-minor ellipse axis, i.e. the smaller radius of the ellipse. The IfcEllipse is defined by the IfcPlacement such that the placement origin coincides with the centre of the ellipse, and the (local) XY plane of the placement lies in the plane of the ellipse. The semi minor axis coincides with the (local) Y-direction of the placement.
		/// </summary>
		/// <value>The smaller radius of the ellipse.</value>
		[Apex.ApexResource(311)]
		public double SemiAxis2 => semiAxis2;

		double semiAxis1;
		double semiAxis2;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = false) {
			// The base is loaded uncompressed so children are still in place for the reads below,
			// then compressed once.
			base.AssignAttributes(parent, context, false);

			// Attributes 1 and 2 are the semi axes; missing values become 0.
			semiAxis1 = GetDouble(1, 0);
			semiAxis2 = GetDouble(2, 0);

			CompressSubNodes();
		}

		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			ar.SerializeExFloat(ref semiAxis1);
			ar.SerializeExFloat(ref semiAxis2);
		}

		internal override Apex.WideVector3[] ConicPoints3D(Apex.RenderContext context, bool backwards, double uStartRadians, double uEndRadians) {
			return this.CurvePoints3D(context, backwards
										, uStartRadians, uEndRadians
										, semiAxis1, semiAxis2);
		}
		internal override Apex.WideVector3[] CurvePoints3D(Apex.RenderContext context, bool backwards = false, System.Nullable<Apex.WideVector2> uRange = null) {
			// Without a range the full ellipse from 0 to 2π is sampled.
			uRange = uRange ?? new Apex.WideVector2(0, 2 * Math.PI);
			return this.CurvePoints3D(context, backwards
										, uRange.Value.X, uRange.Value.Y
										, semiAxis1, semiAxis2);
		}
		internal override void AddToMesh(Apex.RenderContext context) {
			// Only X and Y are kept, so the contour is tessellated as a 2D loop in the curve's
			// local plane.
			var allPts = this.ConicPoints3D(context, false, 0, 2 * Math.PI).Select(p => p.XY).ToArray();
			context.DDC.dc.AddTessContour2(allPts, (uint)allPts.Count());
		}
	}

	[Apex.ApexResource(Apex.ClassID.IfcCircle)]
	public class IfcCircle : IfcConic {
		public new const string TypeName = "IFCCIRCLE";
		double radius;

		[Apex.ApexResource(310)]
		public double Radius => radius;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = false) {
			base.AssignAttributes(parent, context, false);

			// Attribute 1 is the radius; a missing value gives 0.
			radius = GetDouble(1, 0);

			CompressSubNodes();
		}

		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			ar.SerializeExFloat(ref radius);
		}

		internal override Apex.WideVector3[] ConicPoints3D(Apex.RenderContext context, bool backwards, double uStartRadians, double uEndRadians) {
			return this.CurvePoints3D(context, backwards
										, uStartRadians, uEndRadians
										, radius, radius);
		}
		/// <summary>
		/// A circle is sampled as an ellipse with both semi axes equal to the radius.
		/// </summary>
		internal override Apex.WideVector3[] CurvePoints3D(Apex.RenderContext context, bool backwards = false, System.Nullable<Apex.WideVector2> uRange = null) {
			uRange = uRange ?? new Apex.WideVector2(0, 2 * Math.PI);
			return this.CurvePoints3D(context, backwards
										, uRange.Value.X, uRange.Value.Y
										, radius, radius);
		}
		internal override void AddToMesh(Apex.RenderContext context) {
			var allPts = this.ConicPoints3D(context, false, 0, 2 * Math.PI).Select(p => p.XY).ToArray();
			context.DDC.dc.AddTessContour2(allPts, (uint)allPts.Count());
		}
	}

	public abstract class IfcBoundedCurve : IfcCurve {
		public override System.Type[] ParentTypes =>
			base.ParentTypes.Concat(new[] { typeof(IfcPolygonalBoundedHalfSpace) }).ToArray();
		/// <summary>
		/// Shared across all subclasses, so the first unsupported type traced silences the rest.
		/// </summary>
		private static TraceOnce nyi; // Trace only once for NYIs so we don't get tons of warnings

		internal virtual Apex.WideVector2[] CurvePoints2D(Apex.RenderContext context, bool backwards = false) {
			TraceOnce.Trace(ref nyi, this.GetType().Name + " CurvePoints2D NYI");
			// Callers get null for subclasses that do not override this.
			return null;
		}

		/// <summary>
		/// Twice the area of the closed loop through the points, positive when the loop runs
		/// clockwise.
		/// </summary>
		internal static double AreaOfLoopX2(Apex.WideVector2[] points) {
			double sum = 0;
			for (int i = 0, n = points.Length; i < n; i++) {
				var a = points[i];
				var b = points[(i + 1) % n];
				sum += (b.X - a.X) * (b.Y + a.Y);
			}
			return sum;
		}

		internal Apex.WideVector2[] AntiClockwiseCurvePoints2D(Apex.RenderContext context) {
			var pts = CurvePoints2D(context);
			// A positive doubled area is reversed here, so the returned loop has a non-positive
			// area by this measure.
			if (AreaOfLoopX2(pts) > 0.0) {
				Array.Reverse(pts);
			}
			return pts;
		}
	}
	[Apex.ApexResource(Apex.ClassID.IfcGeometricCurveSet)]
	public class IfcGeometricCurveSet : IfcGeometricSet {
		public new const string TypeName = "IFCGEOMETRICCURVESET";
	}

	[Apex.ApexResource(Apex.ClassID.IfcGeometricSetSelect)]
	public class IfcGeometricSetSelect : IfcSelect {
		public override Type[] ParentTypes { get; } = { typeof(IfcGeometricSet) };
	}

	[Apex.ApexResource(Apex.ClassID.IfcRectangularTrimmedSurface)]
	public class IfcRectangularTrimmedSurface : IfcBoundedSurface {
		public new const string TypeName = "IFCRECTANGULARTRIMMEDSURFACE";
		double u1, v1, u2, v2;
		bool uSense, vSense;

		public override int Dim => BasisSurface.Dim;


		[Apex.ApexResource(310)]
		public IfcSurface BasisSurface { get { return base.GetChild<IfcSurface>(); } }

		[Apex.ApexResource(311)]
		public double U1 { get { return u1; } }

		[Apex.ApexResource(312)]
		public double V1 { get { return v1; } }

		[Apex.ApexResource(313)]
		public double U2 { get { return u2; } }

		[Apex.ApexResource(314)]
		public double V2 { get { return v2; } }

		[Apex.ApexResource(315)]
		public bool Usense { get { return uSense; } }

		[Apex.ApexResource(316)]
		public bool Vsense { get { return vSense; } }

		/// <summary>
		/// The base is not called here, so only the trim parameters are read before compression.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = false) {
			// Attributes 1 to 4 are u1, v1, u2, v2; missing ones become 0.
			u1 = GetDouble(1, 0);
			v1 = GetDouble(2, 0);
			u2 = GetDouble(3, 0);
			v2 = GetDouble(4, 0);
			// Missing senses default to false.
			uSense = GetValue(5, false);
			vSense = GetValue(6, false);
			CompressSubNodes();
		}

		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			// Bounds are archived as u1, v1, u2, v2, then the two senses; order must stay matched
			// on read.
			ar.SerializeExFloat(ref u1);
			ar.SerializeExFloat(ref v1);
			ar.SerializeExFloat(ref u2);
			ar.SerializeExFloat(ref v2);
			ar.Serialize(ref uSense);
			ar.Serialize(ref vSense);
		}
	}
}

/*
 * Base for profile definitions used by swept solids. It stores a required profile type from slot 0
 * and an optional name from slot 1. Its virtual defaults are: not smooth, the XY plane, no profile
 * curve, and no interpolation. DefineCrossSection throws until a derived type overrides it. The
 * curve helpers all delegate to ProfileCurve; only CurvePoints3D tolerates a missing curve, and
 * the others throw.
 */
using System;
using Apex;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcProfileDef4)]
	public class IfcProfileDef : IfcEntity {

		public const string TypeName = "IFCPROFILEDEF";

		private string profileName;
		private sbyte profileType;

		[ApexResource(310)]
		public IfcProfileTypeEnum ProfileType{get{return (IfcProfileTypeEnum)this.profileType;}}

		[ApexResource(311)]
		public string ProfileName{get{return this.profileName;}}

		/// <summary>
		/// IfcExtrudedAreaSolid passes this to Extrude, so the default false gives unsmoothed
		/// extrusions.
		/// </summary>
		public virtual bool IsSmooth{get{return false;} }
		/// <summary>
		/// Each access builds a new plane with normal (0,0,1) and offset 0.
		/// </summary>
		public virtual Apex.Plane Plane{get{ return new Apex.Plane(new WideVector3(0, 0, 1), 0, false); }}



		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			this.profileType = this.GetEnum<IfcProfileTypeEnum>(0);
			this.profileName = this.GetOptionalValue(1, "");
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
			ar.Serialize(ref this.profileType);
			ar.Serialize(ref this.profileName);
		} //

		// in XY plane in IfcCurve space
		public virtual IfcCurve ProfileCurve{get{return null;} }

		// in XY plane
		internal virtual Apex.FlatTriangleSoup DefineCrossSection(RenderContext context) {
			// Swept solids call this to get the profile's triangles, so any profile used by them
			// must override it.
			throw new Exception(this.GetType().ToString() + " doesn't define DefineCrossSection");
		}

		/// <summary>
		/// Area between a square corner of side r and a quarter circle of radius r, r²(1 − π/4).
		/// For example, r = 2 gives 4 − π ≈ 0.858.
		/// </summary>
		internal double FilletArea(double radius) {
			double sqr = radius * radius;
			return sqr - Math.PI / 4.0 * sqr;
		} //
		internal override SubBucket SubBucket{get{return SubBucket.Profiles;}}

		/// <summary>
		/// With no curve, both the points and the parameters come back null instead of throwing.
		/// </summary>
		public WideVector3[] CurvePoints3D(RenderContext context, bool backwards, out double[] t) {
			IfcCurve curve = this.ProfileCurve;
			if(curve == null) {
				t = null;
				return null;
			} else
				return curve.WholeCurvePoints3D(context, backwards, out t, null);
		} //

		/// <summary>
		/// Maps parameter t to a point on the profile curve; without a curve it throws.
		/// </summary>
		public WideVector3 CurvePoint3D(RenderContext context, double t) {
			IfcCurve curve = this.ProfileCurve;
			if(curve == null)
				throw new Exception(string.Format("no profile curve {0}", this));
			return curve.UToPoint(context, t);
		} //

		/// <summary>
		/// The inverse of CurvePoint3D: finds the curve parameter for a position.
		/// </summary>
		public double CurvePointU(RenderContext context, in WideVector3 pos) {
			IfcCurve curve = this.ProfileCurve;
			if(curve == null)
				throw new Exception(string.Format("no profile curve {0}", this));
			return curve.PointToU(context, pos);
		} //

		/// <summary>
		/// Returns the parameter range the curve samples over; without a curve it throws.
		/// </summary>
		public WideRange1 SampleRange(RenderContext context) {
			IfcCurve curve = this.ProfileCurve;
			if(curve == null)
				throw new Exception(string.Format("no profile curve {0}", this));
			return curve.USampleRange(context);
		} //

		/// <summary>
		/// Returns null unless a derived profile can interpolate toward a similar one.
		/// </summary>
		public virtual IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction) {
			return null;
		} //

	} //
} //

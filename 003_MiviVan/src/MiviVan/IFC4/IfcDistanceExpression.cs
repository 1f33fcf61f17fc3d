/*
 * Names a point by distance along a curve, with optional offsets along the curve, across it and
 * upward. Evaluate and PointAlong sample the curve at that distance and estimate its direction
 * from two nearby samples. They then add the offsets in the frame that direction gives. Lerp
 * blends two such expressions field by field.
 */
using Apex;
using System;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcDistanceExpression)]
	public partial class IfcDistanceExpression : IfcGeometricRepresentationItem
	{
		public const string TypeName = "IFCDISTANCEEXPRESSION";

		#region Attributes


		private double distanceAlong;
		private double? offsetLateral;
		private double? offsetVertical;
		private double? offsetLongitudinal;
		private bool? alongHorizontal;


		[ApexResource(320)]
		public double DistanceAlong
		{
			get { return distanceAlong; }
			// DistanceAlong is the only attribute with a setter.
			set { distanceAlong = value; }
		}

		[ApexResource(321)]
		public double? OffsetLateral
		{
			get { return offsetLateral; }
		}

		[ApexResource(322)]
		public double? OffsetVertical
		{
			get { return offsetVertical; }
		}

		[ApexResource(323)]
		public double? OffsetLongitudinal
		{
			get { return offsetLongitudinal; }
		}

		[ApexResource(324)]
		public bool? AlongHorizontal
		{
			get { return alongHorizontal; }
		}

		#endregion Attribuites

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			distanceAlong = GetDouble(this, 0);
			offsetLateral = GetOptionalDouble(this, 1);
			offsetVertical = GetOptionalDouble(this, 2);
			offsetLongitudinal = GetOptionalDouble(this, 3);
			alongHorizontal = GetOptionalBool(this, 4);
			if (compress)
			{
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref distanceAlong);
			ar.Serialize(ref offsetLateral);
			ar.Serialize(ref offsetVertical);
			ar.Serialize(ref offsetLongitudinal);
			ar.Serialize(ref alongHorizontal);
		}


		#endregion

		/// <summary>
		/// The point at this distance along the curve; with offsets, moved along the curve, to
		/// the left across it and up. tangent is the curve's direction there, per unit of distance.
		/// </summary>
		public WideVector3 Evaluate(RenderContext context, IfcCurve curve, out WideVector3 tangent, bool withOffsets)
		{
			// Without offsets all three are passed as null, so the result is the bare point on the
			// curve.
			return PointAlong(context, curve, DistanceAlong, withOffsets ? OffsetLongitudinal : null,
				withOffsets ? OffsetLateral : null, withOffsets ? OffsetVertical : null, out tangent);
		}

		internal static WideVector3 PointAlong(RenderContext context, IfcCurve curve, double distance, double? longitudinal, double? lateral, double? vertical, out WideVector3 tangent)
		{
			// Half-width of the central difference used for the tangent.
			const double step = 0.001;
			// The longitudinal offset moves the sample point along the curve before anything else
			// is computed.
			double along = distance + (longitudinal ?? 0);
			// Central difference over a span of 2·step; for a curve running along x at unit speed
			// this gives (1, 0, 0).
			tangent = (curve.DistToPoint(context, along + step) - curve.DistToPoint(context, along - step)) * (0.5 / step);
			// Turns the tangent a quarter turn in the XY plane and drops its Z part, so the
			// lateral offset is always horizontal.
			var left = new WideVector3(-tangent.Y, tangent.X, 0).Normalized;
			// The vertical offset is added to Z alone, not along any normal of the curve.
			return curve.DistToPoint(context, along) + left * (lateral ?? 0) + new WideVector3(0, 0, vertical ?? 0);
		}

		public IfcDistanceExpression Lerp(IfcDistanceExpression other, double frac = 0.5)
		{
			// Two expressions that differ in alongHorizontal, including one null and one set,
			// cannot be blended.
			if (alongHorizontal != other.alongHorizontal)
				throw new NotImplementedException();

			// Missing offsets count as 0, so the blended result always has all three offsets set.
			double la = offsetLateral.HasValue ? OffsetLateral.Value : 0;
			double va = offsetVertical.HasValue ? OffsetVertical.Value : 0;
			double lo = offsetLongitudinal.HasValue ? OffsetLongitudinal.Value : 0;

			double lb = other.offsetLateral.HasValue ? other.OffsetLateral.Value : 0;
			double vb = other.offsetVertical.HasValue ? other.OffsetVertical.Value : 0;
			double lob = other.offsetLongitudinal.HasValue ? other.OffsetLongitudinal.Value : 0;

			// The result's fields are set directly, and alongHorizontal is copied from this
			// instance, which matches the other's after the check.
			return new IfcDistanceExpression()
			{
				distanceAlong = distanceAlong.Lerp(other.distanceAlong, frac),
				offsetLateral = la.Lerp(lb, frac),
				offsetVertical = va.Lerp(vb, frac),
				offsetLongitudinal = lo.Lerp(lob, frac),
				alongHorizontal = alongHorizontal
			};
		}
		
	}



}

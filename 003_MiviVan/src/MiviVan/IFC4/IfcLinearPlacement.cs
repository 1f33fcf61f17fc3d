/*
 * Places an object at a point given by a distance expression along a curve, with optional axis
 * directions. Each attribute is fetched from child nodes on every access instead of being stored.
 * UncachedCumulativeTransform combines the orientation axes, if any, with the translation that the
 * distance expression evaluates to.
 */
using Apex;
namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcLinearPlacement)]
	public partial class IfcLinearPlacement : IfcObjectPlacement
	{
		public const string TypeName = "IFCLINEARPLACEMENT";

		#region Attributes

		[ApexResource(320, MaxSchema = IfcFileSchema.gs.IFC4X1)]
		public IfcCurve PlacementRelTo
		{
			get { return GetChild<IfcCurve>(); }
		}

		/// <summary>
		/// The same curve as PlacementRelTo, exposed under a different name for newer schemas at
		/// the same resource id.
		/// </summary>
		[ApexResource(320, MinSchema = IfcFileSchema.gs.IFC4X2)]
		public IfcCurve PlacementMeasuredAlong
		{
			get { return PlacementRelTo; }
		}

		[ApexResource(321)]
		public virtual IfcDistanceExpression Distance
		{
			get { return GetChild<IfcDistanceExpression>(); }
		}

		[ApexResource(322)]
		public IfcOrientationExpression Orientation
		{
			get { return GetOptionalChild<IfcOrientationExpression>(this); }
		}

		[ApexResource(323)]
		public IfcAxis2Placement3D CartesianPosition
		{
			get { return GetOptionalChild<IfcAxis2Placement3D>(this); }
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

		#region after placement is resolved

		[DontSerializeTest]
		private bool transformCalculated;
		[DontSerializeTest]
		private WideMatrix43 cumulativeTransform;

		/// <summary>
		/// Starts from identity, so without an orientation the axes stay the world axes.
		/// </summary>
		public override WideMatrix43 UncachedCumulativeTransform(RenderContext context)
		{
			WideMatrix43 tx = WideMatrix43.Identity;



			var orien = Orientation;

			if (orien != null)
			{
				tx.XDirection = orien.LateralAxisDirection.UnitDirection;
				tx.ZDirection = orien.VerticalAxisDirection.UnitDirection;
				// Completes the frame from the two given axes; Y = Z × X.
				tx.YDirection = WideVector3.Cross(in tx.ZDirection, in tx.XDirection);
			}

			// The tangent is discarded, so the axes come only from Orientation and not from the
			// curve's direction; with no Distance the translation is the zero vector.
			var dst = Distance?.Evaluate(context, PlacementRelTo, out WideVector3 tan, true) ?? default(WideVector3);

			tx.Translation = dst;

			return tx;
		}

		#endregion

	}
}

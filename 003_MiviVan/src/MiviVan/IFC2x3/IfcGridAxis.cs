using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 246<br></br>
	/// Usage: concrete<br></br>
	/// </summary>
	[ApexResource(ClassID.IfcGridAxis)]
	public class IfcGridAxis : IfcEntity
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCGRIDAXIS";

		// Fields
		private string axisTag;
		private bool sameSense;

		/// <summary>
		/// Holds the Grid which the GridAxis belongs to.
		/// </summary>

		public IfcGrid Grid
		{
			get;
			set;
		}


		// Properties
		/// <summary>
		/// Grid tag of the IfcGridAxis.
		/// </summary>
		[ApexResource(310)]
		public string AxisTag
		{
			get
			{
				return this.axisTag;
			}
		}
		/// <summary>
		/// Curve of the grid axis.
		/// </summary>
		[ApexResource(311)]
		public IfcCurve AxisCurve
		{
			get
			{
				return this.GetChild<IfcCurve>();
			}
		}
		/// <summary>
		/// Orientation of the axis, whether it be along or against the AxisCurve.
		/// TRUE indicates the axis is along the orientation of the AxisCurve; FALSE indicates its orientation is opposite to that of
		/// AxisCurve.
		/// </summary>
		[ApexResource(312)]
		public bool? SameSense
		{
			get
			{
				// The value is held as a plain bool, so this never returns null even though the
				// type is nullable.
				return new bool?(this.sameSense);
			}
		}


		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			this.axisTag = GetOptionalValue(0, "");
			// A missing same sense flag is read as false, which means the axis runs against the
			// curve.
			this.sameSense = GetValue(2, false);
			if (compress)
			{
				CompressSubNodes();
			}
		}
		/// <summary>
		/// implements Serialize for topology navigation
		/// </summary>
		/// <param name="ar"></param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.axisTag);
			ar.Serialize(ref this.sameSense);
		}

		protected override void Render(RenderContext context)
		{
			// Render writes the axis into the grid stream rather than drawing it, so whatever
			// reads that stream has to follow the same format version.
			Archive ar = context.GridSerialization;
			IfcBoundedCurve boundedCurve = this.AxisCurve as IfcBoundedCurve;
			LateGridAxis lateGridAxis = new LateGridAxis()
			{
				version = 1,
				tag = this.AxisTag
			};
			WideVector2[] pointArray = null;
			if (boundedCurve != null)
			{
				bool? sameSense = this.SameSense;
				// Points are taken only when the axis curve is a bounded curve, in the direction
				// given by same sense; any other curve leaves the list empty.
				pointArray = boundedCurve.CurvePoints2D(context, (sameSense.HasValue ? sameSense.GetValueOrDefault() : true));
			}
			if (pointArray == null)
			{
				// An empty array is written instead of null, so every axis gives a valid record
				// even when it has no points.
				pointArray = new WideVector2[0];
			}
			lateGridAxis.points = pointArray;
			lateGridAxis.Serialize(ar);
		}
	}
}

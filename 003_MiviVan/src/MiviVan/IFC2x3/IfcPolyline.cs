namespace MiviVan.IFC2x3
{
	using System;
	using System.Linq;
	using static Apex.DirectX;
	using Apex;
	using static Apex.DirectX;
	using System.Windows;

	[ApexResource(ClassID.IfcPolyline)]
	public partial class IfcPolyline : IfcBoundedCurve
	{
		public new const string TypeName = "IFCPOLYLINE";


		/// <summary>
		/// Rebuilt from the child points on each access, with no caching.
		/// </summary>
		private WideVector3[] points { get { return this.FlatChilds<IfcCartesianPoint>().Select(point => point.ToWideVector3()).ToArray(); } }
		[Apex.ApexResource(290)] public WideVector3[] PointsAsWideVector3 { get { return this.points; } }

		///<summary>
		/// Sorted list of Points used to define the Polyline. IfcPolyline is a special case of an IfcBoundedCurve and therefore defines a
		/// single segment curve, in which the series of Points is also the trimming points defining the segment. At least two points shall be
		/// given.
		///</summary>
		[Apex.ApexResource(301)] public IfcCartesianPoint[] Points { get { return this.FlatChilds<IfcCartesianPoint>().ToArray(); } }

		public override string ToString()
		{
			return base.ToString() + " (" + this.PointsAsWideVector3.Length + ")";
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
		}

		/// <summary>
		/// Takes the dimension of the first point, so this throws when the polyline has no points.
		/// </summary>
		public override int Dim { get { return this.FlatChilds<IfcCartesianPoint>().First().Dim; } }

		internal override WideVector2[] CurvePoints2D(RenderContext context, bool backwards)
		{
			// Z is dropped here, so a 3D polyline is tessellated in its XY projection.
			var pointsInQueryOrder = this.PointsAsWideVector3.Select(point => point.XY);

			if (backwards)
				pointsInQueryOrder = pointsInQueryOrder.Reverse();

			return pointsInQueryOrder.ToArray();
		}

		internal override WideVector3[] CurvePoints3D(RenderContext context, bool backwards, WideVector2? uRangeIgnored)
		{
			var pointsInQueryOrder = this.PointsAsWideVector3.Select(point => point);

			if (backwards)
				pointsInQueryOrder = pointsInQueryOrder.Reverse();

			return pointsInQueryOrder.ToArray();
		}

		internal override void AddToMesh(RenderContext context)
		{
			bool backwards = false;
			var pointsInQueryOrder = CurvePoints2D(context, backwards);
			// The contour is added to the tessellation started by the caller.
			context.DDC.dc.AddTessContour2(pointsInQueryOrder, (uint)pointsInQueryOrder.Count());
		}

		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			// Archives older than version 10 stored a point array; it is read here and discarded
			// because the points now come from child nodes.
			if (ar.Version < ApexVersion.V10)
			{
				WideVector3[] thisPoints = null;
				ar.Serialize(ref thisPoints);
			}
			// From version 7 onwards an extra byte follows, and it is read and discarded.
			if (ar.Version >= ApexVersion.V7)
			{
				byte inserted = 0;
				ar.Serialize(ref inserted);
			}
		}
	}
}

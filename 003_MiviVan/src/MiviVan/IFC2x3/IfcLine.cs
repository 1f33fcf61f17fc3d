namespace MiviVan.IFC2x3 {
	/// <summary>
	/// The IfcLine defines a curve, where the parameter value defines the curve position (i.e. the geometric shape is not defined by a basic curve function, but directly by the magnitude of the vector). The Magnitude of the referenced IfcVector.Magnitude is equivalent to the scalar factor of the IfcParameterValue. 
	/// </summary>
	[Apex.ApexResource(Apex.ClassID.IfcLine)]
	public class IfcLine : IfcCurve {
		public new const string TypeName = "IFCLINE";

		[Apex.ApexResource(310)]
		public IfcCartesianPoint Pnt => GetChild<IfcCartesianPoint>();

		[Apex.ApexResource(311)]
		public IfcVector Dir => GetChild<IfcVector>();

		public override int Dim => Pnt.Dim;

		/// <summary>
		/// Return parameter of pos on this line
		/// </summary>
		/// <param name="pos">A position in space.</param>
		/// <returns>The position's parameter in this line's parameterization</returns>
		public double PointToU(in Apex.WideVector3 pos) {
			// The plane passes through Pnt with the line direction as normal, so the signed
			// distance is the offset along the line; dividing by Magnitude turns it into the
			// parameter, e.g. distance 6 with magnitude 2 gives u = 3.
			var v = Dir.Orientation.UnitDirection;
			var l = Pnt.ToWideVector3();
			var p = new Apex.Plane(v, l);
			return p.SignedDistanceToPoint(pos) / Dir.Magnitude;
		}

		/// <summary>
		/// The points of the line at the two parameters, in the order of the curve's sense.
		/// </summary>
		public Apex.WideVector3[] PointWhereU(double[] u, bool senseAgreement) {
			var start = Pnt.ToWideVector3();
			var step = Dir.Orientation.UnitDirection * Dir.Magnitude;
			var points = new[] { start + step * u[0], start + step * u[1] };
			if (!senseAgreement)
				System.Array.Reverse(points);
			return points;
		}

		internal override void AddToMesh(Apex.RenderContext context) {
		}
	}
}

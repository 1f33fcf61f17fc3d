namespace MiviVan.IFC2x3
{
	using System;
	using System.Linq;
	using static Apex.DirectX;
	using static Apex.DirectX;
	using Apex;

	[ApexResource(ClassID.IfcPolyLoop)]
	public partial class IfcPolyLoop : IfcLoop
	{
		public new const string TypeName = "IFCPOLYLOOP";

		/// <summary>
		/// Rebuilt from the child points on every access, so GetLoopPoints hands back a fresh array
		/// that callers may reverse.
		/// </summary>
		private WideVector3[] points { get { return this.FlatChilds<IfcCartesianPoint>().Select(point => point.ToWideVector3()).ToArray(); } }
		[Apex.ApexResource(291)] public WideVector3[] Points { get { return this.points; } }

		///<summary>
		/// An ordered list of Points to define the Polygon. See IfcCartesianPoint.
		/// NOTE 1 For an informal proposition about the compatibility of adjacent
		/// Polygons see IfcFace.
		/// NOTE 2 This coordinate list is only used to Define the PolyLoop. By definition
		/// the PolyLoop is closed. (So that the Last coordinate in the chain
		/// closes it, if this last coordinate is NOT THE SAME as the first
		/// coordinate). Therefore the closing segment is the one which would be
		/// intended to close the Polygon.
		/// For example the four corners of a square will be given in the standard order 1 2 3 4.
		///</summary>
		[Apex.ApexResource(301)] public IfcCartesianPoint[] Polygon { get { return this.FlatChilds<IfcCartesianPoint>().ToArray(); } }

		private static Type[] parentTypes = new Type[] { typeof(IfcFaceBound) };
		public override Type[] ParentTypes { get { return parentTypes; } }
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
        }

		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			// Archives older than version 10 held a point array; it is read and discarded.
			if (ar.Version < ApexVersion.V10)
			{
				WideVector3[] thisPoints = null;
				ar.Serialize(ref thisPoints);
			}
		}

		public override WideVector3[] GetLoopPoints(RenderContext context)
		{
			return this.points;
		}
	}
}

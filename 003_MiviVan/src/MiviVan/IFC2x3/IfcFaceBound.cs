namespace MiviVan.IFC2x3
{
	using System;
	using System.Linq;
	using static Apex.DirectX;
	using static Apex.DirectX;
	using Apex;
	using System.ServiceModel.Channels;

	[ApexResource(ClassID.IfcFaceBound)]
	public partial class IfcFaceBound : IfcTopologicalRepresentationItem
	{
		public new const string TypeName = "IFCFACEBOUND";

		private bool orientation;

		///<summary>
		/// Defines the outer topological boundary (loop) of the face and its orientation.
		///</summary>
		[Apex.ApexResource(301)] public IfcLoop Bound { get { return IfcNode.GetChild<IfcLoop>(this); } }


		///<summary>
		/// Indicates whether the orientation of the loop matches theided orientation of the face
		/// (TRUE), or the loop orientation reverses the sense of FALSE) the face direction.
		///</summary>
		[Apex.ApexResource(302)] public bool Orientation { get { return orientation; } set { orientation = value; } }

		private static Type[] parentTypes = new Type[] { typeof(IfcFace) };
		public override Type[] ParentTypes { get { return parentTypes; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Orientation is read from attribute 1 and defaults to false when absent.
            orientation = IfcNode.GetValue(this, 1, false);

            // Every IfcFaceBound is involved in exactly one nodes inheritance chain (excluding children: Bound),
			// and so can be compressed.
			IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref orientation);
		}

		/// <summary>
		/// Newell's method is order-dependent, so reversing the loop negates the normal. A
		/// degenerate loop yields a zero vector, and normalising that gives NaN.
		/// </summary>
		public static WideVector3 UnitNormal(WideVector3[] vertices)
		{
			var normal = new WideVector3(0.0, 0.0, 0.0);
			int vertexCount = vertices.Length;
			int j = vertexCount - 1;

			for (int i = 0; i < vertexCount; ++i)
			{
				normal.X += (vertices[j].Y - vertices[i].Y) * (vertices[i].Z + vertices[j].Z);
				normal.Y += (vertices[j].Z - vertices[i].Z) * (vertices[i].X + vertices[j].X);
				normal.Z += (vertices[j].X - vertices[i].X) * (vertices[i].Y + vertices[j].Y);
				j = i;
			}

			return normal.Normalized;
		}

		internal int AddFlatGeometry(RenderContext context, WideVector3[] points = null, bool? replaceFlipLogic = default)
		{
			if (points == null)
				points = Bound.GetLoopPoints(context);
			var count = points.Length;

			if (replaceFlipLogic == null)
			{
				// With no override, Orientation decides whether the loop is reversed; otherwise
				// true reverses it and false keeps it as given.
				if (!Orientation) Array.Reverse(points);
			}
			else
			{
				if(replaceFlipLogic == true)
				Array.Reverse(points);
			}

			// Degenerate loops, whose normal is NaN, are skipped and report 0 vertices.
			if (double.IsNaN(UnitNormal(points).X))
				return 0;

			context.DDC.dc.AddTessContour3(points, (uint)count);

			return count;
		}

		internal WideVector3 GetNormal(RenderContext context)
		{
			var normal = UnitNormal(Bound.GetLoopPoints(context));
			// With Orientation false the loop is reversed in sense, so the normal is negated.
			if (Orientation == false)
				normal = -normal;
			return normal;
		}
	}
}

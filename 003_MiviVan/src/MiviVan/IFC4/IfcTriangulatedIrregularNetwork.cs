/*
 * Builds triangles for an irregular network mesh, skipping any triangle whose flag is negative.
 * Vertices come from Coordinates, optionally through pnIndex, with every index clamped into range
 * instead of rejected.
 */
using System;

using Apex;

namespace MiviVan.IFC4 {
	using DN = IfcNode;


	

	// Geometry - triangulation
	
	/// <summary>IFCTRIANGULATEDIRREGULARNETWORK</summary>
	[ApexResource(ClassID.IfcTriangulatedIrregularNetwork)]
	public class IfcTriangulatedIrregularNetwork : IfcTriangulatedFaceSet {
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCTRIANGULATEDIRREGULARNETWORK";
		
		/// <summary>IFCTRIANGULATEDIRREGULARNETWORK.Flags : LIST [1:?] OF INTEGER</summary>
		[ApexResource(330)]
		public int[] Flags { get { return DN.GetIntList(this, 5); } }


		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
		}

		public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context) {
			var faces = new Geometry();
			if (Coordinates == null)
				return faces;

			// Without triangle indices the base face-set builder handles the mesh.
			if (CoordIndex == null)
				return base.BuildFaceList(representationDiffuse, scaleGuideline, context);
			var diffuse = DiffuseOr(representationDiffuse);
			var Flags = this.Flags;
			var buffer = Coordinates.ToWideVector3Array();
			int v = buffer.Length;
			// Indices are 1-based; n bounds them by the pnIndex length when present, else by the
			// vertex count.
			int n = pnIndex?.Length ?? v;
			for (int numCoordIndex = CoordIndex.Length, i = 0; i < numCoordIndex; i++) {
				// Triangles past the end of Flags are always drawn.
				if (i >= Flags.Length || Flags[i] >= 0) {
					var fig = CoordIndex[i];
					// Example: 4 vertices, no pnIndex, indices (0, 2, 9) clamp to 1, 2, 4 and
					// become 0, 1, 3.
					int ia = Math.Abs(fig[0]).Clamp(1, n) - 1;
					int ib = Math.Abs(fig[1]).Clamp(1, n) - 1;
					int ic = Math.Abs(fig[2]).Clamp(1, n) - 1;
					if (pnIndex != null) {
						ia = (Math.Abs(pnIndex[ia]).Clamp(1, v) - 1).Clamp(0, v - 1);
						ib = (Math.Abs(pnIndex[ib]).Clamp(1, v) - 1).Clamp(0, v - 1);
						ic = (Math.Abs(pnIndex[ic]).Clamp(1, v) - 1).Clamp(0, v - 1);
					}
					uint d = this.IndexedColourMap?.Colour(i) ?? diffuse;
					// Vertices are passed as b, a, c, swapping the first two of the stored order.
					faces.Add(new Geometry.LoopyFace(buffer[ib], buffer[ia], buffer[ic], d));
				}
			}
			return faces;
		}
		
	}
}

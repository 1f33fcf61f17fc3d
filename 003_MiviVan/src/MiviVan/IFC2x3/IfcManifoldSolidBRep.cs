using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviVan.IFC2x3 {
	/// <summary>
	/// A manifold solid is a connected closed volume. It is typically boundary represented and is topologically well-defined.
	/// </summary>
	/// <remarks>
	/// IfcManifoldSolidBrep is refined by the solid based model geometry scope entity IfcAdvanced BRep.
	/// 
	/// HISTORY New entity in IFC Release 1.0
	/// 
	/// IFC2x Edition 3 clarification: If a manifold solid should have inner voids, that must be defined by an IfcAdvancedBrep.
	/// </remarks>
	[Apex.ApexResource(Apex.ClassID.IfcManifoldSolidBrep)]
	public class IfcManifoldSolidBrep : IfcSolidModel {
		public new const string TypeName = "IFCMANIFOLDSOLIDBREP";
		/// <summary>
		/// The outer boundary of a manifold solid is a closed shell represented by the outer attribute of type IfcClosedShell, which in turn is a subtype of IfcConnectedFaceSet. The closed shell has to be composed at least of an array of faces identified in a list of face data tuples (vertices with number identifiers); these faces are also considered to model the surface of the solid by the inherited meaning of IfcConnectedFaceSet. Following the base rule Closed_Shell_Is_Closed all faces are joint together such that every edge has two reversed uses of that edge. Therefore, the Outer closed shell has a well-defined interior space of the manifold solid. IfcManifoldSolidBrep does not have inner boundaries. Inner boundaries can be represented with the subtype IfcBooleanResult and its operator type DIFFERENCE. If a manifold solid should have inner voids, it has to be defined using a communication layer IfcAdvancedBrep for instance.
		/// </summary>
		[Apex.ApexResource(342)]
		public IfcClosedShell Outer {
			get {
				// Throws if no closed shell child exists.
				return GetChilds<IfcClosedShell>().First();
			}
		}

		public virtual IEnumerable<IfcConnectedFaceSet> FaceSets =>
			new[] { Outer };

		protected override void Render(Apex.RenderContext context) {
		}

		public static Apex.Geometry IndsVertsFaceColoursToGeometry(IList<uint> inds, IList<Apex.WideVector3> verts, IList<uint> faceCols = null) {
			if (inds == null || verts == null)
				return null;
			// A trailing partial triple in inds is ignored.
			var faceCount = inds.Count / 3;
			var vertCount = verts.Count;
			// Colours are per triangle, including deleted ones, so counts must match exactly.
			if (faceCols != null && faceCount != faceCols.Count)
				return null;
			var f = new Apex.Geometry();
			int i = 0;
			for (int c = 0; c < faceCount; c++) {
				var v0 = inds[i++];
				var v1 = inds[i++];
				var v2 = inds[i++];
				// A first index of uint.MaxValue marks a triangle removed by
				// RemoveJunkFromManifold.
				if (v0 == uint.MaxValue)
					continue; // deleted
				// Any bad index aborts the whole conversion rather than dropping one face.
				if (v0 >= vertCount || v1 >= vertCount || v2 >= vertCount)
					return null; // out of range
				var p0 = verts[(int)v0];
				var p1 = verts[(int)v1];
				var p2 = verts[(int)v2];
				var cl = (faceCols != null) ? faceCols[c] : uint.MaxValue;
				var lf = new Apex.Geometry.LoopyFace(p0, p1, p2, cl);
				f.Add(lf);
			}
			return f;
		}

		public override Apex.Geometry BuildFaceList(uint representationDiffuse, Apex.RenderContext context) {
			var allFaces = IfcFaceBasedSurfaceModel.BuildFaceList(FaceSets, context, DiffuseOr(representationDiffuse));

			var bounds = allFaces.BoundingBox;
			var center = bounds.Mid;
			var area = allFaces.VolumeConvergingAt(center);
			// A negative volume about the box centre means the faces point inwards, so all are
			// flipped to face outwards before the final reversal.
			if (area < 0) {
				foreach (var f in allFaces) {
					f.Reverse();
				}
			}
			allFaces.ReverseFacesAndSmoothingGroups();
			allFaces.EndSmoothingGroup();
			return allFaces;
		}

		public static Apex.Geometry RemoveJunkFromManifold(Apex.Geometry faces) {
			void _conditionallyAddToQueue(List<uint> inds, IfcPreAndPostStats.EdgeMesh p, Queue<int> q, int iTri) {
				var i = iTri * 3;
				var iVert = inds[i];
				if (iVert == uint.MaxValue) // skip deleted triangle
					return;
				var j = iVert;
				var k = inds[i + 1];
				var m = inds[i + 2];
				// A triangle with any edge shared by fewer than two faces is on an open border and
				// is queued for removal.
				if (p.CountFacesOfBidirectionalEdge((int)j, (int)k) < 2) {
					q.Enqueue(iTri);
					return;
				}

				if (p.CountFacesOfBidirectionalEdge((int)k, (int)m) < 2) {
					q.Enqueue(iTri);
					return;
				}

				if (p.CountFacesOfBidirectionalEdge((int)m, (int)j) < 2) {
					q.Enqueue(iTri);
				}
			}

			// Objects are triangle meshes that have additional properties, and they emit triangle soup, so we'll make use of that property.
			var mFaces = new Apex.MeshEmitter(true);
			faces.Emit(mFaces);
			mFaces.GenerateCompactedLists(out var inds, out var verts, out var colors);

			// Sort out any weirdness in the source data (such as coalesced vertices and unused vertices):
			IfcPreAndPostStats.SanitizeGeometry(ref inds, verts, null, true, new Apex.StatsOptions(), ref colors);

			// Build destination edge mesh
			var pMesh = new IfcPreAndPostStats.EdgeMesh(inds, verts.Count, bidirectional: true);

			// Set up processing queue
			var todo = new Queue<int>();

			// Initial pass:
			var nfaces = inds.Count / 3;
			// Seeds the queue with every triangle already on a border.
			for (int i = 0; i < nfaces; i++)
				_conditionallyAddToQueue(inds, pMesh, todo, i);

			while (todo.Any()) {
				List<int> otherFaces;
				var iRemoveTri = todo.Dequeue();
				void _separateFace(uint a, uint b) {
					var p0 = pMesh.ExtractEdge((int)a, (int)b);
					if (p0 != null) {
						// Detaching the removed triangle can leave neighbours on a new border, so
						// they are collected for a recheck.
						p0.RemoveFace(iRemoveTri);
						otherFaces.AddRange(p0.Faces);
					}

					var p1 = pMesh.ExtractEdge((int)b, (int)a); // Do it in the non-original direction in case the face is reversed too.
					if (p1 != null) {
						p1.RemoveFace(iRemoveTri);
						otherFaces.AddRange(p1.Faces);
					}
				}

				var i = iRemoveTri * 3;
				var iVert = inds[i];
				// A triangle can be queued more than once; later copies find it already deleted.
				if (iVert == uint.MaxValue) { // skip deleted triangle
					continue;
				}
				var j = iVert;
				var k = inds[i + 1];
				var m = inds[i + 2];
				otherFaces = new List<int>();
				_separateFace(j, k);
				_separateFace(k, m);
				_separateFace(m, j);
				// Removal peels the open region away triangle by triangle until only edges with
				// two or more faces remain.
				foreach (var t in otherFaces) {
					_conditionallyAddToQueue(inds, pMesh, todo, t);
				}

				// Set to deleted triangle
				inds[i++] = uint.MaxValue;
				inds[i++] = uint.MaxValue;
				inds[i] = uint.MaxValue;
			}
			// Generate Apex.Geometry from inds, verts, colors.
			faces = IndsVertsFaceColoursToGeometry(inds, verts, colors);
			return faces;
		}
	}
}

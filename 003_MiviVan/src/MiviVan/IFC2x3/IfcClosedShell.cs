namespace MiviVan.IFC2x3 {
	/// <summary>
	/// A simple face set considered to be closed and therefore bounds a volume.
	/// </summary>
	/// <remarks>
	/// IfcClosedShell is refined by the shell based surface model entity IfcFaceBasedSurfaceModel and the structural member representation entity IfcStructuralSurfaceMember. It is also used as the outer boundary of a manifold solid surface model IfcManifoldSolidBrep.
	/// 
	/// HISTORY: New entity in IFC2x Edition 3
	/// 
	/// NOTE Informative text from the EXPRESS definition
	/// 
	/// A closed shell defines an oriented, closed, 2-manifold topological surface which has a boundary of no face edges.
	/// 
	/// The Euler-Poincaré formula for polyhedra states that for a single manifold polyhedron with F faces, E edges and V vertices
	/// 
	///    V-E+F = 2-2G,
	/// 
	/// were G is the genus of the polyhedron.
	/// 
	/// The All_Edges_Shared rule constrains the database such that every edge has two reversed uses. This means that each edge has both its forward and reversed uses. It is encoded as a WHERE rule for the polyhedron entity.
	/// </remarks>
	[Apex.ApexResource(Apex.ClassID.IfcClosedShell)]
	public class IfcClosedShell : IfcConnectedFaceSet {
		public new const string TypeName = "IFCCLOSEDSHELL";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = false) {
			base.AssignAttributes(parent, context, false);

			// Unlike the set classes, compression here runs only when the caller asks for it; the
			// base call is always made uncompressed.
			if (compress)
				CompressSubNodes();
		}
	}
}

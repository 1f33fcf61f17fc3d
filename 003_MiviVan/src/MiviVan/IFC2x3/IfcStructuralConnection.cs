using System.ServiceModel;
using System.Runtime.Serialization.Json;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The IfcStructuralConnection defines the connection of a structural member to one or more other structural members. The connection links one or more structural items. A structural point connection defines a joint between elements and a structural curve connection defines a continuous connection (e.g. nodal connection of 1D elements) or an interface (e.g. 2D edge connection).
	/// </summary>
	public abstract class IfcStructuralConnection : IfcStructuralItem, IStructuralAnalysisDomain
	{
		/// <summary>
		/// Reference to the boundary condition applied to the structural connection.
		/// The boundary condition can either be set to the structural point connection
		/// or to the structural curve connection. The boundary condition is
		/// indicated by the inverse relationship from IfcBoundaryCondition definition.
		/// Note that a boundary condition that governs the relationship between
		/// multiple items and an environment needs to be assigned to each relevant
		/// IfcStructuralConnection independently.
		/// </summary>
		[Apex.ApexResource(330)] public IfcBoundaryCondition AppliedCondition => IfcNode.GetOptionalChild<IfcBoundaryCondition>(this);

		/// <summary>
		/// Adds no attributes of its own, and the applied condition is reached as an optional child
		/// node.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
		}

		/// <summary>
		/// Adds nothing to the archive beyond the base data.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}
	}
}

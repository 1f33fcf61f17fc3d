/*
 * Topological edge between the vertices in child slots 0 and 1. It gives the endpoints as a line
 * and as an ordered pair of positions. Both read the positions through IfcVertexPoint, and
 * GetPoints is virtual, so derived edges can return other points.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcEdge4)]
	public class IfcEdge : IfcTopologicalRepresentationItem
	{
		public const string TypeName = "IFCEDGE";

		[ApexResource(310)]
		public IfcVertex EdgeStart => GetChild<IfcVertex>(this, 0);
		[ApexResource(311)]
		public IfcVertex EdgeEnd => GetChild<IfcVertex>(this, 1);

		/// <summary>
		/// Both vertices must be IfcVertexPoint instances for their positions to be read.
		/// </summary>
		public WideLine3 EdgeAsWideLine3 => new WideLine3
		{
			Start = (EdgeStart as IfcVertexPoint).Position,
			End = (EdgeEnd as IfcVertexPoint).Position
		};

		/// <summary>
		/// With sameSense false the pair is swapped, so an edge from A to B yields [B, A].
		/// </summary>
		public virtual WideVector3[] GetPoints(RenderContext context, bool sameSense)
		{
			var start = sameSense ? EdgeStart : EdgeEnd;
			var end = sameSense ? EdgeEnd : EdgeStart;
			return new[] { (start as IfcVertexPoint).Position, (end as IfcVertexPoint).Position };
		}						  

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if(compress)
				CompressSubNodes(this);
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}

	}
}

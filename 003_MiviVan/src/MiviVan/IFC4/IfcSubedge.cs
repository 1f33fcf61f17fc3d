/*
 * An edge that refers to a parent edge; it adds no attributes of its own and passes loading and
 * serialization to the base.
 */
using Apex;



namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcSubedge4)]
	public class IfcSubedge : IfcEdge
	{
		public new const string TypeName = "IFCSUBEDGE";

		// associated instances
		[ApexResource(320)]
		public IfcEdge ParentEdge { get { return GetChild<IfcEdge>(this); } }

		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			
			if (compress)
				CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}

	}
}

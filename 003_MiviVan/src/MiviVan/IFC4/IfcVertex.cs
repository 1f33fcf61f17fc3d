/*
 * Topological vertex with no geometry of its own: it compresses child nodes when asked, and
 * reading Position throws unless a derived vertex overrides it.
 */
using Apex;

using System;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcVertex4)]
	public class IfcVertex : IfcTopologicalRepresentationItem
	{
		public const string TypeName = "IFCVERTEX";

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if(compress)
				CompressSubNodes(this);
		}
		public virtual WideVector3 Position => throw new NotImplementedException();

	}
}


/*
 * A relationship that ties one positioning element to products, with both ends read from the
 * node's children on each access rather than stored. RelatedProducts drops the first flattened
 * IfcProduct child, treating it as the relating element.
 */
using Apex;
using System.Linq;

namespace MiviVan.IFC4 {
	using DN = IfcNode;



	
	// Rel extension
	/// <summary>IFCRELPOSITIONS</summary>
	[ApexResource(ClassID.IfcRelPositions)]
	public class IfcRelPositions : IfcRelConnects {
		
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCRELPOSITIONS";
	
		/// <summary>IFCRELPOSITIONS.RelatingPositioningElement : SET [1:?] OF IfcPositioningElement</summary>
		[ApexResource(320)]
		public IfcPositioningElement RelatingPositioningElement { get { return DN.GetChilds<IfcPositioningElement>(this).First(); } }

		/// <summary>IFCRELPOSITIONS.RelatedProducts : SET [1:?] OF IfcProduct</summary>
		[ApexResource(325)]
		public IfcProduct[] RelatedProducts { get { return this.FlatChilds<IfcProduct>().Skip(1).ToArray(); } }

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			if (compress)
				DN.CompressSubNodes(this);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
		}
		public override string ToString() {
			// First() throws when no positioning element child exists, so the ?. only covers a
			// null element.
			return base.ToString() + " for " + RelatingPositioningElement?.ToString();
		}
	}
}

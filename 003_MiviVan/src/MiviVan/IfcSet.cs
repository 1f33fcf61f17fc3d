/*
 * Abstract IFC set type that exposes its child nodes as its values.
 */
using Apex;

namespace MiviVan {
	[ApexResource(ClassID.IfcSet)]
	public abstract class IfcSet : IfcDefinedType {

		public IfcNode[] Values {
			get {
				return GetChilds<IfcNode>(this);
			}
		}
	}
}


using Apex;

namespace MiviVan.IFC4 {
	using DN = IfcNode;

	/// <summary>IFCDEEPFOUNDATION</summary>
	[ApexResource(ClassID.IfcDeepFoundation)]
	public class IfcDeepFoundation : IfcBuildingElement {
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCDEEPFOUNDATION";
	}

	/// <summary>IFCDEEPFOUNDATIONTYPE</summary>
	[ApexResource(ClassID.IfcDeepFoundationType)]
	public class IfcDeepFoundationType : IfcBuildingElementType {
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCDEEPFOUNDATIONTYPE";
	}
}

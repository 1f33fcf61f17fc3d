/*
 * Declares the IFC box alignment as a label-valued type with its Apex class ID.
 */
using Apex;

namespace MiviVan {
	[ApexResource(ClassID.IfcBoxAlignment)]
	public class IfcBoxAlignment : IfcLabel {

		new public const string TypeName = "IFCBOXALIGNMENT";

	}
}

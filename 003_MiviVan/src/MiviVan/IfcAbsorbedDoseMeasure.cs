/*
 * Declares the IFC absorbed dose measure as a real-valued type with its Apex class ID.
 */
using Apex;

namespace MiviVan {
	[ApexResource(ClassID.IfcAbsorbedDoseMeasure)]
	public class IfcAbsorbedDoseMeasure : IfcReal {

		new public const string TypeName = "IFCABSORBEDDOSEMEASURE";
	}
}

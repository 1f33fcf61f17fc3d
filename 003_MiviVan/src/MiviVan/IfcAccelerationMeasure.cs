/*
 * Declares the IFC acceleration measure as a real-valued type with its Apex class ID.
 */
using Apex;

namespace MiviVan {
	[ApexResource(ClassID.IfcAccelerationMeasure)]
	public class IfcAccelerationMeasure : IfcReal {

		new public const string TypeName = "IFCACCELERATIONMEASURE";
	}
}

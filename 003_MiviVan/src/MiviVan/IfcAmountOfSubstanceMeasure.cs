/*
 * Declares the IFC amount of substance measure as a real-valued type with its Apex class ID.
 */
using Apex;

namespace MiviVan {
	[ApexResource(ClassID.IfcAmountOfSubstanceMeasure)]
	public class IfcAmountOfSubstanceMeasure : IfcReal {

		new public const string TypeName = "IFCAMOUNTOFSUBSTANCEMEASURE";
	}
}

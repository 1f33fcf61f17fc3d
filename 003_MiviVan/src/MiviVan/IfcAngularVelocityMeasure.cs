/*
 * Declares the IFC angular velocity measure as a real-valued type with its Apex class ID.
 */
using Apex;

namespace MiviVan {
	[ApexResource(ClassID.IfcAngularVelocityMeasure)]
	public class IfcAngularVelocityMeasure : IfcReal {

		new public const string TypeName = "IFCANGULARVELOCITYMEASURE";
	}
}

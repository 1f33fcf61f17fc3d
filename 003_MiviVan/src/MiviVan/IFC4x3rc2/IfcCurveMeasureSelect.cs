/*
 * An empty select type registered under its class ID, with no members of its own.
 */
using Apex;
using MiviVan.IFC4;
namespace MiviVan.IFC4x3rc2 {
	[ApexResource(ClassID.IfcCurveMeasureSelect_4x3rc2)]
	public class IfcCurveMeasureSelect : IfcSelect {
	}
}

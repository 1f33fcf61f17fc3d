/*
 * Empty IfcSelect subtype registered under its ApexResource class ID.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcPresentationStyleSelect4)]
	public class IfcPresentationStyleSelect : IfcSelect
	{
	}
}

/*
 * Empty IfcSelect subtype registered under its ApexResource class ID.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcDefinitionSelect4)]
	public class IfcDefinitionSelect : IfcSelect
	{
	}
}

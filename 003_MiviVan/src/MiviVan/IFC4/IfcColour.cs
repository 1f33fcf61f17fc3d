/*
 * Empty IfcSelect subtype registered under its ApexResource class ID.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcColour4)]
	public class IfcColour : IfcSelect
	{
	}
}

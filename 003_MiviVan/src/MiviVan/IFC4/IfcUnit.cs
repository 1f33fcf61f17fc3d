/*
 * Empty IfcSelect subtype for units that also implements IIfcUnit.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcUnit4)]
	public class IfcUnit : IfcSelect, IIfcUnit
	{
	}
}

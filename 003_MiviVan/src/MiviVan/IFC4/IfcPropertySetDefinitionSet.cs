/*
 * IfcSet subtype registered under its class ID, with a type name constant.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcPropertySetDefinitionSet)]
	public class IfcPropertySetDefinitionSet : IfcSet
	{
		public const string TypeName = "IFCPROPERTYSETDEFINITIONSET";
	}
}

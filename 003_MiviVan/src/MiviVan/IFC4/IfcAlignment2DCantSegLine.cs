/*
 * Marks a cant segment as a straight line; it adds no attributes to what its base class reads and
 * serializes.
 */
using Apex;
namespace MiviVan.IFC4
{
	//IfcAlignment2DCantSegLine
	
	[ApexResource(ClassID.IfcAlignment2DCantSegLine)]
	public class IfcAlignment2DCantSegLine : IfcAlignment2DCantSegment
	{
		#region Declarations
		public const string TypeName = "IFCALIGNMENT2DCANTSEGLINE";  // IFC type name
		#endregion
	}
}

/*
 * Abstract base for lateral inclination items; it adds only its IFC type name to
 * IfcGeometricRepresentationItem.
 */
using Apex;
namespace MiviVan.IFC4
{
	//IfcAxisLateralInclination
	
	[ApexResource(ClassID.IfcAxisLateralInclination)]
	public abstract class IfcAxisLateralInclination : IfcGeometricRepresentationItem
	{
		#region Declarations
		public const string TypeName = "IFCAXISLATERALINCLINATION";  // IFC type name
		#endregion
	}
}

/*
 * Railway facility class that adds only its IFC type name.
 */
using Apex;
namespace MiviVan.IFC4
{
	//IfcRailway
	
	[ApexResource(ClassID.IfcRailway)]
	public class IfcRailway : IfcFacility, IRailDomain
	{
		#region Declarations
		public const string TypeName = "IFCRAILWAY";  // IFC type name
		#endregion
	}
}

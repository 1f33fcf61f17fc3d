/*
 * Kerb type whose Mountable flag is read from slot 9 on every access; with no field to hold it,
 * this class has no Serialize override.
 */
using Apex;
namespace MiviVan.IFC4
{
	//IfcKerbType
	
	[ApexResource(ClassID.IfcKerbType)]
	public class IfcKerbType : IfcBuiltElementType, IRoadDomain
	{
		#region Declarations
		public const string TypeName = "IFCKERBTYPE";  // IFC type name
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcKerbType_Mountable)]
		public bool Mountable
		{
			get
			{
				return IfcNode.GetValue(this, 9, true);
			}
		}
		#endregion
	}
}

/*
 * Kerb element whose Mountable flag is read from attribute slot 8 on every access rather than kept
 * in a field.
 */
using Apex;
namespace MiviVan.IFC4
{
	//IfcKerb
	
	[ApexResource(ClassID.IfcKerb)]
	public class IfcKerb : IfcBuiltElement, IRoadDomain
	{
		#region Declarations
		public const string TypeName = "IFCKERB";  // IFC type name
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcKerb_Mountable)]
		public bool Mountable
		{
			get
			{
				return IfcNode.GetValue(this, 8, true);
			}
		}
		#endregion
	}
}

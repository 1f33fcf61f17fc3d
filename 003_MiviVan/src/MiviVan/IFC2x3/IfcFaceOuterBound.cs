/*
 * Marks a face bound as the outer one; all behaviour comes from IfcFaceBound.
 */
namespace MiviVan.IFC2x3
{
using static Apex.DirectX;
using static Apex.DirectX;
using Apex;

	[ApexResource(ClassID.IfcFaceOuterBound)]
	public partial class IfcFaceOuterBound : IfcFaceBound
	{
		public new const string TypeName = "IFCFACEOUTERBOUND";
	}
}

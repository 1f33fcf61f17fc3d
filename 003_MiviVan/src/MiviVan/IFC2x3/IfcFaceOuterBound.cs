namespace MiviVan.IFC2x3
{
using Apex.DirectX;
using DirectX;
using Apex.Serialisation;
using Apex;
using Apex.Steps;

	[ApexResource(ClassID.IfcFaceOuterBound)]
	public partial class IfcFaceOuterBound : IfcFaceBound
	{
		/// <summary>
		/// Adds nothing beyond the type name, so it behaves exactly like IfcFaceBound.
		/// </summary>
		public new const string TypeName = "IFCFACEOUTERBOUND";
	}
}

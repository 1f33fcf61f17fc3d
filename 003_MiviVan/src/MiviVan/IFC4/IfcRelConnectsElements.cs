/*
 * Connection between two elements: the relating and related elements are the first and second
 * IfcElement children and the optional geometry is another child, so only base fields are
 * archived.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelConnectsElements4)]
	public class IfcRelConnectsElements : IfcRelConnects
	{
		public const string TypeName = "IFCRELCONNECTSELEMENTS";

		#region Attributes
		[ApexResource(320)]
		public MiviVan.IFC4.IfcConnectionGeometry ConnectionGeometry => GetOptionalChild<MiviVan.IFC4.IfcConnectionGeometry>(this);
		[ApexResource(321)]
		public MiviVan.IFC4.IfcElement RelatingElement => GetChild<MiviVan.IFC4.IfcElement>(this, 0);
		[ApexResource(322)]
		public MiviVan.IFC4.IfcElement RelatedElement => GetChild<MiviVan.IFC4.IfcElement>(this, 1);
		#endregion

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			if(compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
		#endregion
	}
}

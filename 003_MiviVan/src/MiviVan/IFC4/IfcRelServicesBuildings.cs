/*
 * Ties a system to the buildings it serves; both come from child nodes, so nothing beyond the base
 * fields is archived.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelServicesBuildings4)]
	public class IfcRelServicesBuildings : IfcRelConnects
	{
		public const string TypeName = "IFCRELSERVICESBUILDINGS";
		#region Attributes
		[ApexResource(320)]
		public IfcSystem RelatingSystem => GetChild<IfcSystem>(this);
		[ApexResource(321)]
		public IfcSpatialElement[] RelatedBuildings => GetChilds<IfcSpatialElement>(this);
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

/*
 * Links a port to a distribution element, both taken from child nodes, so Serialize adds nothing
 * beyond the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelConnectsPortToElement4)]
	public class IfcRelConnectsPortToElement : IfcRelConnects
	{
		public const string TypeName = "IFCRELCONNECTSPORTTOELEMENT";
		#region Attributes
		[ApexResource(320)]
		public IfcPort RelatingPort => GetChild<IfcPort>(this);
		[ApexResource(321)]
		public IfcDistributionElement RelatedElement => GetChild<IfcDistributionElement>(this);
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

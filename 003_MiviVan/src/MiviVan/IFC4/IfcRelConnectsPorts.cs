/*
 * Connects two ports, taken as the first and second IfcPort children, with an optional realizing
 * element; no fields of its own are archived.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelConnectsPorts4)]
	public class IfcRelConnectsPorts : IfcRelConnects
	{
		public const string TypeName = "IFCRELCONNECTSPORTS";
		#region Attributes
		[ApexResource(320)]
		public IfcPort RelatingPort => GetChild<IfcPort>(this, 0);
		[ApexResource(321)]
		public IfcPort RelatedPort => GetChild<IfcPort>(this, 1);
		[ApexResource(322)]
		public IfcElement RealizingElement => GetOptionalChild<IfcElement>(this);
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

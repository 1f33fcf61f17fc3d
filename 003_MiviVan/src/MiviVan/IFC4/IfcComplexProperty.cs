/*
 * Reads a complex property: its usage name comes from attribute 2 and is stored, while its
 * sub-properties stay child nodes that are looked up on each access.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcComplexProperty4)]
	public class IfcComplexProperty : IfcProperty
	{
		new public const string TypeName = "IFCCOMPLEXPROPERTY";

		private string usageName;

		[ApexResource(320)]
		public string UsageName { get { return usageName; } }

		[ApexResource(321)]
		public IfcProperty[] HasProperties { get { return IfcNode.GetChilds<IfcProperty>(this); } }

		#region IfcNode
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			usageName = IfcNode.GetValue(this, 2, "");

			if (compress) IfcNode.CompressSubNodes(this);
		}
		#endregion


		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Only the usage name is written here, because the sub-properties persist as child
			// nodes.
			ar.Serialize(ref usageName);
		}
	}
}

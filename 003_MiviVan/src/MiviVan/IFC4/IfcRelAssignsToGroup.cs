/*
 * Assignment to a group; the related objects and the group come from child nodes on each access,
 * and no fields of its own are archived.
 */
using System;
using System.Linq;
using Apex;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelAssignsToGroup4)]
	public class IfcRelAssignsToGroup : IfcRelAssigns
	{
		public const string TypeName = "IFCRELASSIGNSTOGROUP";

		#region Attributes
		[ApexResource(320)]
		public override IfcObjectDefinition[] RelatedObjects 
		{
			get {
				var childs = GetChilds<IfcObjectDefinition>();
				// Every IfcObjectDefinition child except the last; for children A, B and C the
				// result is A and B.
				return childs.Take(childs.Count() - 1).ToArray();
			}
		}
		[ApexResource(330)]
		public IfcGroup RelatingGroup => GetChild<IfcGroup>(this);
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

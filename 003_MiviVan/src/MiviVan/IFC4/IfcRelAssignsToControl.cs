/*
 * Assignment to a control whose related objects and relating control are both derived from child
 * nodes, so nothing extra is archived.
 */
using System;
using System.Linq;
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelAssignsToControl4)]
	public class IfcRelAssignsToControl : IfcRelAssigns
	{
		public const string TypeName = "IFCRELASSIGNSTOCONTROL";

		#region Attributes
		[ApexResource(320)]
		public override IfcObjectDefinition[] RelatedObjects
		{
			get {
				var childs = GetChilds<IfcObjectDefinition>();
				return childs.Take(childs.Count() - 1).ToArray();
			}
		}
		[ApexResource(330)]
		public IfcControl RelatingControl => 
			GetChilds<IfcControl>().Any() ? GetChilds<IfcControl>().Last() : null;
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

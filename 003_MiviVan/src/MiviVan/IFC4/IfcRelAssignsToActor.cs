/*
 * Assignment to an actor whose RelatedObjects, RelatingActor and ActingRole are all read from
 * child nodes rather than stored fields, so Serialize adds nothing beyond the base.
 */
using System;
using System.Linq;
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelAssignsToActor4)]
	public class IfcRelAssignsToActor : IfcRelAssigns
	{
		public const string TypeName = "IFCRELASSIGNSTOACTOR";

		#region Attributes
		[ApexResource(320)]
		public override IfcObjectDefinition[] RelatedObjects 
		{
			get {
				var childs = GetChilds<IfcObjectDefinition>();
				// Drops the last IfcObjectDefinition child; with no such children, Take gets a
				// negative count and returns an empty array.
				return childs.Take(childs.Count() - 1).ToArray();
			}
		}
		[ApexResource(330)]
		public IfcActor RelatingActor => GetChild<IfcActor>(this);
		[ApexResource(331)]
		public IfcActorRole ActingRole => GetOptionalChild<IfcActorRole>(this);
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

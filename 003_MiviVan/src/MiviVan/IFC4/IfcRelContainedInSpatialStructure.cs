/*
 * Containment relation whose contained products and spatial structure are both derived from child
 * nodes; ToString appends the structure to the base text.
 */
using System;
using System.Linq;
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelContainedInSpatialStructure4)]
	public class IfcRelContainedInSpatialStructure : IfcRelConnects
	{
		public const string TypeName = "IFCRELCONTAINEDINSPATIALSTRUCTURE";
		#region Attributes
		[ApexResource(320)]
		public IfcProduct[] RelatedElements => this.FlatChilds<IfcProduct>().Reverse().Skip(1).Reverse().ToArray();
		[ApexResource(321)]
		public IfcSpatialElement RelatingStructure => GetChilds<IfcSpatialElement>().Last();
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
		public override string ToString()
		{
			return base.ToString() + " for " + RelatingStructure;
		}
		#endregion
	}
}

/*
 * Places an object at a virtual grid intersection, with an optional reference direction. Only the
 * direction select is assigned here, from attribute slot 1, after the base's attributes. The
 * location is read back as a required child through GetChild.
 */
using Newtonsoft.Json;
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcGridPlacement4)]
	public class IfcGridPlacement : IfcObjectPlacement
	{
		public const string TypeName = "IFCGRIDPLACEMENT";

		[DontSerializeTest]
		private bool transformCalculated;

		[DontSerializeTest]
		private WideMatrix43 cumulativeTransform;

		[ApexResource(310)]
		public IfcVirtualGridIntersection PlacementLocation => GetChild<IfcVirtualGridIntersection>();

		[ApexResource(311)]
		public IfcGridPlacementDirectionSelect PlacementRefDirection => GetOptionalChild<IfcGridPlacementDirectionSelect>();

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			AssignAttributes<IfcGridPlacementDirectionSelect>(1, context, compress);
			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}

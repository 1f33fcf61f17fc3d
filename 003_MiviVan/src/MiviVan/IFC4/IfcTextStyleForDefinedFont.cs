/*
 * Text style with two colour selects. Attributes 0 and 1 are both resolved as IfcColour selects,
 * and sub-nodes are compressed afterwards when asked to. Colour reads its child with the default
 * GetChild lookup, while BackgroundColour passes index 1. Serialize adds nothing beyond the base,
 * so both colours persist only as child nodes.
 */
using Apex;
using System.Runtime.CompilerServices;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcTextStyleForDefinedFont4)]
	public class IfcTextStyleForDefinedFont : IfcPresentationItem
	{
		public const string TypeName = "IFCTEXTSTYLEFORDEFINEDFONT";

		[ApexResource(310)]
		public IfcColour Colour
		{
			get
			{
				return IfcNode.GetChild<IfcColour>(this);
			}
		}

		[ApexResource(311)]
		public IfcColour BackgroundColour
		{
			get
			{
				return IfcNode.GetChild<IfcColour>(this, 1);
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcColour>(this, 0, context, compress);
			IfcSelect.AssignAttributes<IfcColour>(this, 1, context, compress);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}

/*
 * Pairs a value with a unit. AssignAttributes resolves attribute 0 as an IfcValue select and
 * attribute 1 as an IfcUnit select, then compresses sub-nodes when asked to. The two properties
 * fetch these selects back as child nodes. Serialize adds no fields, so both parts persist only as
 * children.
 */
using Apex;
using System.Runtime.CompilerServices;

namespace MiviVan.IFC4
{
	[ApexResource(Apex.ClassID.IfcMeasureWithUnit4)]
	public class IfcMeasureWithUnit : IfcEntity
	{
		public const string TypeName = "IFCMEASUREWITHUNIT";

		[ApexResource(310)]
		public IfcValue ValueComponent
		{
			get
			{
				return IfcNode.GetChild<IfcValue>(this);
			}
		}

		[ApexResource(311)]
		public IfcUnit UnitComponent
		{
			get
			{
				return IfcNode.GetChild<IfcUnit>(this);
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcValue>(this, 0, context, compress);
			IfcSelect.AssignAttributes<IfcUnit>(this, 1, context, compress);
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

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// An applied value whose impact is a cost (IFC2x3): the applied value's attributes, then the
	/// cost type and an optional condition.
	/// </summary>
	[ApexResource(ClassID.IfcCostValue)]
	public class IfcCostValue : IfcAppliedValue
	{
		public new const string TypeName = "IFCCOSTVALUE";

		private string costType;
		private string condition;

		[ApexResource(315)]
		public string CostType
		{
			get { return costType; }
		}

		[ApexResource(316)]
		public string Condition
		{
			get { return condition; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			costType = GetOptionalValue(6);
			condition = GetOptionalValue(7);
			if (compress)
				CompressSubNodes();
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref costType);
			ar.Serialize(ref condition);
		}
	}
}

using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcPropertyBoundedValue4)]
	public class IfcPropertyBoundedValue : IfcSimpleProperty
	{
		new public const string TypeName = "IFCPROPERTYBOUNDEDVALUE";

		[ApexResource(320)]
		public IfcValue UpperBoundValue { get { return IfcNode.GetOptionalChild<IfcValue>(this); } }

		[ApexResource(321)]
		public IfcValue LowerBoundValue { get { return IfcNode.GetChild<IfcValue>(this, 1); } }

		///// <summary>
		///// The units associated with the value.
		///// </summary>
		[ApexResource(322)]
		public IfcUnit Unit { get { return IfcNode.GetOptionalChild<IfcUnit>(this); } }

		[ApexResource(323)]
		public IfcValue SetPointValue { get { return IfcNode.GetChild<IfcValue>(this, 2); } }
		#region IfcNode Interface
		/// <summary>
		/// Upper, lower and set-point values are all IfcValue children of one node; each slot keeps
		/// a select (empty when unset), so the getters tell them apart by their order 0, 1 and 2.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcValue>(this, 2, context, compress);
			IfcSelect.AssignAttributes<IfcValue>(this, 3, context, compress);
			IfcSelect.AssignAttributes<IfcUnit>(this, 4, context, compress);
			IfcSelect.AssignAttributes<IfcValue>(this, 5, context, compress);

			if (compress)
				IfcNode.CompressSubNodes(this);
		}
		#endregion
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}

/*
 * Holds one nominal value with an optional unit, assigned from attributes 2 and 3 as select child
 * nodes and read back through the properties.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcPropertySingleValue4)]
	public class IfcPropertySingleValue : IfcSimpleProperty
	{
		new public const string TypeName = "IFCPROPERTYSINGLEVALUE";

		[ApexResource(320)]
		public IfcValue NominalValue { get { return IfcNode.GetOptionalChild<IfcValue>(this); } }

		[ApexResource(321)]
		public IfcUnit Unit { get { return IfcNode.GetOptionalChild<IfcUnit>(this); } }

		#region IfcNode Interface
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcValue>(this, 2, context, compress);
			IfcSelect.AssignAttributes<IfcUnit>(this, 3, context, compress);

			if (compress)
				IfcNode.CompressSubNodes(this);
		}
		#endregion
		public override void Serialize(Archive ar)
		{
			// Value and unit persist only as child nodes, so nothing is written beyond the base
			// fields.
			base.Serialize(ar);
		}
	}
}

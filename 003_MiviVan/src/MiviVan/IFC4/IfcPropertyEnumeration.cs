/*
 * Defines a named enumeration of allowed values with an optional unit. The name comes from
 * attribute 0, and the values and unit are assigned from attributes 1 and 2 as select child nodes
 * that the properties look up on each access.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResourceAttribute(ClassID.IfcPropertyEnumeration4)]
	public class IfcPropertyEnumeration : IfcPropertyAbstraction
	{
		new public const string TypeName = "IFCPROPERTYENUMERATION";
		[ApexResource(309)]
		public override string Name { get { return base.Name; } set { base.Name = value; } }
		[ApexResource(310)]
		public IfcValue[] EnumerationValues { get { return IfcNode.GetChilds<IfcValue>(this); } }
		[ApexResource(311)]
		public IfcUnit Unit { get { return IfcNode.GetOptionalChild<IfcUnit>(this); } }
		#region IfcNode Interface

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			Name = IfcNode.GetValue(this, 0, "");
			IfcSelect.AssignAttributes<IfcValue>(this, 1, context, compress);
			IfcSelect.AssignAttributes<IfcUnit>(this, 2, context, compress);

			if (compress)
				IfcNode.CompressSubNodes(this);
		}
		#endregion
		public override void Serialize(Archive ar)
		{
			// Values and unit are child nodes, so only the base fields are written.
			base.Serialize(ar);
		}
	}
}

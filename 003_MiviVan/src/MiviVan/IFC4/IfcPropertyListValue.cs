/*
 * Holds a property with a list of values and an optional unit. After the base has read the name
 * and description, the values and unit are assigned from attributes 2 and 3 as select child nodes.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcPropertyListValue4)]
	public class IfcPropertyListValue : IfcSimpleProperty
	{
		new public const string TypeName = "IFCPROPERTYLISTVALUE";
		///// <summary>
		///// The list of values.
		///// </summary>
		[ApexResource(320)]
		public IfcValue[] ListValues { get { return IfcNode.GetOptionalChilds<IfcValue>(this); } }
		///// <summary>
		///// The units associated with the value.
		///// </summary>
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
			// Nothing of its own is written, because the values and unit persist as child nodes.
			base.Serialize(ar);
		}
	}
}

/*
 * Holds a property whose value is picked from an enumeration. Attribute 2 is assigned as IfcValue
 * selects, which then live as child nodes and are read back by EnumerationValues.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcPropertyEnumeratedValue4)]
	public class IfcPropertyEnumeratedValue : IfcSimpleProperty
	{
		new public const string TypeName = "IFCPROPERTYENUMERATEDVALUE";

		[ApexResource(320)]
		public IfcValue[] EnumerationValues { get { return IfcNode.GetOptionalChilds<IfcValue>(this); } }
		[ApexResource(321)]
		public IfcPropertyEnumeration EnumerationReference { get { return IfcNode.GetOptionalChild<IfcPropertyEnumeration>(this); } }

		#region IfcNode Interface
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcValue>(this, 2, context, compress);

			if (compress)
				IfcNode.CompressSubNodes(this);
		}
		#endregion
		public override void Serialize(Archive ar)
		{
			// Values are child nodes, so nothing beyond the base fields is written.
			base.Serialize(ar);
		}
	}
}

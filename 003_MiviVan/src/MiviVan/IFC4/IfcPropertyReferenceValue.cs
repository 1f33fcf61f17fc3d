/*
 * Holds a property that points at another object. The optional usage name is read from attribute 2
 * and stored, while the referenced object is assigned from attribute 3 as a select child node.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcPropertyReferenceValue4)]
	public class IfcPropertyReferenceValue : IfcSimpleProperty
	{
		new public const string TypeName = "IFCPROPERTYREFERENCEVALUE";

		private string usageName;

		[ApexResource(320)]
		public string UsageName { get { return usageName; } }
		[ApexResource(321)]
		public IfcObjectReferenceSelect PropertyReference { get { return IfcNode.GetOptionalChild<IfcObjectReferenceSelect>(this); } }

		#region IfcNode Interface
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			usageName = IfcNode.GetOptionalValue(this, 2, "");
			IfcSelect.AssignAttributes<IfcObjectReferenceSelect>(this, 3, context, compress);

			if (compress)
				IfcNode.CompressSubNodes(this);
		}
		#endregion
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Only the usage name is a field; the reference is kept as a child node and is not
			// written here.
			ar.Serialize(ref usageName);
		}
	}
}

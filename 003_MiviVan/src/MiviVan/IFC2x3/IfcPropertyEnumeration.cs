/*
 * Describes a named enumeration of values. The name is read as a required value from position 0,
 * and positions 1 and 2 go to the select handler for the values and the unit.
 */
namespace MiviVan.IFC2x3
{
	using Apex;

	[ApexResource(ClassID.IfcPropertyEnumeration)]
	public class IfcPropertyEnumeration : IfcEntity
	{
		public const string TypeName = "IFCPROPERTYENUMERATION";

		#region Properties

		[ApexResource((ushort)309)]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		[ApexResource((ushort)310)]
		public IfcValue[] EnumerationValues
		{
			get
			{
				return IfcNode.GetChilds<IfcValue>(this);
			}
		}

		[ApexResource((ushort)311)]
		public IfcUnit Unit
		{
			get
			{
				// Uses the optional child lookup, unlike the value list, so a missing unit does
				// not have to be a child node.
				return IfcNode.GetOptionalChild<IfcUnit>(this);
			}
		}

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.Name = IfcNode.GetValue(this, 0, "");
			IfcSelect.AssignAttributes<IfcValue>(this, 1, context, compress);
			IfcSelect.AssignAttributes<IfcUnit>(this, 2, context, compress);
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			// Adds nothing to the archive beyond the base class's data.
			base.Serialize(ar);
		}
	}
}

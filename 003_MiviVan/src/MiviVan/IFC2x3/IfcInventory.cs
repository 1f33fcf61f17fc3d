/*
 * Reads an inventory into the node tree. Its type is stored as an sbyte and its two cost values as
 * fields, while jurisdiction, responsible persons and update date are fetched from child nodes.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcInventory)]
	public class IfcInventory : IfcGroup
	{
		public const string TypeName = "IFCINVENTORY";

		private sbyte inventoryType;
		[ApexResource(320)]
		public IfcInventoryTypeEnum InventoryType => (IfcInventoryTypeEnum)inventoryType;

		[ApexResource(321)]
		public IfcActorSelect Jurisdiction => GetChild<IfcActorSelect>();

		[ApexResource(322)]
		public IfcPerson[] ResponsiblePersons => GetChilds<IfcPerson>();

		[ApexResource(323)]
		public IfcCalendarDate LastUpdateDate => GetChild<IfcCalendarDate>();

		private IfcCostValue currentValue;
		[ApexResource(324)]
		public IfcCostValue CurrentValue => currentValue;

		private IfcCostValue originalValue;
		[ApexResource(325)]
		public IfcCostValue OriginalValue => originalValue;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			inventoryType = GetEnum<IfcInventoryTypeEnum>(5);
			IfcSelect.AssignAttributes<IfcActorSelect>(this, 6, context, compress);
			// Attributes 9 and 10 are optional, and the 'as' cast leaves a field null whenever the
			// returned object is not an IfcCostValue.
			currentValue = IfcNull.SetOptionalValueAsNull<IfcCostValue>(this, 9) as IfcCostValue;
			originalValue = IfcNull.SetOptionalValueAsNull<IfcCostValue>(this, 10) as IfcCostValue;

			if (compress)
			{
				CompressSubNodes();
			}
		}

		/// <summary>
		/// The type is archived directly, and from version 61 the two cost values; the other
		/// references are held as child nodes.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref inventoryType);
			// Archives at version 60 or lower hold no cost values, so nothing is read or written
			// for them and both fields are left as they are.
			if (ar.Version > 60)
			{
				ar.Serialize(ref currentValue);
				ar.Serialize(ref originalValue);
			}
		}
	}
}

/*
 * Maps an asset record onto the node tree. Only the asset ID is copied into a field and archived.
 * The cost values, actors, person and date are looked up among child nodes by type and position
 * each time their properties are read.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcAsset)]
	public class IfcAsset : IfcGroup, IFacilitiesDomain
	{
		public const string TypeName = "IFCASSET";

		private string assetID;
		[ApexResource(320)]
		public string AssetID => assetID;

		/// <summary>
		/// GetChild with no index returns the first IfcCostValue child, and CurrentValue,
		/// TotalReplacementCost and DepreciatedValue take the second, third and fourth, so the
		/// order of the children decides which value is which.
		/// </summary>
		[ApexResource(321)]
		public IfcCostValue OriginalValue => GetChild<IfcCostValue>();

		[ApexResource(322)]
		public IfcCostValue CurrentValue => GetChild<IfcCostValue>(1);

		[ApexResource(323)]
		public IfcCostValue TotalReplacementCost => GetChild<IfcCostValue>(2);

		[ApexResource(324)]
		public IfcActorSelect Owner => GetChild<IfcActorSelect>();

		[ApexResource(325)]
		public IfcActorSelect User => GetChild<IfcActorSelect>(1);

		[ApexResource(326)]
		public IfcPerson ResponsiblePerson => GetChild<IfcPerson>();

		[ApexResource(327)]
		public IfcCalendarDate IncorporationDate => GetChild<IfcCalendarDate>();

		[ApexResource(328)]
		public IfcCostValue DepreciatedValue => GetChild<IfcCostValue>(3);

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			assetID = GetValue(5);
			IfcSelect.AssignAttributes<IfcActorSelect>(this, 9, context, compress);
			IfcSelect.AssignAttributes<IfcActorSelect>(this, 10, context, compress);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref assetID);
		}
	}
}

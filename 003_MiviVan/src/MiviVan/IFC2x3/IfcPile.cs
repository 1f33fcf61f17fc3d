/*
 * Adds two enums to IfcBuildingElement: a required PredefinedType and an optional
 * ConstructionType. ConstructionType is held as a nullable sbyte, so its absence is kept through
 * parsing and archiving.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCPILE
	[ApexResource(ClassID.IfcPile)]
	public class IfcPile : IfcBuildingElement, IStructuralElementsDomain
	{
		// CONSTANTS
		public new const string TypeName = @"IFCPILE";

		// ATTRIBUTES
		private sbyte? constructionType;
		private sbyte predefinedType;

		#region Properties
		/// <summary>ATTRIBUTE 9: PredefinedType: IfcPileTypeEnum</summary>
		[ApexResource(340)]
		public IfcPileTypeEnum PredefinedType { get { return (IfcPileTypeEnum)predefinedType; } }

		/// <summary>ATTRIBUTE 10: ConstructionType: IfcPileConstructionEnum?*/p</summary>
		[ApexResource(341)]
		public IfcPileConstructionEnum? ConstructionType { get => constructionType.HasValue ? ((IfcPileConstructionEnum?)constructionType.Value) : null; }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Zero-based indices 8 and 9 are ATTRIBUTE 9 and 10. The first is required. The second
			// goes through GetOptionalEnum and may be null.
			predefinedType = GetEnum<IfcPileTypeEnum>(8);
			constructionType = GetOptionalEnum<IfcPileConstructionEnum>(9);
			if (compress) CompressSubNodes();
		}
		/// <summary>
		/// Fields are archived in read order, predefinedType then constructionType, which differs
		/// from their declaration order.
		/// </summary>
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref predefinedType); ar.Serialize(ref constructionType); }
		#endregion
	}
}

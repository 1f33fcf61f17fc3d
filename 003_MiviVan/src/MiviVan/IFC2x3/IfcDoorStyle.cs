/*
 * Adds four attributes of IFCDOORSTYLE to IfcTypeProduct: two enums for operation and construction
 * type and two booleans. All four are read from fixed zero-based indices at parse time, kept as
 * narrow fields, and archived in the order they were read.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCDOORSTYLE
	[ApexResource(ClassID.IfcDoorStyle)]
	public class IfcDoorStyle : IfcTypeProduct
	{
		// CONSTANTS
		public new const string TypeName = @"IFCDOORSTYLE";

		// ATTRIBUTES
		private bool parameterTakesPrecedence;
		private bool sizeable;
		private sbyte operationType;
		private sbyte constructionType;

		#region Properties
		/// <summary>ATTRIBUTE 9: OperationType: IfcDoorStyleOperationEnum</summary>
		[ApexResource(330)]
		public IfcDoorStyleOperationEnum OperationType { get { return (IfcDoorStyleOperationEnum)operationType; } }

		/// <summary>ATTRIBUTE 10: ConstructionType: IfcDoorStyleConstructionEnum</summary>
		[ApexResource(331)]
		public IfcDoorStyleConstructionEnum ConstructionType { get { return (IfcDoorStyleConstructionEnum)constructionType; } }

		/// <summary>ATTRIBUTE 11: ParameterTakesPrecedence: BOOLEAN</summary>
		[ApexResource(332)]
		public bool ParameterTakesPrecedence { get { return parameterTakesPrecedence; } }

		/// <summary>ATTRIBUTE 12: Sizeable: BOOLEAN</summary>
		[ApexResource(333)]
		public bool Sizeable { get { return sizeable; } }

		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Indices 8 and 9 are ATTRIBUTE 9 and 10. The enums are stored as sbyte and cast back
			// in the getters.
			operationType = GetEnum<IfcDoorStyleOperationEnum>(8);
			constructionType = GetEnum<IfcDoorStyleConstructionEnum>(9);
			// The booleans at indices 10 and 11 are read through GetValue with false as the
			// fallback argument.
			parameterTakesPrecedence = GetValue(10, false);
			sizeable = GetValue(11, false);
			if (compress) CompressSubNodes();
		}
		/// <summary>
		/// Fields are archived in read order, not in declaration order: operationType,
		/// constructionType, parameterTakesPrecedence, sizeable. This sequence is the archived
		/// layout, so it must stay fixed.
		/// </summary>
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref operationType); ar.Serialize(ref constructionType); ar.Serialize(ref parameterTakesPrecedence); ar.Serialize(ref sizeable); }
		#endregion
	}
}

/*
 * Adds the occupant PredefinedType to IfcActor. The enum is read at parse time, stored as sbyte,
 * and archived after the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCOCCUPANT
	[ApexResource(ClassID.IfcOccupant)]
	public class IfcOccupant : IfcActor, IFacilitiesDomain
	{
		// CONSTANTS
		public new const string TypeName = @"IFCOCCUPANT";

		// ATTRIBUTES
		private sbyte predefinedType;

		#region Properties
		/// <summary>ATTRIBUTE 7: PredefinedType: IfcOccupantTypeEnum</summary>
		[ApexResource(330)]
		public IfcOccupantTypeEnum PredefinedType { get { return (IfcOccupantTypeEnum)predefinedType; } }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Zero-based index 6 is ATTRIBUTE 7. GetEnum treats the value as required, unlike the
			// GetOptionalEnum reads elsewhere.
			predefinedType = GetEnum<IfcOccupantTypeEnum>(6);
			if (compress) CompressSubNodes();
		}
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref predefinedType); }
		#endregion
	}
}

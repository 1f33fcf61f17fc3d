/*
 * Occupant actor that also implements IFacilitiesDomain and adds an optional predefined type from
 * attribute index 6, held as a nullable sbyte so null means absent and archived after the base
 * fields.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcOccupant4)]
	public class @IfcOccupant : @IfcActor, @IFacilitiesDomain
	{
		public new const string TypeName = "IFCOCCUPANT";

		sbyte? m_PredefinedType;

		[ApexResource(340)]	// attrIfcOccupant__PredefinedType
		public IfcOccupantTypeEnum? PredefinedType { get { return (IfcOccupantTypeEnum?)m_PredefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_PredefinedType = GetOptionalEnum<IfcOccupantTypeEnum>(6);

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref m_PredefinedType);
		}
	}
}

/*
 * Holds an actuator entity whose optional predefined type is read from attribute index 8 and
 * archived after the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcActuator4)]
	public class IfcActuator : IfcDistributionControlElement, IBuildingControlsDomain
	{
		public const string TypeName = "IFCACTUATOR";

		#region Attributes
		[ApexResource(350)]
		public IfcActuatorTypeEnum? PredefinedType => (IfcActuatorTypeEnum?)predefinedType;
		#endregion

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Base compression is held off so the sub nodes stay readable for index 8; compression
			// then runs once below, if it was requested.
			base.AssignAttributes(parent, context, compress: false);
			predefinedType = GetOptionalEnum<IfcActuatorTypeEnum>(this, 8);
			if(compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
		#endregion 

		#region Private

		sbyte? predefinedType;
		#endregion
	}
}

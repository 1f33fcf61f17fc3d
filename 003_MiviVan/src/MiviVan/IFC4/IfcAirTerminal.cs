/*
 * Holds an air terminal entity; its optional predefined type comes from attribute index 8 and is
 * archived after the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcAirTerminal4)]
	public class IfcAirTerminal : IfcFlowTerminal, IHVACDomain
	{
		public const string TypeName = "IFCAIRTERMINAL";

		#region Attributes
		[ApexResource(350)]
		public IfcAirTerminalTypeEnum? PredefinedType => (IfcAirTerminalTypeEnum?)predefinedType;
		#endregion

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Compression is passed as false so the base leaves the sub nodes intact until this
			// class has read index 8.
			base.AssignAttributes(parent, context, compress: false);
			predefinedType = GetOptionalEnum<IfcAirTerminalTypeEnum>(this, 8);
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

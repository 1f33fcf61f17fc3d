/*
 * Element connection with realizing elements and an optional connection type string from attribute
 * index 8, defaulting to empty and archived after the base fields.
 */
using System.Linq;
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRelConnectsWithRealizingElements4)]
	public class IfcRelConnectsWithRealizingElements : IfcRelConnectsElements
	{
		public const string TypeName = "IFCRELCONNECTSWITHREALIZINGELEMENTS";

		#region Attributes
		[ApexResource(330)]
		public IfcElement[] RealizingElements => GetChilds<IfcElement>().Skip(2).ToArray();
		[ApexResource(331)]
		public string ConnectionType => connectionType;
		#endregion 
		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			connectionType = GetOptionalValue(this, 8, "");
			if(compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref connectionType);
		}
		#endregion 

		#region Pivate

		string connectionType;
		#endregion
	}
}

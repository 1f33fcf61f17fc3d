/*
 * Represents an IFC4 element quantity set. The measurement method string is read from slot 4 and
 * serialized after the base data. The quantities are every IfcPhysicalQuantity child, collected
 * again on each read of Quantities.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcElementQuantity4)]
	public class IfcElementQuantity : IfcQuantitySet, IIfcElementQuantity {
		public new const string	TypeName = "IFCELEMENTQUANTITY";
		private string methodOfMeasurement;
		[Apex.ApexResource(320)]
		public string MethodOfMeasurement	{	get { return methodOfMeasurement; }		}
		[Apex.ApexResource(321)]
		public IfcPhysicalQuantity[] Quantities	{	get { return IfcNode.GetChilds<IfcPhysicalQuantity>((IfcNode)this); }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Only slot 4 is stored; the quantities need no field because they stay child nodes.
			methodOfMeasurement	= IfcNode.GetOptionalValue((IfcNode)this, 4, "");
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref methodOfMeasurement);
		}
	}
}

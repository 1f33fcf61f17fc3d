/*
 * Holds the door panel attributes of an IFC4 record. AssignAttributes reads depth, operation,
 * width and position from attribute slots 4 to 7 into fields, the read-only properties return
 * those fields, and Serialize writes them after the base class data. The shape aspect has no
 * field: ShapeAspectStyle looks it up among the child nodes on every read.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcDoorPanelProperties4)]
	public class IfcDoorPanelProperties : IfcPreDefinedPropertySet {
		public new const string	TypeName = "IFCDOORPANELPROPERTIES";
		private System.Nullable<double> panelDepth;
		/// <summary>
		/// Kept as a plain sbyte and cast to IfcDoorPanelOperationEnum on each read of
		/// PanelOperation, so it has no null state; panelPosition works the same way.
		/// </summary>
		private sbyte panelOperation;
		private System.Nullable<double> panelWidth;
		private sbyte panelPosition;
		[Apex.ApexResource(320)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> PanelDepth	{	get { return panelDepth; }		}
		[Apex.ApexResource(321)]
		public IfcDoorPanelOperationEnum PanelOperation	{	get { return (IfcDoorPanelOperationEnum)panelOperation; }		}
		[Apex.ApexResource(322)]
		public System.Nullable<double> PanelWidth	{	get { return panelWidth; }		}
		[Apex.ApexResource(323)]
		public IfcDoorPanelPositionEnum PanelPosition	{	get { return (IfcDoorPanelPositionEnum)panelPosition; }		}
		[Apex.ApexResource(324)]
		public IfcShapeAspect ShapeAspectStyle	{	get { return IfcNode.GetOptionalChild<IfcShapeAspect>(this); }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			// The base is passed false so compression happens at most once, at the end of this
			// method, after slots 4 to 7 have been read.
			base.AssignAttributes(parent, context, false);
			panelDepth	= IfcNode.GetOptionalDouble(this, 4);
			panelOperation	= IfcNode.GetEnum<IfcDoorPanelOperationEnum>((IfcNode)this, 5);
			panelWidth	= IfcNode.GetOptionalDouble(this, 6);
			panelPosition	= IfcNode.GetEnum<IfcDoorPanelPositionEnum>((IfcNode)this, 7);
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.SerializeExFloat(ref panelDepth);
			ar.Serialize(ref panelOperation);
			ar.SerializeExFloat(ref panelWidth);
			ar.Serialize(ref panelPosition);
		}
	}
}

/*
 * Holds IFC4 window panel properties. AssignAttributes reads the operation type and panel position
 * from slots 4 and 5 as sbyte enum values, and the frame depth and thickness from slots 6 and 7 as
 * nullable lengths. Serialize writes them in that order after the base data. ShapeAspectStyle is
 * not stored but looked up among the child nodes on each access.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcWindowPanelProperties4)]
	public class IfcWindowPanelProperties : IfcPreDefinedPropertySet {
		public new const string	TypeName = "IFCWINDOWPANELPROPERTIES";
		private sbyte operationType;
		private sbyte panelPosition;
		private System.Nullable<double> frameDepth;
		private System.Nullable<double> frameThickness;
		[Apex.ApexResource(320)]
		public IfcWindowPanelOperationEnum OperationType	{	get { return (IfcWindowPanelOperationEnum)operationType; }		}
		[Apex.ApexResource(321)]
		public IfcWindowPanelPositionEnum PanelPosition	{	get { return (IfcWindowPanelPositionEnum)panelPosition; }		}
		[Apex.ApexResource(322)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> FrameDepth	{	get { return frameDepth; }		}
		[Apex.ApexResource(323)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> FrameThickness	{	get { return frameThickness; }		}
		[Apex.ApexResource(324)]
		public IfcShapeAspect ShapeAspectStyle	{	get { return IfcNode.GetOptionalChild<IfcShapeAspect>(this); }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Both enums are stored as plain sbyte, so unlike the frame values below they have no
			// null state.
			operationType	= IfcNode.GetEnum<IfcWindowPanelOperationEnum>((IfcNode)this, 4);
			panelPosition	= IfcNode.GetEnum<IfcWindowPanelPositionEnum>((IfcNode)this, 5);
			frameDepth	= IfcNode.GetOptionalDouble(this, 6);
			frameThickness	= IfcNode.GetOptionalDouble(this, 7);
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref operationType);
			ar.Serialize(ref panelPosition);
			ar.SerializeExFloat(ref frameDepth);
			ar.SerializeExFloat(ref frameThickness);
		}
	}
}

/*
 * Holds IFC4 permeable covering properties. AssignAttributes reads the operation type and panel
 * position enums from slots 4 and 5 and the frame depth and thickness from slots 6 and 7.
 * Serialize writes the two sbytes and then the two nullable doubles after the base data. The shape
 * aspect stays a child node and is looked up on each access.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcPermeableCoveringProperties4)]
	public class IfcPermeableCoveringProperties : IfcPreDefinedPropertySet {
		public new const string	TypeName = "IFCPERMEABLECOVERINGPROPERTIES";
		/// <summary>
		/// Both enums are stored as sbyte and cast on read. The panel position reuses the window
		/// panel position enum type.
		/// </summary>
		private sbyte operationType;
		private sbyte panelPosition;
		private System.Nullable<double> frameDepth;
		private System.Nullable<double> frameThickness;
		[Apex.ApexResource(320)]
		public IfcPermeableCoveringOperationEnum OperationType	{	get { return (IfcPermeableCoveringOperationEnum)operationType; }		}
		[Apex.ApexResource(321)]
		public IfcWindowPanelPositionEnum PanelPosition	{	get { return (IfcWindowPanelPositionEnum)panelPosition; }		}
		[Apex.ApexResource(322)]
		public System.Nullable<double> FrameDepth	{	get { return frameDepth; }		}
		[Apex.ApexResource(323)]
		public System.Nullable<double> FrameThickness	{	get { return frameThickness; }		}
		[Apex.ApexResource(324)]
		public IfcShapeAspect ShapeAspectStyle	{	get { return IfcNode.GetOptionalChild<IfcShapeAspect>(this); }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			operationType	= IfcNode.GetEnum<IfcPermeableCoveringOperationEnum>((IfcNode)this, 4);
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

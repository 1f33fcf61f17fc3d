/*
 * Holds IFC4 window lining dimensions. AssignAttributes reads eleven optional lengths and offsets
 * into nullable fields from attribute slots 4 to 11 and 13 to 15, and the getters return them
 * unchanged. Serialize appends the fields after the base class data. Slot 12 is not read into a
 * field; ShapeAspectStyle finds the shape aspect among the child nodes on each access instead.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcWindowLiningProperties4)]
	public class IfcWindowLiningProperties : IfcPreDefinedPropertySet {
		public new const string	TypeName = "IFCWINDOWLININGPROPERTIES";
		/// <summary>
		/// All eleven fields are nullable so an absent optional value is not mistaken for a
		/// measured zero. Only AssignAttributes assigns them, because the properties have no
		/// setters.
		/// </summary>
		private System.Nullable<double> liningDepth;
		private System.Nullable<double> liningThickness;
		private System.Nullable<double> transomThickness;
		private System.Nullable<double> mullionThickness;
		private System.Nullable<double> firstTransomOffset;
		private System.Nullable<double> secondTransomOffset;
		private System.Nullable<double> firstMullionOffset;
		private System.Nullable<double> secondMullionOffset;
		private System.Nullable<double> liningOffset;
		private System.Nullable<double> liningToPanelOffsetX;
		private System.Nullable<double> liningToPanelOffsetY;
		[Apex.ApexResource(320)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> LiningDepth	{	get { return liningDepth; }		}
		[Apex.ApexResource(321)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> LiningThickness	{	get { return liningThickness; }		}
		[Apex.ApexResource(322)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> TransomThickness	{	get { return transomThickness; }		}
		[Apex.ApexResource(323)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> MullionThickness	{	get { return mullionThickness; }		}
		[Apex.ApexResource(324)]
		public System.Nullable<double> FirstTransomOffset	{	get { return firstTransomOffset; }		}
		[Apex.ApexResource(325)]
		public System.Nullable<double> SecondTransomOffset	{	get { return secondTransomOffset; }		}
		[Apex.ApexResource(326)]
		public System.Nullable<double> FirstMullionOffset	{	get { return firstMullionOffset; }		}
		[Apex.ApexResource(327)]
		public System.Nullable<double> SecondMullionOffset	{	get { return secondMullionOffset; }		}
		[Apex.ApexResource(328)]
		public IfcShapeAspect ShapeAspectStyle	{	get { return IfcNode.GetOptionalChild<IfcShapeAspect>(this); }		}
		[Apex.ApexResource(329)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> LiningOffset	{	get { return liningOffset; }		}
		[Apex.ApexResource(330)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> LiningToPanelOffsetX	{	get { return liningToPanelOffsetX; }		}
		[Apex.ApexResource(331)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> LiningToPanelOffsetY	{	get { return liningToPanelOffsetY; }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			// The base is passed false so sub-nodes are compressed only once, below, after this
			// class has read all its slots.
			base.AssignAttributes(parent, context, false);
			liningDepth	= IfcNode.GetOptionalDouble(this, 4);
			liningThickness	= IfcNode.GetOptionalDouble(this, 5);
			transomThickness	= IfcNode.GetOptionalDouble(this, 6);
			mullionThickness	= IfcNode.GetOptionalDouble(this, 7);
			firstTransomOffset	= IfcNode.GetOptionalDouble(this, 8);
			secondTransomOffset	= IfcNode.GetOptionalDouble(this, 9);
			firstMullionOffset	= IfcNode.GetOptionalDouble(this, 10);
			secondMullionOffset	= IfcNode.GetOptionalDouble(this, 11);
			// Slot 12 is not read here, so the numbering jumps from 11 to 13. A new field must be
			// mapped to its real slot, not placed by counting properties.
			liningOffset	= IfcNode.GetOptionalDouble(this, 13);
			liningToPanelOffsetX	= IfcNode.GetOptionalDouble(this, 14);
			liningToPanelOffsetY	= IfcNode.GetOptionalDouble(this, 15);
			// Compression is done once, only when the caller asks for it, and only after every
			// read above.
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			// The base data is written first, then the eleven values in field declaration order.
			// That order is the archive layout, so moving or inserting a call shifts every value
			// after it.
			base.Serialize(ar);
			ar.SerializeExFloat(ref liningDepth);
			ar.SerializeExFloat(ref liningThickness);
			ar.SerializeExFloat(ref transomThickness);
			ar.SerializeExFloat(ref mullionThickness);
			ar.SerializeExFloat(ref firstTransomOffset);
			ar.SerializeExFloat(ref secondTransomOffset);
			ar.SerializeExFloat(ref firstMullionOffset);
			ar.SerializeExFloat(ref secondMullionOffset);
			ar.SerializeExFloat(ref liningOffset);
			ar.SerializeExFloat(ref liningToPanelOffsetX);
			ar.SerializeExFloat(ref liningToPanelOffsetY);
		}
	}
}

/*
 * Holds IFC4 door lining dimensions. AssignAttributes reads twelve optional lengths from attribute
 * slots 4 to 13, 15 and 16 into nullable fields, and the read-only properties return them.
 * Serialize writes them after the base class data in declaration order. The fields hold values
 * only after AssignAttributes has run, since nothing else assigns them. The shape aspect is the
 * one property without a field: ShapeAspectStyle fetches it from the child nodes each time.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcDoorLiningProperties4)]
	public class IfcDoorLiningProperties : IfcPreDefinedPropertySet {
		public new const string	TypeName = "IFCDOORLININGPROPERTIES";
		/// <summary>
		/// Each dimension is nullable so an absent optional attribute can be told apart from a
		/// measured zero.
		/// </summary>
		private System.Nullable<double> liningDepth;
		private System.Nullable<double> liningThickness;
		private System.Nullable<double> thresholdDepth;
		private System.Nullable<double> thresholdThickness;
		private System.Nullable<double> transomThickness;
		private System.Nullable<double> transomOffset;
		private System.Nullable<double> liningOffset;
		private System.Nullable<double> thresholdOffset;
		private System.Nullable<double> casingThickness;
		private System.Nullable<double> casingDepth;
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
		public System.Nullable<double> ThresholdDepth	{	get { return thresholdDepth; }		}
		[Apex.ApexResource(323)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> ThresholdThickness	{	get { return thresholdThickness; }		}
		[Apex.ApexResource(324)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> TransomThickness	{	get { return transomThickness; }		}
		[Apex.ApexResource(325)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> TransomOffset	{	get { return transomOffset; }		}
		[Apex.ApexResource(326)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> LiningOffset	{	get { return liningOffset; }		}
		[Apex.ApexResource(327)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> ThresholdOffset	{	get { return thresholdOffset; }		}
		[Apex.ApexResource(328)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> CasingThickness	{	get { return casingThickness; }		}
		[Apex.ApexResource(329)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> CasingDepth	{	get { return casingDepth; }		}
		/// <summary>
		/// Computed from the child nodes on each access rather than stored, so Serialize does not
		/// write it.
		/// </summary>
		[Apex.ApexResource(330)]
		public IfcShapeAspect ShapeAspectStyle	{	get { return IfcNode.GetOptionalChild<IfcShapeAspect>(this); }		}
		[Apex.ApexResource(331)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> LiningToPanelOffsetX	{	get { return liningToPanelOffsetX; }		}
		[Apex.ApexResource(332)]
		[IfcUnitAttribute(IfcUnitAttribute.UnitType.Length)]
		public System.Nullable<double> LiningToPanelOffsetY	{	get { return liningToPanelOffsetY; }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			// compress is forced to false for the base so compression happens once, after the
			// reads below, rather than partway up the class hierarchy.
			base.AssignAttributes(parent, context, false);
			liningDepth	= IfcNode.GetOptionalDouble(this, 4);
			liningThickness	= IfcNode.GetOptionalDouble(this, 5);
			thresholdDepth	= IfcNode.GetOptionalDouble(this, 6);
			thresholdThickness	= IfcNode.GetOptionalDouble(this, 7);
			transomThickness	= IfcNode.GetOptionalDouble(this, 8);
			transomOffset	= IfcNode.GetOptionalDouble(this, 9);
			liningOffset	= IfcNode.GetOptionalDouble(this, 10);
			thresholdOffset	= IfcNode.GetOptionalDouble(this, 11);
			casingThickness	= IfcNode.GetOptionalDouble(this, 12);
			casingDepth	= IfcNode.GetOptionalDouble(this, 13);
			// Slot 14 is not read: the numbering jumps from casingDepth at 13 to the panel offsets
			// at 15 and 16. Keep this gap when adding or moving fields.
			liningToPanelOffsetX	= IfcNode.GetOptionalDouble(this, 15);
			liningToPanelOffsetY	= IfcNode.GetOptionalDouble(this, 16);
			// Compression waits until all twelve reads are done.
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			// The twelve values follow the base data in field declaration order. That order is the
			// archive layout, so moving or inserting a call shifts every later value.
			base.Serialize(ar);
			ar.SerializeExFloat(ref liningDepth);
			ar.SerializeExFloat(ref liningThickness);
			ar.SerializeExFloat(ref thresholdDepth);
			ar.SerializeExFloat(ref thresholdThickness);
			ar.SerializeExFloat(ref transomThickness);
			ar.SerializeExFloat(ref transomOffset);
			ar.SerializeExFloat(ref liningOffset);
			ar.SerializeExFloat(ref thresholdOffset);
			ar.SerializeExFloat(ref casingThickness);
			ar.SerializeExFloat(ref casingDepth);
			ar.SerializeExFloat(ref liningToPanelOffsetX);
			ar.SerializeExFloat(ref liningToPanelOffsetY);
		}
	}
}

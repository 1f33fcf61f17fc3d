using System;

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// This entity collects the properties that are specific to an operable panel of a window construction as defined by the IFC standard. 
	/// It defines the panel position related to the lining of the window,	its operation mode, as well as dimensions and widths of construction.
	/// As well material, or finishing layers of the window panel are not defined in this entity, where it could be considered "optional design information"
	/// </summary>
	/// HISTORY: New Entity in IFC Release 2.0
	[ApexResource(ClassID.IfcWindowPanelProperties)]
	public class IfcWindowPanelProperties : IfcPropertySetDefinition
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCWINDOWPANELPROPERTIES";

		/// <summary>
		/// The enums are stored as sbyte and cast back to their type in the getters.
		/// </summary>
		private sbyte operationType;
		private sbyte panelPosition;
		private Nullable<double> frameDepth;
		private Nullable<double> frameThickness;

		/// <summary>
		/// The OperationType provides the definition of operation of the window panel in a generic manner. It is used for comparison and selection purposes.
		/// </summary>
		/// <seealso cref="IfcWindowPanelOperationEnum enum definition"/>
		[ApexResource(310)]
		public IfcWindowPanelOperationEnum OperationType
		{
			get { return (IfcWindowPanelOperationEnum)operationType; }
		}

		/// <summary>
		/// The position of the operator panel if the Window/Door has more than one operator panel, subject to its effect. For NA, PARTIAL, and USERDEFINED use the Other attribute
		/// </summary>
		/// <seealso cref="IfcWindowPanelPositionEnum enum definition"/>
		[ApexResource(311)]
		public IfcWindowPanelPositionEnum PanelPosition
		{
			get { return (IfcWindowPanelPositionEnum)panelPosition; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The real depth for the frame.
		/// </summary>
		[ApexResource(312)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> FrameDepth
		{
			get { return frameDepth; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The real thickness for the horizontal frame.
		/// </summary>
		[ApexResource(313)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> FrameThickness
		{
			get { return frameThickness; }
		}

		/// <summary>
		/// Optional choice of shape aspect styles, optional.
		/// </summary>
		[ApexResource(314)]
		public IfcShapeAspect ShapeAspectStyle
		{
			get { return GetOptionalChild<IfcShapeAspect>(); }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Must only call up to base, not parent class, as attributes transcendence
			base.AssignAttributes(parent, context, false);
			// Attributes 4 and 5 are enums, and 6 and 7 are optional frame lengths.
			this.operationType = this.GetEnum<IfcWindowPanelOperationEnum>(4);
			this.panelPosition = this.GetEnum<IfcWindowPanelPositionEnum>(5);
			this.frameDepth = GetOptionalDouble(6);
			this.frameThickness = GetOptionalDouble(7);

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		public override void Serialize(Archive ar)
		{
			// The archive order is the two enum bytes, then the two nullable doubles.
			base.Serialize(ar);
			ar.Serialize(ref operationType);
			ar.Serialize(ref panelPosition);
			ar.SerializeExFloat(ref frameDepth);
			ar.SerializeExFloat(ref frameThickness);
		}
		#endregion
	}
}

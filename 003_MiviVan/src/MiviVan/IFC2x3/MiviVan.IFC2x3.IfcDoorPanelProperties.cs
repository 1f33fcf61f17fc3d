using System;

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// This entity collects the properties that are specific to an operable panel of a door construction as defined by the IFC standard. 
	/// It defines the panel position related to the lining of the door, its operation mode, as well as dimensions and widths of construction.
	/// As well material, or finishing layers of the door panel are not defined in this entity, where it could be considered "optional design information"
	/// </summary>
	/// HISTORY: New Entity in IFC Release 2.0
	[ApexResource(ClassID.IfcDoorPanelProperties)]
	public class IfcDoorPanelProperties : IfcPropertySetDefinition
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCDOORPANELPROPERTIES";

		/// <summary>
		/// The enum values are stored as sbyte so each takes one byte in the archive; the getters
		/// cast them back.
		/// </summary>
		private Nullable<double> panelDepth;
		private sbyte panelOperation;
		private Nullable<double> panelWidth;
		private sbyte panelPosition;

		/// <summary>
		/// [IfcPositiveLengthMeasure] The panel depth represents the vertical measurement from the lining offset to the outside of the door. 
		/// Subsequently the depth is offset by the positioning of the panel in the frame or threshold relative to the centreline of the lining.
		/// </summary>
		[ApexResource(310)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> PanelDepth
		{
			get { return panelDepth; }
		}

		/// <summary>
		/// PanelOperation defines the generic type of construction that the object can be categorised in. It is used for comparison and selection purposes. The DoorPanelOperation must fit to the DoorOperationType.
		/// </summary>
		/// <seealso cref="IfcDoorOperationEnum enum definition"/>
		[ApexResource(311)]
		public IfcDoorPanelOperationEnum PanelOperation
		{
			get { return (IfcDoorPanelOperationEnum)panelOperation; }
		}

		/// <summary>
		/// [IfcPositiveLengthMeasure] The door panel width determines the width of a door panel. For the base value, it is assumed that the door panel holding frame is attached directly to the lining. 
		/// Subsequently the Inset Offset defines whether the Panel Width extends past the Lining.
		/// </summary>
		[ApexResource(312)]
		public Nullable<double> PanelWidth
		{
			get { return panelWidth; }
		}

		/// <summary>
		/// Panel position defines whether the panel is at the middle, left or right of the Lining.
		/// </summary>
		/// <seealso cref="IfcDoorPanelPositionEnum enum definition"/>
		[ApexResource(313)]
		public IfcDoorPanelPositionEnum PanelPosition
		{
			get { return (IfcDoorPanelPositionEnum)panelPosition; }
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
			// Indices 4 to 7 alternate between doubles and enums in the order the entity declares
			// them.
			this.panelDepth = GetOptionalDouble(4);
			this.panelOperation = GetEnum<IfcDoorPanelOperationEnum>(5);
			this.panelWidth = GetOptionalDouble(6);
			this.panelPosition = GetEnum<IfcDoorPanelPositionEnum>(7);

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		public override void Serialize(Archive ar)
		{
			// The order here must stay in step with the fields' archive layout: double, byte,
			// double, byte.
			base.Serialize(ar);
			ar.SerializeExFloat(ref panelDepth);
			ar.Serialize(ref panelOperation);
			ar.SerializeExFloat(ref panelWidth);
			ar.Serialize(ref panelPosition);
		}
		#endregion
	}
}

using System;

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// This entity collects the properties that are specific to a covering of permeable character as defined by the IFC standard.
	/// This floor plan representation is normally provided for use in applications that display plan layout. 
	/// No special significance should be attached to the attributes or data provided for these purposes.
	/// </summary>
	/// HISTORY: New Entity in IFC Release 2.0
	[ApexResource(ClassID.IfcPermeableCoveringProperties)]
	public class IfcPermeableCoveringProperties : IfcPropertySetDefinition
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCPERMEABLECOVERINGPROPERTIES";

		/// <summary>
		/// The enums are kept as sbyte for a one-byte archive entry and cast back to their type
		/// when read.
		/// </summary>
		private sbyte operationType;
		private sbyte panelPosition;
		private Nullable<double> frameDepth;
		private Nullable<double> frameThickness;

		/// <summary>
		/// The OperationType provides the definition of operation of the permeable covering in a generic manner. It is used for comparison and selection purposes.
		/// </summary>
		/// <seealso cref="IfcPermeableCoveringOperationEnum enum definition"/>
		[ApexResource(310)]
		public IfcPermeableCoveringOperationEnum OperationType
		{
			get { return (IfcPermeableCoveringOperationEnum)operationType; }
		}

		/// <summary>
		/// The position of the operator panel of the covering, subject to its effect.
		/// </summary>
		/// <seealso cref="IfcWindowPanelPositionEnum enum definition"/>
		[ApexResource(311)]
		public IfcWindowPanelPositionEnum PanelPosition
		{
			get { return (IfcWindowPanelPositionEnum)panelPosition; }
		}

		/// <summary>
		/// [IfcPositiveLengthMeasure] The frame depth determines the depth of a covering frame. For the base value, it is assumed that the covering frame shape is a rectangle.
		/// </summary>
		[ApexResource(312)]
		public Nullable<double> FrameDepth
		{
			get { return frameDepth; }
		}

		/// <summary>
		/// [IfcPositiveLengthMeasure] The frame thickness determines the width of a covering frame. For the base value, it is assumed that the horizontal covering frame is a rectangle.
		/// </summary>
		[ApexResource(313)]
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
			// Attributes 4 and 5 are enums, and 6 and 7 are optional lengths that stay null when
			// unset.
			this.operationType = GetEnum<IfcPermeableCoveringOperationEnum>(4);
			this.panelPosition = GetEnum<IfcWindowPanelPositionEnum>(5);
			this.frameDepth = GetOptionalDouble(6);
			this.frameThickness = GetOptionalDouble(7);

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		public override void Serialize(Archive ar)
		{
			// Write order must match the read order in the archive: the two enum bytes first, then
			// the two nullable doubles.
			base.Serialize(ar);
			ar.Serialize(ref operationType);
			ar.Serialize(ref panelPosition);
			ar.SerializeExFloat(ref frameDepth);
			ar.SerializeExFloat(ref frameThickness);
		}
		#endregion
	}
}

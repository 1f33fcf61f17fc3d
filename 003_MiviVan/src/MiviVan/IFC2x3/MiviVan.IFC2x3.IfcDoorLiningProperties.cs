using System;

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// This entity collects the properties that are specific to a frame for a door 
	/// construction as defined by the IFC standard. It defines as dimensions and 
	/// widths of the different elements of the door linings.
	/// As well material, or finishes of the door lining and additional 
	/// construction objects like door stop are not defined in this entity, 
	/// where it could be considered "optional design information"
	/// </summary>
	/// HISTORY: New Entity in IFC Release 2.0
	[ApexResource(ClassID.IfcDoorLiningProperties)]
	public class IfcDoorLiningProperties : IfcPropertySetDefinition
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCDOORLININGPROPERTIES";

		// LiningDepth: The depth of a door lining in a direction orthogonal to the plane of the door. 
		// The direction is towards the lining offset. The lining depth is determined by the depth of the wall rough opening measured from reference side to opening side.
		private Nullable<double> liningDepth;

		// LiningThickness: The thickness of the door lining in a direction parallel to the plane of the door, and orthogonal to the direction of the depth. 
		// It determinates the width of the rough opening, measured without considering the lining offset. 
		// The width of backface wall opening is calculated as liningWidth + liningOffset
		private Nullable<double> liningThickness;

		// ThresholdDepth: The depth of the door threshold, measured from the door position towards the side opposite to the lining offset.
		private Nullable<double> thresholdDepth;

		// ThresholdThickness: The thickness of the door threshold, measured orthogonal to the thresholdDepth.
		private Nullable<double> thresholdThickness;

		// TransomThickness: The thickness of a transom, separating the rough opening above the door. 
		// It relates to the distance between LiningDepth and TransomOffset.
		private Nullable<double> transomThickness;

		// TransomOffset: The distance of the upper transom border in reference to the base point of the door construction (measured in positive Y direction, which determines usually the upward direction). 
		// Thereby any upper wall recess can be included.
		private Nullable<double> transomOffset;

		// LiningOffset: The distance of the lining to the door position. 
		// This offset shall be used on the a opening side of a wall recess or beside of the door position, if no recess is given.
		private Nullable<double> liningOffset;

		// ThresholdOffset: The eccentricity of the door threshold in reference to the base point of the door construction (measured in positive Y direction, which determines usually the upward direction). 
		// Thereby the stepped threshold positions can be modelled.
		private Nullable<double> thresholdOffset;

		// CasingThickness: The thickness of the casing at the backside of the door lining, measured to hide the gap between lining and wall backface opening.
		private Nullable<double> casingThickness;

		// CasingDepth: The depth of the casing at the backside of the door lining. 
		// It relates to the lining offset and the depth of the finishing
		private Nullable<double> casingDepth;

		/// <summary>
		/// [IfcLineardrameMeasure] The depth of a door lining in a direction orthogonal to the plane of the door. The direction is towards the lining offset. The lining depth is determined by the depth of the wall rough opening measured from reference side to opening side.
		/// </summary>
		[ApexResource(310)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> LiningDepth
		{
			get { return liningDepth; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The thickness of the door lining in a direction parallel to the plane of the door, and orthogonal to the direction of the depth. It determinates the width of the rough opening, measured without considering the lining offset. The width of backface wall opening is calculated as liningWidth + liningOffset
		/// </summary>
		[ApexResource(311)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> LiningThickness
		{
			get { return liningThickness; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The depth of the door threshold, measured from the door position towards the side opposite to the lining offset.
		/// </summary>
		[ApexResource(312)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> ThresholdDepth
		{
			get { return thresholdDepth; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The thickness of the door threshold, measured orthogonal to the thresholdDepth.
		/// </summary>
		[ApexResource(313)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> ThresholdThickness
		{
			get { return thresholdThickness; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The thickness of a transom, separating the rough opening above the door. It relates to the distance between LiningDepth and TransomOffset.
		/// </summary>
		[ApexResource(314)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> TransomThickness
		{
			get { return transomThickness; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The distance of the upper transom border in reference to the base point of the door construction (measured in positive Y direction, which determines usually the upward direction). Thereby any upper wall recess can be included.
		/// </summary>
		[ApexResource(315)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> TransomOffset
		{
			get { return transomOffset; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The distance of the lining to the door position. This offset shall be used on the a opening side of a wall recess or beside of the door position, if no recess is given.
		/// </summary>
		[ApexResource(316)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> LiningOffset
		{
			get { return liningOffset; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The eccentricity of the door threshold in reference to the base point of the door construction (measured in positive Y direction, which determines usually the upward direction). Thereby the stepped threshold positions can be modelled.
		/// </summary>
		[ApexResource(317)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> ThresholdOffset
		{
			get { return thresholdOffset; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The thickness of the casing at the backside of the door lining, measured to hide the gap between lining and wall backface opening.
		/// </summary>
		[ApexResource(318)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> CasingThickness
		{
			get { return casingThickness; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The depth of the casing at the backside of the door lining. It relates to the lining offset and the depth of the finishing.It is used for computation of the minimum geometric frame set (the geometry representation shall related to the defined entities and attributes).
		/// </summary>
		[ApexResource(319)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> CasingDepth
		{
			get { return casingDepth; }
		}

		/// <summary>
		/// Optional choice of shape aspect styles, optional.
		/// </summary>
		[ApexResource(320)]
		public IfcShapeAspect ShapeAspectStyle
		{
			// Null when the file carries no shape aspect.
			get { return GetOptionalChild<IfcShapeAspect>(); }
		}

		/// <summary>
		/// The base attributes are read with compress set to false, so sub-nodes are compressed
		/// only once, at the end, after the optional doubles below have been read.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Must only call up to base, not parent class, as attributes transcendence
			base.AssignAttributes(parent, context, false);
			// Attribute indices 4 to 13 follow the order of the entity's own attributes after the
			// four inherited ones. Each value stays null when the file leaves it unset.
			this.liningDepth = GetOptionalDouble(4);
			this.liningThickness = GetOptionalDouble(5);
			this.thresholdDepth = GetOptionalDouble(6);
			this.thresholdThickness = GetOptionalDouble(7);
			this.transomThickness = GetOptionalDouble(8);
			this.transomOffset = GetOptionalDouble(9);
			this.liningOffset = GetOptionalDouble(10);
			this.thresholdOffset = GetOptionalDouble(11);
			this.casingThickness = GetOptionalDouble(12);
			this.casingDepth = GetOptionalDouble(13);

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		public override void Serialize(Archive ar)
		{
			// Write order must match the read order on load; reordering these calls would shift
			// every value after the change.
			base.Serialize(ar);
			// SerializeExFloat keeps the nullable state, so an unset dimension stays null after a
			// round trip rather than becoming zero.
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
		}
		#endregion
	}
}

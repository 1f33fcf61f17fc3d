using System;

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// This entity collects the properties that are specific to a frame for a window + curtain wall 
	/// constructions as defined by the IFC standard. It defines as dimensions and widths of the 
	/// different elements of the window and curtain wall linings.
	/// As well material, or finishes of the door and window lining and additional 
	/// construction objects like door and window stop are not defined in this entity, 
	/// where it could be considered "optional design information"
	/// </summary>
	/// HISTORY: New Entity in IFC Release 2.0
	[ApexResource(ClassID.IfcWindowLiningProperties)]
	public class IfcWindowLiningProperties : IfcPropertySetDefinition
	{
		/// <summary>
		/// Name of this class (or its subclass) if not further specified.
		/// </summary>
		public new const string TypeName = "IFCWINDOWLININGPROPERTIES";

		/// <summary>
		/// All eight lengths are optional and stay null when the file leaves them unset.
		/// </summary>
		private Nullable<double> liningDepth;
		private Nullable<double> liningThickness;
		private Nullable<double> transomThickness;
		private Nullable<double> mullionThickness;
		private Nullable<double> firstTransomOffset;
		private Nullable<double> secondTransomOffset;
		private Nullable<double> firstMullionOffset;
		private Nullable<double> secondMullionOffset;

		/// <summary>
		/// [IfcLineardrameMeasure] The depth of the window lining in a direction orthogonal to the plane of the window/panel.
		/// </summary>
		[ApexResource(310)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> LiningDepth
		{
			get { return liningDepth;}
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The thickness of the window lining in a direction parallel to the plane of the window/panel, and orthogonal to the direction of the depth.
		/// </summary>
		[ApexResource(311)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> LiningThickness
		{
			get { return liningThickness; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The thickness of the transom separating glazed panes (if present) within the building element (in the orthogonal direction to the LiningDepth).
		/// </summary>
		[ApexResource(312)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> TransomThickness
		{
			get { return transomThickness; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] The thickness of the mullions separating glazed panes (if present) within the building element.
		/// </summary>
		[ApexResource(313)]
		[IfcUnit(IfcUnitAttribute.UnitType.Length)]
		public Nullable<double> MullionThickness
		{
			get { return mullionThickness; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] Used only if TransomDepth and TransomDistance are given, the distance of the outer edge of the first transom in reference to the SetupPointOffset (measured in positive Y direction, which determines usually the upward direction).
		/// </summary>
		[ApexResource(314)]
		public Nullable<double> FirstTransomOffset
		{
			get { return firstTransomOffset; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] Used only if TransomDepth and TransomDistance are given, the distance of the outer edge of the second transom in reference to the SetupPointOffset (measured in positive Y direction, which determines usually the upward direction).
		/// </summary>
		[ApexResource(315)]
		public Nullable<double> SecondTransomOffset
		{
			get { return secondTransomOffset; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] Used only if MullionDepth and MullionDistance are given, the distance of the first mullion in reference to the setup point (measured in positive Y direction, which determines usually the upward direction).
		/// </summary>
		[ApexResource(316)]
		public Nullable<double> FirstMullionOffset
		{
			get { return firstMullionOffset; }
		}

		/// <summary>
		/// [IfcLineardrameMeasure] Used only if MullionDepth and MullionDistance are given, the distance of the second mullion in reference to the setup point (measured in positive Y direction, which determines usually the upward direction).
		/// </summary>
		[ApexResource(317)]
		public Nullable<double> SecondMullionOffset
		{
			get { return secondMullionOffset; }
		}

		/// <summary>
		/// Optional choice of shape aspect styles.
		/// </summary>
		[ApexResource(318)]
		public IfcShapeAspect ShapeAspectStyle
		{
			get { return GetOptionalChild<IfcShapeAspect>(); }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Must only call up to base, not parent class, as attributes transcendence
			base.AssignAttributes(parent, context, false);
			// Indices 4 to 11 follow the attribute order after the four inherited ones; a shift
			// here would put each value in the wrong field.
			this.liningDepth = GetOptionalDouble(4);
			this.liningThickness = GetOptionalDouble(5);
			this.transomThickness = GetOptionalDouble(6);
			this.mullionThickness = GetOptionalDouble(7);
			this.firstTransomOffset = GetOptionalDouble(8);
			this.secondTransomOffset = GetOptionalDouble(9);
			this.firstMullionOffset = GetOptionalDouble(10);
			this.secondMullionOffset = GetOptionalDouble(11);

			// Non attribute children
			if (compress)
				CompressSubNodes();
		}

		#region Serialization

		public override void Serialize(Archive ar)
		{
			// Write order must equal field order on load; adding a field means appending it in
			// both places.
			base.Serialize(ar);
			ar.SerializeExFloat(ref liningDepth);
			ar.SerializeExFloat(ref liningThickness);
			ar.SerializeExFloat(ref transomThickness);
			ar.SerializeExFloat(ref mullionThickness);
			ar.SerializeExFloat(ref firstTransomOffset);
			ar.SerializeExFloat(ref secondTransomOffset);
			ar.SerializeExFloat(ref firstMullionOffset);
			ar.SerializeExFloat(ref secondMullionOffset);
		}
		#endregion
	}
}

namespace Apex
{
	/// <summary>
	/// ApexResource ids of the IFC attributes of the later schema entities. An IFC attribute id lies in 299..400
	/// (ApexResourceAttribute.IsIFCAttribute) and the ids order a class's attributes as the file writes them: each
	/// class numbers its own after those of its base class (310, 320, 330, ...); an element's own predefined type is 350.
	/// </summary>
	public static class ResourceID
	{
		/// <summary>
		/// Ids are looked up per class, so the same number recurs across classes. Every value must
		/// stay within 299..400 to count as an IFC attribute.
		/// </summary>
		public const int IfcAlignment2DCant_Segments = 310;
		public const int IfcAlignment2DCant_RailHeadDistance = 311;
		/// <summary>
		/// These come after the segment's 320 block, so they are written after those attributes.
		/// </summary>
		public const int IfcAlignment2DCantSegTransition_StartRadius = 330;
		public const int IfcAlignment2DCantSegTransition_EndRadius = 331;
		public const int IfcAlignment2DCantSegTransition_IsStartRadiusCCW = 332;
		public const int IfcAlignment2DCantSegTransition_IsEndRadiusCCW = 333;
		public const int IfcAlignment2DCantSegTransition_TransitionCurveType = 334;
		public const int IfcAlignment2DCantSegment_StartDistAlong = 320;
		public const int IfcAlignment2DCantSegment_HorizontalLength = 321;
		public const int IfcAlignment2DCantSegment_StartCantLeft = 322;
		public const int IfcAlignment2DCantSegment_EndCantLeft = 323;
		public const int IfcAlignment2DCantSegment_StartCantRight = 324;
		public const int IfcAlignment2DCantSegment_EndCantRight = 325;
		public const int IfcAlignment2DVerSegTransition_StartRadius = 340;
		public const int IfcAlignment2DVerSegTransition_EndRadius = 341;
		public const int IfcAlignment2DVerSegTransition_IsStartRadiusCCW = 342;
		public const int IfcAlignment2DVerSegTransition_IsEndRadiusCCW = 343;
		public const int IfcAlignment2DVerSegTransition_TransitionCurveType = 344;
		/// <summary>
		/// The directrix solids number their own attributes from 320, the same as the cant segment.
		/// </summary>
		public const int IfcDirectrixCurveSweptAreaSolid_Directrix = 320;
		public const int IfcDirectrixCurveSweptAreaSolid_StartParam = 321;
		public const int IfcDirectrixCurveSweptAreaSolid_EndParam = 322;
		public const int IfcDirectrixDistanceSweptAreaSolid_Directrix = 320;
		public const int IfcDirectrixDistanceSweptAreaSolid_StartDistance = 321;
		public const int IfcDirectrixDistanceSweptAreaSolid_EndDistance = 322;
		/// <summary>
		/// An element and its type object both use 350 for their own predefined type.
		/// </summary>
		public const int IfcDistributionBoard_PredefinedType = 350;
		public const int IfcDistributionBoardType_PredefinedType = 350;
		public const int IfcElectricFlowTreatmentDevice_PredefinedType = 350;
		public const int IfcElectricFlowTreatmentDeviceType_PredefinedType = 350;
		public const int IfcInclinedReferenceSweptAreaSolid_FixedAxisVertical = 330;
		public const int IfcInclinedReferenceSweptAreaSolid_Inclinating = 331;
		/// <summary>
		/// Mountable takes slot 350, which elsewhere holds the predefined type.
		/// </summary>
		public const int IfcKerb_Mountable = 350;
		public const int IfcKerbType_Mountable = 350;
		public const int IfcLinearAxisWithInclination_Directrix = 310;
		public const int IfcLinearAxisWithInclination_Inclinating = 311;
		public const int IfcLinearPlacementWithInclination_Inclinating = 330;
		public const int IfcLinearSpanPlacement_Span = 330;
		public const int IfcMobileTelecommunicationsAppliance_PredefinedType = 350;
		public const int IfcMobileTelecommunicationsApplianceType_PredefinedType = 350;
		public const int IfcRail_PredefinedType = 350;
		public const int IfcRailType_PredefinedType = 350;
		public const int IfcTrackElement_PredefinedType = 350;
		public const int IfcTrackElementType_PredefinedType = 350;
	}
}

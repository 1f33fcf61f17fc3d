/*
 * Holds the transition part of a cant segment: optional start and end radii, a direction flag for
 * each radius, and a transition curve type. AssignAttributes first lets the base class read its
 * attributes with compression turned off. It then reads this type's values from slots 9 to 13. It
 * compresses sub-nodes only at the end, and only if asked, so compression happens once and after
 * all own reads. Serialize passes the base fields first, then these five fields by reference in
 * declaration order.
 */
using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcAlignment2DCantSegTransition
	
	[ApexResource(ClassID.IfcAlignment2DCantSegTransition)]
	public class IfcAlignment2DCantSegTransition : IfcAlignment2DCantSegment
	{
		#region Declarations
		public const string TypeName = "IFCALIGNMENT2DCANTSEGTRANSITION";  // IFC type name
		/// <summary>
		/// Nullable, filled by GetOptionalDouble from slot 9; endRadius works the same way from
		/// slot 10.
		/// </summary>
		double? startRadius;                                                        // Attribute:StartRadius
		double? endRadius;                                                          // Attribute:EndRadius
		bool isStartRadiusCCW;                                                     // Attribute:IsStartRadiusCCW
		bool isEndRadiusCCW;                                                       // Attribute:IsEndRadiusCCW
		/// <summary>
		/// Kept as an sbyte and cast to IfcTransitionCurveType only in the getter, so every read of
		/// the property performs the cast.
		/// </summary>
		sbyte transitionCurveType;                                                    // Attribute:TransitionCurveType
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcAlignment2DCantSegTransition_StartRadius)]
		public double? StartRadius
		{
			get
			{
				return startRadius;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DCantSegTransition_EndRadius)]
		public double? EndRadius
		{
			get
			{
				return endRadius;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DCantSegTransition_IsStartRadiusCCW)]
		public bool IsStartRadiusCCW
		{
			get
			{
				return isStartRadiusCCW;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DCantSegTransition_IsEndRadiusCCW)]
		public bool IsEndRadiusCCW
		{
			get
			{
				return isEndRadiusCCW;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DCantSegTransition_TransitionCurveType)]
		public IfcTransitionCurveType TransitionCurveType
		{
			get
			{
				return (IfcTransitionCurveType)transitionCurveType;
			}
		}
		#endregion

		#region Assignment
		/// <summary>
		/// Assignment of attributes
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="context"></param>
		/// <param name="compress"></param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// assign attributes of base class
			base.AssignAttributes(parent, context, false);

			// assign own attributes
			startRadius = IfcNode.GetOptionalDouble(this, 9);
			endRadius = IfcNode.GetOptionalDouble(this, 10);
			isStartRadiusCCW = IfcNode.GetValue(this, 11, true);
			isEndRadiusCCW = IfcNode.GetValue(this, 12, true);
			// Read with GetEnum rather than GetOptionalEnum, and stored in a non-nullable field,
			// so this slot has no null state.
			transitionCurveType = IfcNode.GetEnum<IfcTransitionCurveType>(this, 13);

			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Serialization
		/// </summary>
		/// <param name="ar"></param>
		public override void Serialize(Apex.Archive ar)
		{
			// serialize base class
			base.Serialize(ar);

			// serialize own attributes
			ar.Serialize(ref startRadius);
			ar.Serialize(ref endRadius);
			ar.Serialize(ref isStartRadiusCCW);
			ar.Serialize(ref isEndRadiusCCW);
			// The curve type goes last, matching its position in the declarations and in
			// AssignAttributes.
			ar.Serialize(ref transitionCurveType);
		}
		#endregion
	}
}

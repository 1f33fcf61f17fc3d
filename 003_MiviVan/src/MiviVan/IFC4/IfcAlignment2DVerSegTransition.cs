/*
 * Holds a vertical alignment segment that is a transition, with optional start and end radii, a
 * direction flag for each, and a transition curve type read from slots 7 to 11. Like the cant
 * segments, it assigns base attributes first with compression off, then its own, and then
 * compresses if asked. Serialize runs base first, then these fields in declaration order.
 * GetYAtT01 gives the height at a normalized position in the segment. RawCurve passes the stored
 * curve type to IfcTransitionCurveSegment2D to build the raw transition curve.
 */
using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcAlignment2DVerSegTransition
	
	[ApexResource(ClassID.IfcAlignment2DVerSegTransition)]
	public class IfcAlignment2DVerSegTransition : IfcAlignment2DVerticalSegment
	{
		#region Declarations
		public const string TypeName = "IFCALIGNMENT2DVERSEGTRANSITION";  // IFC type name
		double? startRadius;                                                        // Attribute:StartRadius
		double? endRadius;                                                          // Attribute:EndRadius
		bool isStartRadiusCCW;                                                     // Attribute:IsStartRadiusCCW
		bool isEndRadiusCCW;                                                       // Attribute:IsEndRadiusCCW
		/// <summary>
		/// Stored as an sbyte; the TransitionCurveType getter casts it back to the enum.
		/// </summary>
		sbyte transitionCurveType;                                                    // Attribute:TransitionCurveType
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcAlignment2DVerSegTransition_StartRadius)]
		public double? StartRadius
		{
			get
			{
				return startRadius;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DVerSegTransition_EndRadius)]
		public double? EndRadius
		{
			get
			{
				return endRadius;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DVerSegTransition_IsStartRadiusCCW)]
		public bool IsStartRadiusCCW
		{
			get
			{
				return isStartRadiusCCW;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DVerSegTransition_IsEndRadiusCCW)]
		public bool IsEndRadiusCCW
		{
			get
			{
				return isEndRadiusCCW;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DVerSegTransition_TransitionCurveType)]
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
			startRadius = IfcNode.GetOptionalDouble(this, 7);
			endRadius = IfcNode.GetOptionalDouble(this, 8);
			isStartRadiusCCW = IfcNode.GetValue(this, 9, true);
			isEndRadiusCCW = IfcNode.GetValue(this, 10, true);
			// Read as a required enum into a non-nullable field, so this slot has no null case.
			transitionCurveType = IfcNode.GetEnum<IfcTransitionCurveType>(this, 11);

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
			ar.Serialize(ref transitionCurveType);
		}
		#endregion
		#region Profile
		/// <summary>
		/// Height at 01 position of segment 
		/// </summary>
		/// <param name="context"></param>
		/// <param name="t01"></param>
		/// <returns></returns>
		public override double GetYAtT01(RenderContext context, double t01)
		{
			// The height changes linearly from StartHeight at the start gradient across the
			// horizontal length. Example: StartHeight 10, HorizontalLength 100, StartGradient 0.02
			// and t01 0.5 give 10 + 100 * 0.02 * 0.5 = 11. At t01 0 the result is StartHeight.
			return StartHeight + HorizontalLength * StartGradient * t01;
		}
		#endregion
		#region Create
		/// <summary>
		/// returns transition curve
		/// </summary>
		/// <param name="el"></param>
		/// <param name="L"></param>
		/// <param name="R"></param>
		/// <returns></returns>
		internal WideVector2 RawCurve(double el, double L, double R)
		{
			// Delegates to the static helper, passing this segment's TransitionCurveType along
			// with el, L and R unchanged, so the result depends only on those four values.
			return IfcTransitionCurveSegment2D.RawCurve(TransitionCurveType, el, L, R);
		}
		#endregion

	}
}

/*
 * Abstract swept solid that reads a directrix curve and optional start and end parameters. It
 * turns them into sampled positions, and tangents where the curve supports it, along the trimmed
 * part of the curve. Subclasses call GetDirectrixPositionsAndTangents after AssignAttributes has
 * set the directrix. A missing parameter falls back to the matching end of the curve's own sample
 * range.
 */
using System;
using System.Collections.Generic;
using Apex;
namespace MiviVan.IFC4
{
	//IfcDirectrixCurveSweptAreaSolid
	
	[ApexResource(ClassID.IfcDirectrixCurveSweptAreaSolid)]
	public abstract class IfcDirectrixCurveSweptAreaSolid : IfcSweptAreaSolid
	{
		#region Declarations
		IfcCurve directrix;                                                       // Attribute:Directrix
		double? startParam;                                                         // Attribute:StartParam
		double? endParam;                                                           // Attribute:EndParam
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcDirectrixCurveSweptAreaSolid_Directrix)]
		public IfcCurve Directrix
		{
			get
			{
				return directrix;
			}
		}

		[ApexResource(ResourceID.IfcDirectrixCurveSweptAreaSolid_StartParam)]
		public double? StartParam
		{
			get
			{
				return startParam;
			}
		}

		[ApexResource(ResourceID.IfcDirectrixCurveSweptAreaSolid_EndParam)]
		public double? EndParam
		{
			get
			{
				return endParam;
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
			directrix = IfcNode.GetChild<IfcCurve>(this);
			startParam = IfcNode.GetOptionalDouble(this, 3);
			endParam = IfcNode.GetOptionalDouble(this, 4);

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
			ar.Serialize(ref directrix);
			ar.Serialize(ref startParam);
			ar.Serialize(ref endParam);


		}
		#endregion
		#region Directrix
		/// <summary>
		/// Positions and tangents along the trimmed directrix
		/// </summary>
		/// <param name="context"></param>
		/// <param name="positions"></param>
		/// <param name="tangents"></param>
		protected void GetDirectrixPositionsAndTangents(RenderContext context,
		  out WideVector3[] positions, out WideVector3[] tangents)
		{
			double trimmedStartParam, trimmedEndParam;
			// When both bounds are given they are used directly, and the curve is not asked for
			// its range. Otherwise each missing bound falls back on its own. Example: startParam
			// 2, no endParam, and a sample range of 0 to 10 trim to 2 to 10.
			if (startParam.HasValue && endParam.HasValue)
			{
				trimmedStartParam = startParam.Value;
				trimmedEndParam = endParam.Value;
			}
			else
			{
				WideRange1 param = Directrix.USampleRange(context);
				trimmedStartParam = startParam ?? param.Min;
				trimmedEndParam = endParam ?? param.Max;
			}

			// Tangents stay null on the CurvePoints3D path, so callers must handle a null tangent
			// array.
			tangents = null;

			// Curves that expose sample u-values are sampled at those values, cut to the trimmed
			// range, and evaluated for both positions and tangents. Other curves yield only points
			// between the two bounds.
			if (Directrix.SupportsSampleUValues)
			{
				List<double> uValues = Directrix.GetSampleUValues(context, out _);
				uValues = IfcCurve.TrimmedUValues(uValues, trimmedStartParam, trimmedEndParam);
				Directrix.GetPositionsAndTangentsFromSampleUs(context, uValues, out positions, out tangents);
			}
			else
			{
				positions = Directrix.CurvePoints3D(context, false, trimmedStartParam, trimmedEndParam, out _);
			}
		}
		#endregion
	}
}

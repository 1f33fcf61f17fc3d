/*
 * Abstract swept solid whose extent along its directrix is given by distance expressions instead
 * of curve parameters. AssignAttributes lets the base class read its attributes without
 * compressing. It then takes the directrix as a child curve and the start and end distances as
 * IfcDistanceExpression children at indices 0 and 1, and compresses only after that, if asked.
 * Serialize passes the base fields, then the directrix, start distance and end distance, in that
 * order.
 */
using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcDirectrixDistanceSweptAreaSolid
	
	[ApexResource(ClassID.IfcDirectrixDistanceSweptAreaSolid)]
	public abstract class IfcDirectrixDistanceSweptAreaSolid : IfcSweptAreaSolid
	{
		#region Declarations
		IfcCurve directrix;                                                       // Attribute:Directrix
		IfcDistanceExpression startDistance;                                                    // Attribute:StartDistance
		IfcDistanceExpression endDistance;                                                      // Attribute:EndDistance
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcDirectrixDistanceSweptAreaSolid_Directrix)]
		public IfcCurve Directrix
		{
			get
			{
				return directrix;
			}
		}

		[ApexResource(ResourceID.IfcDirectrixDistanceSweptAreaSolid_StartDistance)]
		public IfcDistanceExpression StartDistance
		{
			get
			{
				return startDistance;
			}
		}

		[ApexResource(ResourceID.IfcDirectrixDistanceSweptAreaSolid_EndDistance)]
		public IfcDistanceExpression EndDistance
		{
			get
			{
				return endDistance;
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
			// The same child type is read twice; index 0 goes to the start distance and index 1 to
			// the end distance.
			startDistance = IfcNode.GetChild<IfcDistanceExpression>(this, 0);
			endDistance = IfcNode.GetChild<IfcDistanceExpression>(this, 1);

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
			ar.Serialize(ref startDistance);
			ar.Serialize(ref endDistance);
		}
		#endregion
	}
}

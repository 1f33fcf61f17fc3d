using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcAlignment2DCant
	
	[ApexResource(ClassID.IfcAlignment2DCant)]
	public class IfcAlignment2DCant : IfcAxisLateralInclination
	{
		#region Declarations
		/// <summary>
		/// The type name as it appears in the exchange file.
		/// </summary>
		public const string TypeName = "IFCALIGNMENT2DCANT";  // IFC type name
		/// <summary>
		/// Segments read from attribute 0, kept in file order. Read and archived like the other
		/// attributes, but this field is also public and writable.
		/// </summary>
		public IfcAlignment2DCantSegment[] segments;                                              // Attribute:Segments
		double railHeadDistance;                                                      // Attribute:RailHeadDistance
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcAlignment2DCant_Segments)]
		public IfcAlignment2DCantSegment[] Segments
		{
			get
			{
				return segments;
			}
		}

		[ApexResource(ResourceID.IfcAlignment2DCant_RailHeadDistance)]
		public double RailHeadDistance
		{
			get
			{
				return railHeadDistance;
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
			segments = GetList<IfcAlignment2DCantSegment>(this, 0, false);
			// Attribute indices are positions in this node's attribute list. The segment list
			// takes index 0, so the rail head distance is at 1.
			railHeadDistance = IfcNode.GetDouble(this, 1);

			// Base classes are called with compress false, so sub-nodes are compressed only once,
			// after every level has read its attributes.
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
			ar.Serialize(ref segments);
			// Archive order must match on read and write. Inserting a field anywhere but the end
			// changes how existing archives are read.
			ar.Serialize(ref railHeadDistance);
		}
		#endregion
	}
}

using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcLinearAxisWithInclination
	
	[ApexResource(ClassID.IfcLinearAxisWithInclination)]
	public class IfcLinearAxisWithInclination : IfcGeometricRepresentationItem
	{
		#region Declarations
		public const string TypeName = "IFCLINEARAXISWITHINCLINATION";  // IFC type name
		/// <summary>
		/// Both references are child nodes. The directrix is taken by index 0, the inclination by
		/// type.
		/// </summary>
		IfcCurve directrix;                                                         // Attribute:Directrix
		IfcAxisLateralInclination inclinating;                                                 // Attribute:Inclinating
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcLinearAxisWithInclination_Directrix)]
		public IfcCurve Directrix
		{
			get
			{
				return directrix;
			}
		}

		[ApexResource(ResourceID.IfcLinearAxisWithInclination_Inclinating)]
		public IfcAxisLateralInclination Inclinating
		{
			get
			{
				return inclinating;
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
			directrix = IfcNode.GetChild<IfcCurve>(this, 0);
			// Looked up by type rather than index, so it does not depend on the directrix's
			// position.
			inclinating = IfcNode.GetChild<IfcAxisLateralInclination>(this);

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
			// Order must stay directrix then inclination to match existing archives.
			ar.Serialize(ref inclinating);
		}
		#endregion
	}
}

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// Where a port connects (IFC2x3): the placement at the relating element, the optional
	/// placement at the related one, and the profile of the port.
	/// </summary>
	[ApexResource(ClassID.IfcConnectionPortGeometry)]
	public class IfcConnectionPortGeometry : IfcConnectionGeometry
	{
		public new const string TypeName = "IFCCONNECTIONPORTGEOMETRY";

		[ApexResource(310)]
		public IfcAxis2Placement LocationAtRelatingElement { get { return GetChild<IfcAxis2Placement>(0); } }

		[ApexResource(311)]
		public IfcAxis2Placement LocationAtRelatedElement { get { return GetChild<IfcAxis2Placement>(1); } }

		[ApexResource(312)]
		public IfcProfileDef ProfileOfPort { get { return GetChild<IfcProfileDef>(); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcAxis2Placement>(this, 0, context, compress);
			IfcSelect.AssignAttributes<IfcAxis2Placement>(this, 1, context, compress);
			if (compress)
				CompressSubNodes();
		}
	}
}

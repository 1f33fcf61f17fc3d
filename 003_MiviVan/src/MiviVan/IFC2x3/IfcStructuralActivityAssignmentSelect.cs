using System;

namespace MiviVan.IFC2x3 {
	/// <summary>
	/// This type defines the set of objects, which may be structural loads or structural actions, applied at either a point, curve, or surface.
	/// </summary>
	[Apex.ApexResource(Apex.ClassID.IfcStructuralActivityAssignmentSelect)]
	public class IfcStructuralActivityAssignmentSelect : IfcSelect {
		/// <summary>
		/// This select may only be attached under IfcRelConnectsStructuralActivity.
		/// </summary>
		public override Type[] ParentTypes { get; } = { typeof(IfcRelConnectsStructuralActivity) };
	}
}

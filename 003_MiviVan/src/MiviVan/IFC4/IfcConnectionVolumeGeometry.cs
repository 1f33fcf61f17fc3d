/*
 * Connection geometry with a solid or shell on the relating element and an optional one on the
 * related element. Both selects, at attribute indexes 0 and 1, are resolved in assignment.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcConnectionVolumeGeometry4)]
	public class IfcConnectionVolumeGeometry : IfcConnectionGeometry
	{
		public const string TypeName = "IFCCONNECTIONVOLUMEGEOMETRY";

		[ApexResource(310)]
		public IfcSolidOrShell VolumeOnRelatingElement => GetChild<IfcSolidOrShell>(this);
		[ApexResource(311)]
		public IfcSolidOrShell VolumeOnRelatedElement => GetOptionalChild<IfcSolidOrShell>(this);

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcSolidOrShell>(this, 0, context, compress);
			IfcSelect.AssignAttributes<IfcSolidOrShell>(this, 1, context, compress);
			// Compression follows both volume assignments.
			if(compress)
				CompressSubNodes(this);
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}

	}
}

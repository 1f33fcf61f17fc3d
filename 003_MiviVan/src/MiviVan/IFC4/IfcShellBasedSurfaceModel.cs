/*
 * Renders its shells as connected face sets through the shared face-based surface model builder.
 * The colour is this item's diffuse colour or, failing that, the one passed in.
 */
using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcShellBasedSurfaceModel4)]
	public class IfcShellBasedSurfaceModel : IfcGeometricRepresentationItem
	{
		public const string TypeName = "IFCSHELLBASEDSURFACEMODEL";
		
		[ApexResource(310)]
		public IfcShell[] SbsmBoundary => GetChilds<IfcShell>(this);

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcShell>(this, 0, context, compress);
			if(compress)
				CompressSubNodes(this);
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}
		
		public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
		{
			// Each shell is unwrapped from its select to a connected face set and joined with any
			// face sets held directly as children. Distinct drops a set that is reached both ways,
			// so its faces are not built twice.
			var connectedFaceSets = SbsmBoundary.Select(shell => shell.Value as IfcConnectedFaceSet).Concat(GetChilds<IfcConnectedFaceSet>()).Distinct();
			return IfcFaceBasedSurfaceModel.BuildFaceList(scaleGuideline, connectedFaceSets, context, DiffuseOr(representationDiffuse));
		}
	}
}

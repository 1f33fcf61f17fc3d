/*
 * A surface model made of shells. AssignAttributes reads attribute 0 as a select of shells.
 * BuildFaceList builds faces from the face sets unwrapped from those shells plus any face set
 * children, in the item's own colour or else the representation's. Render draws nothing itself.
 */
using System.Linq;

namespace MiviVan.IFC2x3
{
    using Apex;

    [ApexResource(ClassID.IfcShellBasedSurfaceModel)]
    public class IfcShellBasedSurfaceModel : IfcGeometricRepresentationItem
    {
        public const string TypeName = "IFCSHELLBASEDSURFACEMODEL";

        [ApexResource(301)]
        public IfcShell[] SbsmBoundary
        {
            get { return GetChilds<IfcShell>(this); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            IfcSelect.AssignAttributes<IfcShell>(this, 0, context, compress);
            CompressSubNodes(this);
        }

        protected override void Render(RenderContext context)
        {
        }

        public override Geometry BuildFaceList(uint representationDiffuse, RenderContext context)
        {
            // Distinct keeps a face set that appears both as a shell value and as a direct child
            // from being built twice.
            return IfcFaceBasedSurfaceModel.BuildFaceList(SbsmBoundary.Select(shell => shell.Value as IfcConnectedFaceSet).Concat(GetChilds<IfcConnectedFaceSet>()).Distinct(), context, DiffuseOr(representationDiffuse));
        }
    }
}

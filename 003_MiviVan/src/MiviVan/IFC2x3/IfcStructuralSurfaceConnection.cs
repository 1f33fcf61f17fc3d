/*
 * Registers an IFC2x3 structural surface connection that adds no attributes. AssignAttributes
 * defers to the base with compression off, then compresses sub-nodes if requested.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcStructuralSurfaceConnection INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcStructuralSurfaceConnection)]
    public class IfcStructuralSurfaceConnection : IfcStructuralConnection, IStructuralAnalysisDomain
    {
        public const string TypeName = "IFCSTRUCTURALSURFACECONNECTION";

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Compression is applied after this call, not passed into it.
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
    }
}

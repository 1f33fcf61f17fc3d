/*
 * Registers an IFC2x3 structural point connection that adds no fields. AssignAttributes lets the
 * base read everything with compression off, then compresses if asked.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcStructuralPointConnection INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcStructuralPointConnection)]
    public class IfcStructuralPointConnection : IfcStructuralConnection, IStructuralAnalysisDomain
    {
        public const string TypeName = "IFCSTRUCTURALPOINTCONNECTION";

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The caller's flag is applied below instead of here.
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
    }
}

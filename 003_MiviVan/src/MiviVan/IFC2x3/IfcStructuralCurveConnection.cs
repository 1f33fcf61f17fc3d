/*
 * Registers an IFC2x3 structural curve connection with no attributes of its own. Its only override
 * defers sub-node compression until the base has read its attributes.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcStructuralCurveConnection INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcStructuralCurveConnection)]
    public class IfcStructuralCurveConnection : IfcStructuralConnection, IStructuralAnalysisDomain
    {
        public const string TypeName = "IFCSTRUCTURALCURVECONNECTION";

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passes false and applies the caller's flag itself below.
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
    }
}

/*
 * Registers an IFC2x3 system as a group with no attributes of its own. Its override lets the base
 * read the attributes with compression off, then compresses sub-nodes when asked.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcSystem INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcSystem)]
    public class IfcSystem : IfcGroup
    {
        public const string TypeName = "IFCSYSTEM";

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
    }
}

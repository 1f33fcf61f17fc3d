using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcProjectLibrary object is the data capsule that holds information on a resource library for reuse in project models. It serves as the entry point for exchanging resource information as well as the root for all associated objects.
    /// </summary>
    [ApexResource(ClassID.IfcProjectLibrary4)]
    public class IfcProjectLibrary : IfcContext
    {
        /// <summary>
        /// The constant holding the type name string for objects of type IfcProjectLibrary.
        /// </summary>
        public const string TypeName = "IFCPROJECTLIBRARY";

        /// <summary>
        /// Base attributes come first; sub-nodes are compressed only when asked.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
    }

}

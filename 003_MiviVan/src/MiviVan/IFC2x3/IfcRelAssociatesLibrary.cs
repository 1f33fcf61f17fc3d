/*
 * Maps a library association: the base relationship attributes are read first, then the library
 * select at attribute index 5, which RelatingLibrary returns as a child node.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResourceAttribute(ClassID.IfcRelAssociatesLibrary)]
    public class IfcRelAssociatesLibrary : IfcRelAssociates
    {
        /// <summary>
        /// The IFC type name for this class: IfcRelAssociatesLibrary.
        /// </summary>
        new public const string TypeName = "IFCRELASSOCIATESLIBRARY";


        [ApexResourceAttribute(320)]
        public IfcLibrarySelect RelatingLibrary
        {
            get
            {
                return GetChild<IfcLibrarySelect>();
            }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passing false stops the base from compressing early, so the single CompressSubNodes
            // call below runs once all children exist.
            base.AssignAttributes(parent, context, false);
            AssignAttributes<IfcLibrarySelect>(5, context, compress);
            CompressSubNodes();
        }
    }
}

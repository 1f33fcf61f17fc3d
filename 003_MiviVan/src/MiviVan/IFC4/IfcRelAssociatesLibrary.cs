/*
 * Links a library to objects. The library reference at position 5 is turned into a child node that
 * RelatingLibrary reads back; no fields are archived beyond the base class.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelAssociatesLibrary4)]
    public class IfcRelAssociatesLibrary : IfcRelAssociates
    {
        public new const string TypeName = "IFCRELASSOCIATESLIBRARY";

        [ApexResource(330)]
        public IfcLibrarySelect RelatingLibrary { get { return GetChild<IfcLibrarySelect>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Position 5 holds the library reference; the child type must match the one GetChild
            // asks for.
            AssignAttributes<IfcLibrarySelect>(5, context, compress);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

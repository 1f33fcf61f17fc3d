/*
 * Library reference entity that reuses IfcExternalReference's reading and lists
 * IfcLibraryInformation as its parent type.
 */
using System;
using Apex;
namespace MiviVan.IFC2x3 {
    [ApexResource(ClassID.IfcLibraryReference)]
    public class IfcLibraryReference : IfcExternalReference {
        
        public const string TypeName = "IFCLIBRARYREFERENCE";

        public override Type[] ParentTypes => new[] {
            typeof(IfcLibraryInformation)
        };

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            // The base already reads Location, ItemReference and Name and compresses.
            base.AssignAttributes(parent, context, compress);
            IfcNode.CompressSubNodes(this);
        }
            
    }
}

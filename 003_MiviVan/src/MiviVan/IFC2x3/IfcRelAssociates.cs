using Apex;


namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Objectification of the IfcRelAssociates for the case of a list of values.
    /// </summary>
    [ApexResourceAttribute(ClassID.IfcRelAssociates)]
    public class IfcRelAssociates : IfcRelationship
    {
        /// <summary>
        /// The IFC type name for this class: IfcRelAssociates.
        /// </summary>
        new public const string TypeName = "IFCRELASSOCIATES";
            
        /// <summary>
        /// The IfcRelAssociates relationship assigns for a list of rooted class instances the referenced material, property or classification. This is a simple relationship, in which one IfcMaterial can associate to many instances of IfcRoot.
        /// </summary>
        [ApexResourceAttribute(310)]
        public IfcRoot[] RelatedObjects
        {   
            get
            {
                // This returns every IfcRoot child, which can include the relating material or
                // library when that is itself a root.
                return GetChilds<IfcRoot>();
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);

            // Compression is left to the caller's flag here; subclasses pass false and compress
            // later.
            if (compress)
                CompressSubNodes();
        }
    }
}

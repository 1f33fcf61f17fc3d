using System.Linq;

using Apex;

namespace MiviVan.IFC2x3
{   
    /// <summary>
    /// Customization point for instance based properties regarding a set of things.
    /// </summary>
    /// <remarks>Properties may be assigned directly to an instance (i.e, instance based properties) or by their defined type. The grouping of IfcPropertySets are assigned to an IfcTypeObject to
    /// be shared for each occurrence or explicitly to occurrences of IfcObject. It identifies the relationship of the set of IfcPropertySet and well-defined IfcPropertyTemplate to occurrence of IfcObject as of one or more grouped inside an IfcPropertySetDefinition that can be shared between many objects.
    /// </remarks>
    [ApexResourceAttribute(ClassID.IfcRelDefinesByProperties)]
    public class IfcRelDefinesByProperties : IfcRelDefines
    {
        /// <summary>
        /// The IFC type name for this class: IfcRelDefinesByProperties.
        /// </summary>
        new public const string TypeName = "IFCRELDEFINESBYPROPERTIES";

        [ApexResourceAttribute(320)]
        public IfcPropertySetDefinition RelatingPropertyDefinition
        {
            get
            {
                return GetChild<IfcPropertySetDefinition>();
            }
        }


        /// <summary>
        /// Assigns attributes from an instance.
        /// </summary>
        /// <param name="parent">The intance that is calling for this method.</param>
        /// <param name="context">The context.</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // The relationship's subnodes are always compressed, whatever the compress flag says.
            CompressSubNodes(true, true);
        }
    }
}

using System;
using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Assignment of a type to occurrences of that type.
    /// </summary>
    [ApexResourceAttribute(ClassID.IfcRelDefinesByType)]
    public class IfcRelDefinesByType : IfcRelDefines
    {
        /// <summary>
        /// The IFC type name for this class: IfcRelDefinesByType.
        /// </summary>
        new public const string TypeName = "IFCRELDEFINESBYTYPE";

        /// <summary>
        /// Type define that applies to all occurrences as setting the common type properties.
        /// </summary>
        [ApexResourceAttribute(320)]
        public IfcTypeObject RelatingType
        {
            get
            {
                return GetChild<IfcTypeObject>();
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
            CompressSubNodes(true, true);
        }
        
        /// <summary>
        /// Serves as string representation.
        /// </summary>
        public override string ToString()
        {
            // RelatingType is not null-checked here.
            return base.ToString() + " for " + RelatingType.ToString();
        }
    }
}

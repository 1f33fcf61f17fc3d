using System;
using System.Text;
using Apex;
using System.Linq;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Pre-defined item is a pre-defined style element that can be presented for a geometric or annonational element (i.e. styled item). 
    /// </summary>
    /// <remarks>The instantiable  pre-defined items that carry generated text colours and fonts are derived from the pre-defined items. 
    /// <para>Implementation Level: Level 2 - Setting styles easier.</para></remarks>
    public abstract class IfcPreDefinedItem : IfcEntity
    {
        /// <summary>
        /// Gets the ParentTypes.
        /// </summary>
        public override Type[] ParentTypes
        {
            get
            {
                // Pre-defined items are legal only under a presentation style assignment.
                return new Type[] { typeof(IfcPresentationStyleAssignment) };
            }
        }


        /// <summary>
        /// Name as contained in the name field of the CAD modelling system.
        /// </summary>
        /// <remarks>The name attribute is used only if an item is indentified by name (as defined by a concrete subtype) as done in current data exchange.</remarks>
        [ApexResourceAttribute(309)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }


        /// <summary>
        /// Assigns attributes from an instance.
        /// </summary>
        /// <remarks>>This method is called on a given instance and its parent, and should assign  all values needed to recreate the details of a step clause.
        /// 
        /// </remarks>
        /// <param name="parent">The intance that is calling for this method.</param>
        /// <param name="context">The assigncontext that is holding all assigned instances during this stepclause is read by the Deserializer.</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base AssignAttributes is not called here, so only the name is taken from
            // attribute 0, and it is read as required.
            Name = GetValue(0);
        }


        /// <summary>
        /// Serves as string representation.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());

            // The "=Name" suffix is left off when the name is null or empty.
            if (!string.IsNullOrEmpty(Name))
            {
                sb.Append("=");
                sb.Append(Name);
            }

            return sb.ToString();
        }



    }
}

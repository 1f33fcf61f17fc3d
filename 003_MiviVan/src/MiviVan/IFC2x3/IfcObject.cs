using System;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Object.
    /// </summary>
    public abstract class IfcObject : IfcObjectDefinition
    {
        private string objectType;

        /// <summary>
        /// The particular type of object.
        /// </summary>
        [ApexResource(310)]
        public string ObjectType
        {
            get
            {
                return objectType;
            }
            set
            {
                objectType = value;
            }
        }

        /// <summary>
        /// Assigns the attributes.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="context">The context.</param>
        /// <param name="compress">if set to <c>true</c> [compress].</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base reads its attributes first; the object type then comes from attribute 4 and
            // may be null.
            base.AssignAttributes(parent, context, compress);
            objectType = GetOptionalValue(4);
        }

        /// <summary>
        /// Serializes the specified ar.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // This follows the base data in the archive, so the read and write order must match.
            ar.Serialize(ref objectType);
        }
    }
}

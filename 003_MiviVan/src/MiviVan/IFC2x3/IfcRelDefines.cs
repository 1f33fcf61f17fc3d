using System;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The defines object relationship is used to relate object definitions (types) with object occurrences, or to relate property sets with objects.
    /// </summary>
    public abstract class IfcRelDefines : IfcRelationship
    {
        /// <summary>
        /// Entities that are the defines.
        /// </summary>
        [ApexResourceAttribute(310)]
        public IfcObject[] RelatedObjects
        {
            get
            {
                return GetChilds<IfcObject>();
            }
        }

        /// <summary>
        /// Serves as string representation.
        /// </summary>
        /// <returns>A  <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
        public override string ToString()
        {
            IfcObject[] subs = this.RelatedObjects;
            // A single object is named directly; otherwise a count is shown, for example "3
            // objects", and "0 objects" when the list is empty.
            return base.ToString() + " for " + ((subs.Length == 1) ? subs[0].ToString() : subs.Length.ToString() + " objects");
        }
    }
}

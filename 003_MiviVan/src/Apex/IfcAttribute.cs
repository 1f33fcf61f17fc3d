/*
 * Attribute that carries a single type-name string, given to the constructor and read back through
 * TypeName.
 */
using System;

namespace Apex
{
    public class IfcAttribute : Attribute
    {
        private string typeName;

        public string TypeName
        {
            get { return typeName; }
        }

        public IfcAttribute(string typeName)
        {
            this.typeName = typeName;
        }

    }
}

/*
 * Defines two small node types: a grouping node whose text is a fixed placeholder, and a reference
 * that records a from/to pair of numeric IDs.
 */
using System.Runtime.CompilerServices;

using Apex;

namespace MiviVan
{
    [ApexResource(ClassID.IfcDataGroup)]
    public class IfcDataGroup : IfcNonFileNode
    {
        public override string ToString() { return "(...)"; }
    }

    [ApexResource(ClassID.IfcData)]
    public class IfcLineNumberReference : IfcReference
    {
        int fromID;
        int toID;

        public int FromID { get { return fromID; } }
        public int ToID { get { return toID; } }

        public IfcLineNumberReference() { }

        public IfcLineNumberReference(int fromID, int toID)
        {
            this.fromID = fromID;
            this.toID = toID;
            // Ref points to this object itself. The parameterless constructor leaves Ref unset and
            // both IDs at zero.
            this.Ref = this;
        }

        /// <summary>
        /// For example, IDs 12 and 40 print as "#12 -&gt; #40".
        /// </summary>
        public override string ToString() { return "#" + fromID.ToString() + " -> #" + toID.ToString(); }

    }
}

/*
 * Abstract process object whose only addition places instances in the Processes bucket.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    public abstract class IfcProcess : IfcObject, IIfcProcess
    {
        internal override Bucket Bucket
        {
            get
            {
                return Bucket.Processes;
            }
        }
    }
}

/*
 * Abstract resource object whose only addition places instances in the Resources bucket.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    public abstract class IfcResource : IfcObject, IIfcResource
    {
        internal override Bucket Bucket
        {
            get
            {
                return Bucket.Resources;
            }
        }
    }
}

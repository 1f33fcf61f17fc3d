/*
 * Abstract control object, and any subclass that does not override Bucket is filed under Controls.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    public abstract class IfcControl : IfcObject, IIfcControl
    {
        protected IfcControl()
            : base()
        {
        }

        internal override Bucket Bucket => Bucket.Controls;
    }
}

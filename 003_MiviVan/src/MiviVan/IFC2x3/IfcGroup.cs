/*
 * A group object whose only addition is placing its instances in the Groups bucket.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcGroup)]
    public class IfcGroup : IfcObject, IIfcGroup
    {
        public const string TypeName = "IFCGROUP";

        internal override Bucket Bucket
        {
            get
            {
                return Bucket.Groups;
            }
        }
    }
}

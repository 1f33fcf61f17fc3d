/*
 * Pairs an optional usage name, read from attribute 2, with a referenced object built from
 * attribute 3 as an IfcObjectReferenceSelect child node. The base reads first without compression,
 * and sub-nodes are compressed once at the end if asked. Only the usage name is archived after the
 * base data.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcPropertyReferenceValue)]
    public class IfcPropertyReferenceValue : IfcSimpleProperty
    {
        public new const string TypeName = "IFCPROPERTYREFERENCEVALUE";

        string usageName;

        [ApexResource(310)]
        public string UsageName
        {
            get { return usageName; }
        }

        [ApexResource(311)]
        public IfcObjectReferenceSelect PropertyReference
        {
            get { return GetChild<IfcObjectReferenceSelect>(); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            usageName = GetOptionalValue(2, "");
            AssignAttributes<IfcObjectReferenceSelect>(3, context, compress);

            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref usageName);
        }
    }
}

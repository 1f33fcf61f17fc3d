/*
 * Adds a usage name, read from attribute 2, to a property whose nested IfcProperty children form
 * HasProperties. Assignment runs the base first with compression off, then compresses sub-nodes
 * once if asked. Serialization appends only the usage name after the base data.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcComplexProperty)]
    public class IfcComplexProperty : IfcProperty
    {
        public new const string TypeName = "IFCCOMPLEXPROPERTY";

        string usageName;

        [ApexResource(310)]
        public string UsageName
        {
            get { return usageName; }
        }

        [ApexResource(311)]
        public IfcProperty[] HasProperties
        {
            get { return this.GetChilds<IfcProperty>(); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            usageName = GetValue(2, "");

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

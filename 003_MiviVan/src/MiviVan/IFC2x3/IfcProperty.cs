/*
 * Abstract property that reads a required name (attribute 0) and an optional description
 * (attribute 1); IfcPropertySet is its declared parent type, and it belongs to the Properties
 * sub-bucket.
 */
using System;
using Apex;
using MiviVan;


namespace MiviVan.IFC2x3
{
    public abstract class IfcProperty : IfcEntity
    {
        string description;

        public override Type[] ParentTypes => new Type[] { typeof(IfcPropertySet) };

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            Name = GetValue(0, "");
            // No compression happens here; IfcPropertySingleValue compresses only after reading
            // attributes 2 and 3.
            description = GetOptionalValue(1, "");
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            /* IFC2x3 */
            if (ar.Version >= 0x0B)
                ar.Serialize(ref description);
        }

        [ApexResource(300)]
        public override String Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [ApexResource(301)]
        public String Description => description;

        internal override SubBucket SubBucket => SubBucket.Properties;
    }
}

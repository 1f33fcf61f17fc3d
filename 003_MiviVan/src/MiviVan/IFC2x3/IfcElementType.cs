/*
 * Abstract element type that reads attribute 8 as its element type after the base's tag at 7, and
 * archives it after the base data.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    public abstract class IfcElementType : IfcTypeProduct
    {
        string elementType;

        protected IfcElementType()
            : base()
        {
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Nothing compresses at this level, since the base gets false and no call follows; the
            // shown subclasses compress after reading attribute 9.
            base.AssignAttributes(parent, context, false);
            elementType = GetOptionalValue(8, "");
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref elementType);
        }

        [ApexResource(330)]
        public String ElementType => elementType;
    }
}

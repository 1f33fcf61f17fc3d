/*
 * Pairs a named unit, taken from the node's children, with an integer exponent that is read from
 * attribute 1 and written to the archive after the base data.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcDerivedUnitElement4)]
    public class IfcDerivedUnitElement : IfcEntity
    {
        public const string TypeName = "IFCDERIVEDUNITELEMENT";

        int exponent;

        [ApexResource(310)]
        public IfcNamedUnit Unit => this.GetChild<IfcNamedUnit>();

        [ApexResource(311)]
        public int Exponent => exponent;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base is told not to compress, so this node's attributes are read before
            // CompressSubNodes runs.
            base.AssignAttributes(parent, context, false);

            // A missing exponent reads as 0.
            this.exponent = this.GetInt(1, 0);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref exponent);
        }
    }
}

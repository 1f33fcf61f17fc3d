/*
 * Reads three optional text attributes of a context from positions 4, 5 and 6, and exposes
 * representation contexts and units as optional children. An absent attribute becomes an empty
 * string. Serialize writes the three strings after the base data in the order objectType,
 * longName, phase.
 */
namespace MiviVan.IFC4
{
    using Apex;

    // ReSharper disable once InconsistentNaming
    public abstract class IfcContext : IfcObjectDefinition
    {
        private string objectType;
        private string longName;
        private string phase;

        [ApexResource(320)]
        public string ObjectType => this.objectType;

        [ApexResource(321)]
        public string LongName => this.longName;

        [ApexResource(322)]
        public string Phase => this.phase;

        [ApexResource(323)]
        public IfcRepresentationContext[] RepresentationContexts => this.GetOptionalChilds<IfcRepresentationContext>();

        [ApexResource(324)]
        public IfcUnitAssignment UnitsInContext => this.GetOptionalChild<IfcUnitAssignment>();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.objectType = this.GetOptionalValue(4, string.Empty);
            this.longName = this.GetOptionalValue(5, string.Empty);
            this.phase = this.GetOptionalValue(6, string.Empty);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Reading and writing an archive go through these same calls, so this order must not
            // change.
            ar.Serialize(ref this.objectType);
            ar.Serialize(ref this.longName);
            ar.Serialize(ref this.phase);
        }
    }
}

/*
 * A type object with an applicable occurrence text from attribute 4, which is empty when absent,
 * and optional property set children. It compresses sub-nodes on request, writes the text after
 * the base data and is filed under Bucket.Types.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcTypeObject4)]
    // ReSharper disable once InconsistentNaming
    public class IfcTypeObject : IfcObjectDefinition, IIfcType
    {
        public const string TypeName = "IFCTYPEOBJECT";

        private string applicableOccurrence;

        [ApexResource(320)]
        public string ApplicableOccurrence => this.applicableOccurrence;

        [ApexResource(321)]
        public IfcPropertySetDefinition[] HasPropertySets => this.GetOptionalChilds<IfcPropertySetDefinition>();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.applicableOccurrence = this.GetOptionalValue(4, string.Empty);
            if (compress)
            {
                this.CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.applicableOccurrence);
        }

        internal override Bucket Bucket => Bucket.Types;
    }
}

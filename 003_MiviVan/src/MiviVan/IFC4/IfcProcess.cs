/*
 * Adds identification and long description strings to an object. They are read from attributes 5
 * and 6 with empty strings as defaults and written after the base data in that order, and
 * processes are filed under Bucket.Processes.
 */
namespace MiviVan.IFC4
{
    using Apex;

    // ReSharper disable once InconsistentNaming
    public abstract class IfcProcess : IfcObject, IIfcProcess
    {
        private string identification;
        private string longDescription;

        [ApexResource(330)]
        public string Identification { get => this.identification; set => this.identification = value; }

        [ApexResource(331)]
        public string LongDescription { get => this.longDescription; set => this.longDescription = value; }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.identification = this.GetOptionalValue(5, string.Empty);
            this.longDescription = this.GetOptionalValue(6, string.Empty);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Reading and writing use this same sequence, so identification must stay before
            // longDescription.
            ar.Serialize(ref this.identification);
            ar.Serialize(ref this.longDescription);
        }

        internal override Bucket Bucket => Bucket.Processes;
    }
}

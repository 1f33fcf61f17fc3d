/*
 * Adds an identification string to an object, read from attribute 5 with an empty string as the
 * default. It is stored in the archive after the base data, and controls are filed under
 * Bucket.Controls.
 */
namespace MiviVan.IFC4
{
    using Apex;

    // ReSharper disable once InconsistentNaming
    public abstract class IfcControl : IfcObject, IIfcControl
    {
        private string identification;

        [ApexResource(330)]
        public string Identification { get => this.identification; set => this.identification = value; }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // IfcObject has already read attribute 4, so this class starts at 5.
            this.identification = this.GetOptionalValue(5, string.Empty);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.identification);
        }

        internal override Bucket Bucket => Bucket.Controls;
    }
}

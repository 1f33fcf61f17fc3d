/*
 * Adds the object type text to an object definition. It is read from attribute 4, becomes an empty
 * string when absent, and is serialized right after the base data.
 */
namespace MiviVan.IFC4
{
    using Apex;

    // ReSharper disable once InconsistentNaming
    public abstract class IfcObject : IfcObjectDefinition
    {
        private string objectType;

        [ApexResource(320)]
        public string ObjectType { get => this.objectType; set => this.objectType = value; }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.objectType = this.GetOptionalValue(4, string.Empty);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Subclasses call this before writing their own fields, so this field always comes
            // before theirs in the archive.
            ar.Serialize(ref this.objectType);
        }
    }
}

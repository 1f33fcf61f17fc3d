namespace MiviVan.IFC2x3
{
    /// <summary>
    /// EXPRESS definition
    /// ENTITY IfcFurnishingElement;
    /// SUBTYPE OF (IfcElement);
    /// WHERE
    /// END_ENTITY;
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcFurnishingElement)]
    internal class IfcFurnishingElement : IfcElement
    {
        public new const string TypeName = "IFCFURNISHINGELEMENT";

        /// <summary>
        /// Adds nothing over the base rendering.
        /// </summary>
        protected override void Render(Apex.RenderContext context) {
            base.Render(context);
        }
    }
}

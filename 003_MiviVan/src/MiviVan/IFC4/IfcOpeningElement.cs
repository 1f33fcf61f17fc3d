/*
 * Reads the opening's optional predefined type from attribute index 8 into a nullable sbyte after
 * the base attributes, writes it to the archive after the base fields, and keeps the base
 * rendering unchanged.
 */
namespace MiviVan.IFC4
{
    using System;
    using Apex;

    [ApexResource(ClassID.IfcOpeningElement4)]
    public class IfcOpeningElement : IfcFeatureElementSubtraction, IIfcDefaultToHidden
    {
        public const string TypeName = "IFCOPENINGELEMENT";
        private System.Nullable<sbyte> predefinedType;

        [ApexResource(350)]
        public System.Nullable<IfcOpeningElementTypeEnum> PredefinedType { get { return this.predefinedType.HasValue ? (IfcOpeningElementTypeEnum?)this.predefinedType.Value : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            this.predefinedType =
                IfcNode.GetOptionalEnum<IfcOpeningElementTypeEnum>(this, 8);

            if(compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref this.predefinedType);
        }

        /// <summary>
        /// This override only forwards the call and adds nothing to the base rendering.
        /// </summary>
        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }
}

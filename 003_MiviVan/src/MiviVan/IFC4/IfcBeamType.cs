/*
 * Reads the beam type's required predefined-type enum from attribute index 9 after the base
 * attributes, stores it as an sbyte, and writes it to the archive after the base fields.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcBeamType4)]
    public class IfcBeamType : IfcBuildingElementType, IBuildingElementsDomain
    {
        public const string TypeName = "IFCBEAMTYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcBeamTypeEnum PredefinedType { get { return (IfcBeamTypeEnum)this.predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // This read happens before compression, which runs last and only when compress is
            // true.
            this.predefinedType =
                IfcNode.GetEnum<IfcBeamTypeEnum>(this, 9);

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
    }
}

/*
 * Reads a dimension-curve terminator's role from attribute position 4, after the base terminator
 * attributes. The role is kept as an sbyte that the Role getter casts back to
 * IfcDimensionExtentUsage, and it is written after the base data.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcDimensionCurveTerminator)]
    public class IfcDimensionCurveTerminator : IfcTerminatorSymbol
    {
        public const string TypeName = "IFCDIMENSIONCURVETERMINATOR";

        private sbyte role;

        [Apex.ApexResource(320)]
        public IfcDimensionExtentUsage Role
        {
            get
            {
                return (IfcDimensionExtentUsage)role;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            role = GetEnum<IfcDimensionExtentUsage>(4);

            // This runs only after role has been read, because the base call above was told not to
            // compress.
            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref role);
        }
    }
}

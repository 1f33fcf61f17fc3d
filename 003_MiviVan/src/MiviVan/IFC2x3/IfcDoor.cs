/*
 * Door element with an optional overall height and width from attributes 8 and 9, stored as
 * nullable doubles and archived in that order after the base data.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcDoor)]
    public class IfcDoor : IfcBuildingElement, IBuildingElementsDomain
    {
        public const string TypeName = "IFCDOOR";

        private Nullable<Double> overallHeight;
        private Nullable<Double> overallWidth;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Absent values stay null rather than becoming 0, so a door with no size reports null
            // for both.
            overallHeight = GetOptionalDouble(8);
            overallWidth = GetOptionalDouble(9);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Height precedes width in the archive, and reordering them changes the layout.
            ar.SerializeExFloat(ref overallHeight);
            ar.SerializeExFloat(ref overallWidth);
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }

        [ApexResource(340)]
        public Nullable<Double> OverallHeight => overallHeight;

        [ApexResource(341)]
        public Nullable<Double> OverallWidth => overallWidth;
    }
}

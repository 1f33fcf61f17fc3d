/*
 * Curve style font entity: attribute 0 becomes Name, and its pattern entries are read back as
 * IfcCurveStyleFontPattern child nodes.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcCurveStyleFont)]
    public class IfcCurveStyleFont : IfcEntity
    {
        public const String TypeName = "IFCCURVESTYLEFONT";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // base.AssignAttributes is not called here, and a missing name gives an empty string.
            Name = GetOptionalValue(0, "");
            CompressSubNodes();
        }

        /// <summary>
        /// The override forwards to base unchanged, and only the ApexResource id attached differs.
        /// </summary>
        [ApexResource(302)]
        public override String Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [ApexResource(303)]
        public IfcCurveStyleFontPattern[] PatternList => GetChilds<IfcCurveStyleFontPattern>();
    }
}

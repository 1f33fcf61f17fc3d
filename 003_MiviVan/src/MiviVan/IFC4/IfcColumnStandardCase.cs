/*
 * Declares an IFC4 column standard-case entity with no attributes of its own; AssignAttributes
 * runs the base population uncompressed and then compresses sub nodes when asked.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcColumnStandardCase4)]
    public class IfcColumnStandardCase : IfcColumn, IBuildingElementsDomain
    {
        public new const string TypeName = "IFCCOLUMNSTANDARDCASE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }
    }
}

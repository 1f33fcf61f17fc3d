/*
 * Relates property sets to a template. Both getters look up children by type, and AssignAttributes
 * and Serialize add nothing beyond the base class apart from optional compression.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelDefinesByTemplate4)]
    public class IfcRelDefinesByTemplate : IfcRelDefines
    {
        public new const string TypeName = "IFCRELDEFINESBYTEMPLATE";

        /// <summary>
        /// Returns every IfcPropertySetDefinition child as an array.
        /// </summary>
        [ApexResource(320)]
        public IfcPropertySetDefinition[] RelatedPropertySets { get { return GetChilds<IfcPropertySetDefinition>(); } }

        [ApexResource(321)]
        public IfcPropertySetTemplate RelatingTemplate { get { return GetChild<IfcPropertySetTemplate>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

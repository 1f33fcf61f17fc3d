/*
 * Nests objects under a relating object. All IfcObjectDefinition children are kept in order: the
 * first is the relating object and the rest are the nested objects.
 */
using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelNests4)]
    public class IfcRelNests : IfcRelDecomposes
    {
        public new const string TypeName = "IFCRELNESTS";

        [ApexResource(320)]
        public IfcObjectDefinition RelatingObject { get { return GetChild<IfcObjectDefinition>(0); } }

        [ApexResource(321)]
        public IfcObjectDefinition[] RelatedObjects { get { return GetChilds<IfcObjectDefinition>().Skip(1).ToArray(); } }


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

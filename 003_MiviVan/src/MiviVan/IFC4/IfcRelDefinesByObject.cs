/*
 * Relates objects to a defining object. All IfcObject children are kept in one list: the last one
 * is the relating object and all the others are related objects.
 */
using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelDefinesByObject4)]
    public class IfcRelDefinesByObject : IfcRelDefines
    {
        public new const string TypeName = "IFCRELDEFINESBYOBJECT";

        [ApexResource(320)]
        public IfcObject[] RelatedObjects { get { IfcObject[] os = GetChilds<IfcObject>(); return os.Take(os.Length - 1).ToArray(); } }

        [ApexResource(321)]
        public IfcObject RelatingObject { get { return GetChilds<IfcObject>().Last(); } }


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

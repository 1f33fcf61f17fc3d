/*
 * Relates objects to a type object. Related objects and the relating type are both found among the
 * child nodes by type, and ToString appends the type's own text to the base text.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelDefinesByType4)]
    public class IfcRelDefinesByType : IfcRelDefines
    {
        public new const string TypeName = "IFCRELDEFINESBYTYPE";

        [ApexResource(320)]
        public IfcObject[] RelatedObjects { get { return GetChilds<IfcObject>(); } }

        [ApexResource(321)]
        public IfcTypeObject RelatingType { get { return GetChild<IfcTypeObject>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }


        public override string ToString()
        {
            // Calls ToString on RelatingType, so the type child must be present.
            return base.ToString() + " for " + RelatingType.ToString();
        }
    }
}

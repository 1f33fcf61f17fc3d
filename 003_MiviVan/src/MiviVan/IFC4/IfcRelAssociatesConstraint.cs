/*
 * Links a constraint to objects. It stores the optional intent text from position 5 as a field,
 * and returns the constraint through a child lookup. Only the intent is archived beyond the base
 * fields.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelAssociatesConstraint4)]
    public class IfcRelAssociatesConstraint : IfcRelAssociates
    {
        public new const string TypeName = "IFCRELASSOCIATESCONSTRAINT";

        private string intent;

        [ApexResource(330)]
        public string Intent { get { return intent; } }

        [ApexResource(331)]
        public IfcConstraint RelatingConstraint { get { return GetChild<IfcConstraint>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Optional, so intent is null when the attribute is absent.
            intent = GetOptionalValue<string>(5);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref intent);
        }
    }
}

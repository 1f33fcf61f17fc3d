/*
 * Abstract base for structural activities. It reads the required global-or-local enum at position
 * 8 into an sbyte field, and looks up the applied load as a child node.
 */
using Apex;

namespace MiviVan.IFC4
{
    public abstract class IfcStructuralActivity : IfcProduct, IStructuralAnalysisDomain
    {
        [ApexResource(340)]
        public IfcStructuralLoad AppliedLoad { get { return GetChild<IfcStructuralLoad>(); } }

        /// <summary>
        /// The enum value is stored as an sbyte and cast back in the getter.
        /// </summary>
        private sbyte globalOrLocal;

        [ApexResource(341)]
        public IfcGlobalOrLocalEnum GlobalOrLocal { get { return (IfcGlobalOrLocalEnum)globalOrLocal; } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The compress flag is not acted on at this level, since CompressSubNodes is never
            // called here.
            base.AssignAttributes(parent, context, false);

            globalOrLocal = GetEnum<IfcGlobalOrLocalEnum>(8);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref globalOrLocal);
        }
    }
}

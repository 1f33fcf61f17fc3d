/*
 * Extends the one-direction repeat factor with a second repeat vector taken from a child node. It
 * reads no attributes itself, compresses sub-nodes after the base read when asked, and serializes
 * nothing beyond the base.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcTwoDirectionRepeatFactor)]
    public class IfcTwoDirectionRepeatFactor : IfcOneDirectionRepeatFactor
    {
        public const string TypeName = "IFCTWODIRECTIONREPEATFACTOR";

        [Apex.ApexResource(320)]
        public IfcVector SecondRepeatFactor
        {
            get
            {
                return GetChild<IfcVector>();
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

/*
 * Abstract reinforcing element, tagged with IStructuralElementsDomain. It reads an optional steel
 * grade string from attribute position 8 after the base attributes and writes it after the base
 * data.
 */
namespace MiviVan.IFC2x3
{
    public abstract class IfcReinforcingElement : IfcBuildingElementComponent, IStructuralElementsDomain
    {
        private string steelGrade;

        [Apex.ApexResource(340)]
        public string SteelGrade
        {
            get
            {
                return steelGrade;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            steelGrade = GetOptionalValue(8);
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref steelGrade);
        }
    }
}

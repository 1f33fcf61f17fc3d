/*
 * Extends the swept disk solid with an optional fillet radius that is read from attribute 5 and
 * stored through the archive as a nullable value.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcSweptDiskSolidPolygonal4)]
    public class IfcSweptDiskSolidPolygonal : IfcSweptDiskSolid
    {
        public const string TypeName = "IFCSWEPTDISKSOLIDPOLYGONAL";

        private double? filletRadius;

        [ApexResource(320)]
        public double? FilletRadius => filletRadius;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Stays null when the attribute is absent, so consumers must handle a missing radius.
            this.filletRadius = this.GetOptionalDouble(5);

            if (compress)
                CompressSubNodes();

        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.SerializeExFloat(ref filletRadius); 
        }
    }


}

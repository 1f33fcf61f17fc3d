/*
 * Describes a service life factor by its type enum and up to three measure values held as child
 * nodes. The type comes from attribute 4 and the measures from attributes 5, 6 and 7. Only the
 * type is archived after the base data.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcServiceLifeFactor)]
    public class IfcServiceLifeFactor : IfcPropertySetDefinition
    {
        public new const string TypeName = "IFCSERVICELIFEFACTOR";

        sbyte predefinedType;

        [ApexResource(310)]
        public IfcServiceLifeFactorTypeEnum PredefinedType
        {
            get { return (IfcServiceLifeFactorTypeEnum)predefinedType; }
        }

        [ApexResource(311)]
        public IfcMeasureValue UpperValue
        {
            // The upper value is looked up as an optional child, while the two getters below fetch
            // children by position.
            get { return GetOptionalChild<IfcMeasureValue>(); }
        }

        /// <summary>
        /// Upper, most-used and lower are the first, second and third IfcMeasureValue children;
        /// each slot keeps its select even when the value is absent.
        /// </summary>
        [ApexResource(312)]
        public IfcMeasureValue MostUsedValue
        {
            get { return GetChild<IfcMeasureValue>(1); }
        }

        [ApexResource(313)]
        public IfcMeasureValue LowerValue
        {
            get { return GetChild<IfcMeasureValue>(2); }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcServiceLifeFactorTypeEnum>(4);

            // These three calls must stay in this order, because the position-based getters map
            // the first, second and third measure children to upper, most-used and lower.
            AssignAttributes<IfcMeasureValue>(5, context, compress);
            AssignAttributes<IfcMeasureValue>(6, context, compress);
            AssignAttributes<IfcMeasureValue>(7, context, compress);

            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }
}

/*
 * Reads a transport element's optional operation type, weight capacity and count capacity from
 * attribute positions 8, 9 and 10, after the base element attributes, then compresses sub-nodes if
 * asked. The type is kept as a nullable sbyte and turned back into a nullable enum on read.
 * Serialize writes type, weight and count in that order.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcTransportElement)]
    public class IfcTransportElement : IfcElement
    {
        public const string TypeName = "IFCTRANSPORTELEMENT";

        /// <summary>
        /// Unlike the weight, the count is a plain int and cannot record absence. GetOptionalInt is
        /// given 0 as its second argument.
        /// </summary>
        private int capacityByNumber;

        private double? capacityByWeight;

        private sbyte? operationType;

        [Apex.ApexResource(340)]
        public IfcTransportElementTypeEnum? OperationType
        {
            get
            {
                // An unset sbyte yields null; otherwise its value is cast to
                // IfcTransportElementTypeEnum.
                if (!operationType.HasValue)
                    return null;

                return (IfcTransportElementTypeEnum)operationType.GetValueOrDefault();
            }
        }

        [Apex.ApexResource(341)]
        public double? CapacityByWeight
        {
            get
            {
                return capacityByWeight;
            }
        }

        [Apex.ApexResource(342)]
        public int CapacityByNumber
        {
            get
            {
                return capacityByNumber;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            operationType = GetOptionalEnum<IfcTransportElementTypeEnum>(8);
            capacityByWeight = GetOptionalDouble(9);
            capacityByNumber = GetOptionalInt( 10, 0);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref operationType);
            ar.SerializeExFloat(ref capacityByWeight);
            ar.Serialize(ref capacityByNumber);
        }
    }
}

/*
 * Holds a structural load group. After the base class has read its attributes, it reads three
 * required enums at positions 5 to 7, an optional coefficient at 8 and optional purpose text at 9.
 * It then compresses sub-nodes once if asked. Serialize archives the same fields in the same
 * order.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcStructuralLoadGroup4)]
    public class IfcStructuralLoadGroup : IfcGroup, IStructuralAnalysisDomain
    {
        public new const string TypeName = "IFCSTRUCTURALLOADGROUP";

        private string purpose;
        /// <summary>
        /// Nullable double, so the coefficient stays null when the attribute is absent.
        /// </summary>
        private double? coefficient;
        /// <summary>
        /// The three enum values are stored as sbytes and cast back in their getters.
        /// </summary>
        private sbyte predefinedType;
        private sbyte actionType;
        private sbyte actionSource;

        [ApexResource(330)]
        public IfcLoadGroupTypeEnum PredefinedType { get { return (IfcLoadGroupTypeEnum)predefinedType; } }

        [ApexResource(331)]
        public IfcActionTypeEnum ActionType { get { return (IfcActionTypeEnum)actionType; } }

        [ApexResource(332)]
        public IfcActionSourceTypeEnum ActionSource { get { return (IfcActionSourceTypeEnum)actionSource; } }

        [ApexResource(333)]
        public double? Coefficient { get { return coefficient; } }

        [ApexResource(334)]
        public string Purpose { get { return purpose; } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // The three enums use GetEnum, the required form, while the coefficient and the
            // purpose use the optional readers.
            predefinedType = GetEnum<IfcLoadGroupTypeEnum>(5);
            actionType = GetEnum<IfcActionTypeEnum>(6);
            actionSource = GetEnum<IfcActionSourceTypeEnum>(7);
            coefficient = GetOptionalDouble(8);
            purpose = GetOptionalValue<string>(9);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
            ar.Serialize(ref actionType);
            ar.Serialize(ref actionSource);
            // The nullable coefficient is written with SerializeExFloat rather than the plain
            // Serialize overload used for the other fields.
            ar.SerializeExFloat(ref coefficient);
            ar.Serialize(ref purpose);
        }
    }
}

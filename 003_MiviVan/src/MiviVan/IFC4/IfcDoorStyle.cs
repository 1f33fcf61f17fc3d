/*
 * Holds a door style read from an IFC record. The base class reads attributes up to position 7.
 * Two required enums follow at 8 and 9, then two required booleans at 10 and 11. Serialize
 * archives them in declaration-independent order: operation, construction, then the two flags.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcDoorStyle4)]
    public class IfcDoorStyle : IfcTypeProduct
    {
        public new const string TypeName = "IFCDOORSTYLE";

        private bool parameterTakesPrecedence;
        private bool sizeable;
        /// <summary>
        /// The enum values are stored as sbyte and cast back in the getters.
        /// </summary>
        private sbyte operationType;
        private sbyte constructionType;

        [ApexResource(340)]
        public IfcDoorStyleOperationEnum OperationType { get { return (IfcDoorStyleOperationEnum)operationType; } }

        [ApexResource(341)]
        public IfcDoorStyleConstructionEnum ConstructionType { get { return (IfcDoorStyleConstructionEnum)constructionType; } }

        [ApexResource(342)]
        public bool ParameterTakesPrecedence { get { return parameterTakesPrecedence; } }

        [ApexResource(343)]
        public bool Sizeable { get { return sizeable; } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // GetEnum and GetValue are the required forms, unlike the GetOptional calls used for
            // optional attributes elsewhere.
            operationType = GetEnum<IfcDoorStyleOperationEnum>(8);
            constructionType = GetEnum<IfcDoorStyleConstructionEnum>(9);
            parameterTakesPrecedence = GetValue<bool>(10);
            sizeable = GetValue<bool>(11);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // This order (enums first, then the two booleans) defines the archive layout and
            // differs from the field declaration order.
            ar.Serialize(ref operationType);
            ar.Serialize(ref constructionType);
            ar.Serialize(ref parameterTakesPrecedence);
            ar.Serialize(ref sizeable);
        }
    }
}

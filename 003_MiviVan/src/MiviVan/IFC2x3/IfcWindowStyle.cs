/*
 * Window style type that reads construction and operation enums (attributes 8 and 9) and two flags
 * (10 and 11) after the inherited tag at 7, then archives all four in that order after the base
 * data.
 */
using System;
using Apex;
using MiviVan;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcWindowStyle)]
    public class IfcWindowStyle : IfcTypeProduct, IBuildingElementsDomain
    {
        public const String TypeName = "IFCWINDOWSTYLE";

        // required
        private SByte constructionType;
        private SByte operationType;
        private Boolean parameterTakesPrecedence;
        private Boolean sizeable;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base gets false, so reading the tag does not compress; this class then
            // compresses on every call after attribute 11.
            base.AssignAttributes(parent, context, false);
            constructionType = GetEnum<IfcWindowStyleConstructionEnum>(8);
            operationType = GetEnum<IfcWindowStyleOperationEnum>(9);
            // A missing flag reads as false.
            parameterTakesPrecedence = GetValue(10, false);
            sizeable = GetValue(11, false);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The order construction, operation, precedence, sizeable defines the archive layout
            // and must stay fixed.
            ar.Serialize(ref constructionType);
            ar.Serialize(ref operationType);
            ar.Serialize(ref parameterTakesPrecedence);
            ar.Serialize(ref sizeable);
        }

        [ApexResource(330)]
        public IfcWindowStyleConstructionEnum ConstructionType => (IfcWindowStyleConstructionEnum)constructionType;

        [ApexResource(331)]
        public IfcWindowStyleOperationEnum OperationType => (IfcWindowStyleOperationEnum)operationType;

        [ApexResource(332)]
        public Boolean ParameterTakesPrecedence => parameterTakesPrecedence;

        [ApexResource(333)]
        public Boolean Sizeable => sizeable;
    }
}

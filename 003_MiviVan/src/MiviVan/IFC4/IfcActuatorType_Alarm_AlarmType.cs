/*
 * Three IFC4 entity classes, an actuator type, an alarm occurrence and an alarm type, each add one
 * predefined-type enum to their base class and store it as an sbyte. AssignAttributes runs the
 * base population without compression, reads the enum from the node's attributes, and only then
 * compresses sub nodes if asked. Serialize appends the same field after the base data. The alarm
 * occurrence reads attribute 8 as optional, while both type classes read attribute 9 as required.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcActuatorType4)]
    public class IfcActuatorType : IfcDistributionControlElementType, IBuildingControlsDomain
    {
        public new const string TypeName = "IFCACTUATORTYPE";
        /// <summary>
        /// Holds the enum as a signed byte that PredefinedType casts back, so the enum's values
        /// must fit in -128 to 127.
        /// </summary>
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcActuatorTypeEnum PredefinedType { get { return (IfcActuatorTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passing false leaves compression to the end of this method, after attribute 9 has
            // been read.
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcActuatorTypeEnum>(9);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcAlarm4)]
    public class IfcAlarm : IfcDistributionControlElement, IBuildingControlsDomain
    {
        public new const string TypeName = "IFCALARM";
        /// <summary>
        /// Nullable because the alarm reads its predefined type as optional; a null here makes
        /// PredefinedType return null.
        /// </summary>
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcAlarmTypeEnum? PredefinedType { get { return (IfcAlarmTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcAlarmTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcAlarmType4)]
    public class IfcAlarmType : IfcDistributionControlElementType, IBuildingControlsDomain
    {
        public new const string TypeName = "IFCALARMTYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcAlarmTypeEnum PredefinedType { get { return (IfcAlarmTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcAlarmTypeEnum>(9);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }


}

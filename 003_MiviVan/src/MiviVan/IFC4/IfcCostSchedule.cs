/*
 * Holds a cost schedule read from an IFC record. Unlike most classes here, its properties have
 * setters. AssignAttributes reads positions 6 to 9 after the base class has read its own.
 * Serialize archives the fields in the same order.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcCostSchedule4)]
    public class IfcCostSchedule : IfcControl
    {
        public new const string TypeName = "IFCCOSTSCHEDULE";

        private string status, submittedOn, updateDate;
        /// <summary>
        /// Nullable sbyte holding the optional enum; a null value means the attribute was not
        /// given.
        /// </summary>
        private sbyte? predefinedType;

        [ApexResource(340)]
        public IfcCostScheduleTypeEnum? PredefinedType
        {
            get { return (IfcCostScheduleTypeEnum?)predefinedType; }
            // Assigning null clears the optional attribute.
            set { predefinedType = (sbyte?)value; }
        }

        [ApexResource(341)]
        public string Status { get { return status; } set { status = value; } }

        [ApexResource(342)]
        public string SubmittedOn { get { return submittedOn; } set { submittedOn = value; } }

        [ApexResource(343)]
        public string UpdateDate { get { return updateDate; } set { updateDate = value; } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base class gets false so that sub-node compression runs once, after this class's
            // attributes are read.
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcCostScheduleTypeEnum>(6);
            status = GetOptionalValue<string>(7);
            submittedOn = GetOptionalValue<string>(8);
            updateDate = GetOptionalValue<string>(9);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // The archive layout is this sequence of fields, and it follows the order the base
            // class writes first.
            ar.Serialize(ref predefinedType);
            ar.Serialize(ref status);
            ar.Serialize(ref submittedOn);
            ar.Serialize(ref updateDate);
        }
    }
}

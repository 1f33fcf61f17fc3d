/*
 * Holds an action request read from an IFC entity record. AssignAttributes lets the base class
 * read the earlier attributes, then reads positions 6 to 8 into private fields, and compresses
 * sub-nodes once at the end if asked. Serialize writes the fields after the base fields.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcActionRequest4)]
    public class IfcActionRequest : IfcControl
    {
        public new const string TypeName = "IFCACTIONREQUEST";

        private string status, longDescription;

        /// <summary>
        /// The enum is stored as a nullable sbyte and cast back on read, so null means the optional
        /// attribute was absent.
        /// </summary>
        private sbyte? predefinedType;

        [ApexResource(340)]
        public IfcActionRequestTypeEnum? PredefinedType { get { return (IfcActionRequestTypeEnum?)predefinedType; } }

        [ApexResource(341)]
        public string Status { get { return status; } }

        [ApexResource(342)]
        public string LongDescription { get { return longDescription; } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcActionRequestTypeEnum>(6);
            status = GetOptionalValue<string>(7);
            longDescription = GetOptionalValue<string>(8);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // This write order is the archive layout, so it must stay in step with the base class
            // and any reader of the archive.
            ar.Serialize(ref predefinedType);
            ar.Serialize(ref status);
            ar.Serialize(ref longDescription);
        }
    }
}

/*
 * Records ownership and change information for an object. The owning user and the last modifying
 * user are both IfcPersonAndOrganization children, picked by position, and the two applications
 * are picked the same way. The state, change action and both dates are read from attributes 2, 3,
 * 4 and 7, and are then passed to the archive in that order after the base data. The two dates use
 * -1 when they are not read from the source.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcOwnerHistory)]
    public class IfcOwnerHistory : IfcEntity
    {
        public const string TypeName = "IFCOWNERHISTORY";


        [ApexResource(301)]
        public IfcPersonAndOrganization OwningUser
        {
            get
            {
                // Index 0 picks the first child of this type; LastModifyingUser uses index 1, so
                // both depend on the order of the children.
                return GetChild<IfcPersonAndOrganization>(0);
            }
        }
        [ApexResource(302)]
        public IfcApplication OwningApplication
        {
            get
            {
                // Same positional rule as the users: index 0 is the owning application and index 1
                // the last modifying one.
                return GetChild<IfcApplication>(0);
            }
        }

        private sbyte? state;			// OPTIONAL

        [ApexResource(303)]
        public IfcStateEnum? State
        {
            get
            {
                if (state == null)
                {
                    return default(IfcStateEnum?);
                }
                return (IfcStateEnum?)state.GetValueOrDefault();
            }
            set
            {
                // A null value clears the optional state.
                state = (sbyte?)value;
            }
        }


        /// <summary>
        /// Kept as an int, while both GetEnum and the setter supply an sbyte-range value; the int
        /// is what goes to the archive.
        /// </summary>
        private int changeAction;			// UNIQUE MANDATORY	
        [ApexResource(304)]
        public IfcChangeActionEnum ChangeAction
        {
            get
            {
                return (IfcChangeActionEnum)changeAction;
            }
            set
            {
                changeAction = (sbyte)value;
            }
        }
        /// <summary>
        /// -1 here means attribute 4 was absent.
        /// </summary>
        private int lastModifiedDate;			// UNIQUE OPTIONAL		
        [ApexResource(305)]
        public int LastModifiedDate
        {
            get { return lastModifiedDate; }
            set { lastModifiedDate = value; }
        }
        [ApexResource(306)]
        public IfcPersonAndOrganization LastModifyingUser
        {
            get
            {
                return GetChild<IfcPersonAndOrganization>(1);
            }
        }

        [ApexResource(307)]
        public IfcApplication LastModifyingApplication
        {
            get
            {
                return GetChild<IfcApplication>(1);
            }
        }
        /// <summary>
        /// This is -1 when GetInt falls back to its default for attribute 7.
        /// </summary>
        private int creationDate;			// UNIQUE		
        [ApexResource(308)]
        public int CreationDate
        {
            get { return creationDate; }
            set { creationDate = value; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Indices 0, 1, 5 and 6 are skipped because they are the user and application
            // references, which are read from the children.
            state = GetOptionalEnum<IfcStateEnum>(2);
            changeAction = GetEnum<IfcChangeActionEnum>(3);
            lastModifiedDate = GetOptionalInt(4, -1);
            creationDate = GetInt(7, -1);

            CompressSubNodes();
        }


        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // The order state, changeAction, lastModifiedDate, creationDate fixes the archive
            // layout after the base data.
            ar.Serialize(ref state);
            ar.Serialize(ref changeAction);
            ar.Serialize(ref lastModifiedDate);
            ar.Serialize(ref creationDate);
        }
    }
}

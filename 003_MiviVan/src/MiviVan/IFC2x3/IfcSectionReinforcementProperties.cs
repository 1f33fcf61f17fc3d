using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The <see cref="IfcSectionReinforcementProperties"/> describes the reinforcement of a generalized cross section (<see cref="IfcSectionProperties"/>), it uses the letter C of the <see cref="IfcReinforcementBarProperties"/> as SectionType.
    /// </summary>
    [ApexResource(ClassID.IfcSectionReinforcementProperties)]
    public class IfcSectionReinforcementProperties : IfcEntity
    { // ENTITY
        public new const string TypeName = "IFCSECTIONREINFORCEMENTPROPERTIES";

        /// <summary>
        /// The start and end positions are required and stored as double. Only the transverse
        /// position is nullable.
        /// </summary>
        private double? transversePosition;
        private double longitudinalStartPosition;
        private double longitudinalEndPosition;
        private sbyte reinforcementRole;

        /// <summary>
        /// Measure of the distance along the longitudinal axis of the member, e.g. of a beam, at which the start of reinforcement is described.
        /// </summary>
        [ApexResource(310)]
        public double LongitudinalStartPosition
        {
            get { return this.longitudinalStartPosition; }
        }

        /// <summary>
        /// Measure of the distance along the longitudinal axis of the member, e.g. of a beam, at which the end of reinforcement is described.
        /// </summary>
        [ApexResource(311)]
        public double LongitudinalEndPosition
        {
            get { return this.longitudinalEndPosition; }
        }

        /// <summary>
        /// Measure of the distance at which the rebar are transversed.  For linear cross section description (e.g. polyline for beam section) the value is the cumulative distance along the contour line; for 2D-cross section description the value is taken in vertical direction from the defined origin (bottom left corner of the cross section) in accordance with the linear placement within the next level.
        /// </summary>
        [ApexResource(312)]
        public double? TransversePosition
        {
            get { return this.transversePosition; }
        }

        /// <summary>
        /// The role for reinforcement, e.g. MAIN for longitudinal reinforcement, or  SHEAR for shear reinforcement (stirrups).
        /// </summary>
        [ApexResource(313)]
        public IfcReinforcingBarRoleEnum ReinforcementRole
        {
            get { return (IfcReinforcingBarRoleEnum)this.reinforcementRole; }
        }

        /// <summary>
        /// Reference of the profile definition that is basis for the reinforcement.
        /// </summary>
        [ApexResource(314)]
        public IfcSectionProperties SectionDefinition
        {
            // This is a required single child, whereas CrossSectionReinforcementDefinitions may
            // hold several children of another type.
            get { return this.GetChild<IfcSectionProperties>(); }
        }

        /// <summary>
        /// Set of the cross section definitions of reinforcement.
        /// </summary>
        [ApexResource(315)]
        public IfcReinforcementBarProperties[] CrossSectionReinforcementDefinitions
        {
            get { return this.GetChilds<IfcReinforcementBarProperties>(); }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.longitudinalStartPosition = this.GetDouble(0);
            this.longitudinalEndPosition = this.GetDouble(1);
            this.transversePosition = this.GetOptionalDouble(2);
            // The role is read as a required enum and stored in an sbyte, which is then cast back
            // in the ReinforcementRole getter.
            this.reinforcementRole = this.GetEnum<IfcReinforcingBarRoleEnum>(3);
            if (compress)
                this.CompressSubNodes();

        }

        /// <exclude/>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.longitudinalStartPosition);
            ar.SerializeExFloat(ref this.longitudinalEndPosition);
            ar.SerializeExFloat(ref this.transversePosition);
            ar.Serialize(ref this.reinforcementRole);
        }
    }
}

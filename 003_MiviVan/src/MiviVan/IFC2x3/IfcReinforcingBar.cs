/*
 * Maps an IFC2x3 reinforcing bar onto typed fields. AssignAttributes reads positional attributes 9
 * to 13 after the base class has read the earlier ones, and Serialize streams the same five
 * values, in the same order, after the base fields. The two enumerations are stored as sbyte and
 * are cast to their enum types only in the getters.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcReinforcingBar INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcReinforcingBar)]
    public class IfcReinforcingBar : IfcReinforcingElement, IStructuralElementsDomain
    {
        public const string TypeName = "IFCREINFORCINGBAR";

        private double? barLength;
        private double nominalDiameter;
        private double crossSectionArea;
        /// <summary>
        /// Nullable, so an absent surface stays null and BarSurface returns a null enum instead of
        /// a defined member.
        /// </summary>
        private sbyte? barSurface;
        private sbyte barRole;

        #region attributes

        [ApexResource(350)]
        public double NominalDiameter { get { return nominalDiameter; } }

        [ApexResource(351)]
        public double CrossSectionArea { get { return crossSectionArea; } }

        [ApexResource(352)]
        public double? BarLength { get { return barLength; } }

        [ApexResource(353)]
        public IfcReinforcingBarRoleEnum BarRole { get { return (IfcReinforcingBarRoleEnum)barRole; } }

        [ApexResource(354)]
        public IfcReinforcingBarSurfaceEnum? BarSurface { get { return (IfcReinforcingBarSurfaceEnum?)barSurface; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passing false keeps the base from compressing sub-nodes, so compression happens
            // once, below, after this class has read its own attributes.
            base.AssignAttributes(parent, context, false);

            this.nominalDiameter = GetDouble(this, 9, 0.0);
            this.crossSectionArea = GetDouble(this, 10, 0.0);
            this.barLength = GetOptionalDouble(this, 11);
            this.barRole = GetEnum<IfcReinforcingBarRoleEnum>(this, 12);
            this.barSurface = GetOptionalEnum<IfcReinforcingBarSurfaceEnum>(this, 13);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            // Base fields are streamed first. The five blocks below must keep the same order for
            // writing and reading, or later values land in the wrong fields.
            base.Serialize(ar);
        {
            // Copying to a local and passing it by ref lets the archive replace the value, and
            // whatever it leaves is stored back in the field.
            double localValue = this.nominalDiameter;
            ar.SerializeExFloat(ref localValue);
            this.nominalDiameter = localValue;
        }
        {
            double localValue = this.crossSectionArea;
            ar.SerializeExFloat(ref localValue);
            this.crossSectionArea = localValue;
        }
        {
            double? localValue = this.barLength;
            ar.SerializeExFloat(ref localValue);
            this.barLength = localValue;
        }
        {
            // The enum travels as its raw sbyte, not as a float like the measures above.
            sbyte localValue = this.barRole;
            ar.Serialize(ref localValue);
            this.barRole = localValue;
        }
        {
            sbyte? localValue = this.barSurface;
            ar.Serialize(ref localValue);
            this.barSurface = localValue;
        }
        }
        #endregion serialization overrides
    }
}

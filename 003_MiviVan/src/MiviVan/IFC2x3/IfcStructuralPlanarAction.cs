/*
 * Adds a projected-or-true-length enumeration to an IFC2x3 structural action, handled as in the
 * linear action. GetEnum reads position 11, and Serialize appends one sbyte after the base fields.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcStructuralPlanarAction INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcStructuralPlanarAction)]
    public class IfcStructuralPlanarAction : IfcStructuralAction, IStructuralAnalysisDomain
    {
        public const string TypeName = "IFCSTRUCTURALPLANARACTION";

        /// <summary>
        /// Stored raw and cast to IfcProjectedOrTrueLengthEnum in the getter.
        /// </summary>
        private sbyte projectedOrTrue;

        #region attributes

        [ApexResource(350)]
        public IfcProjectedOrTrueLengthEnum ProjectedOrTrue { get { return (IfcProjectedOrTrueLengthEnum)projectedOrTrue; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Compression is deferred with false and done below, once position 11 is read.
            base.AssignAttributes(parent, context, false);

            this.projectedOrTrue = GetEnum<IfcProjectedOrTrueLengthEnum>(this, 11);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        {
            // Written after base.Serialize so the base layout ahead of it is unchanged.
            sbyte localValue = this.projectedOrTrue;
            ar.Serialize(ref localValue);
            this.projectedOrTrue = localValue;
        }
        }
        #endregion serialization overrides
    }
}

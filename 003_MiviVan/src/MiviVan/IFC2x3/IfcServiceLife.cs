/*
 * Records a service-life type and a duration for an IFC2x3 control. Both are read from positions 5
 * and 6 after the base attributes and streamed after the base fields, type first.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcServiceLife INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcServiceLife)]
    public class IfcServiceLife : IfcControl
    {
        public const string TypeName = "IFCSERVICELIFE";

        /// <summary>
        /// Required, so it is a plain double; 0.0 is the fallback passed when it is read.
        /// </summary>
        private double serviceLifeDuration;
        private sbyte serviceLifeType;

        #region attributes

        [ApexResource(320)]
        public IfcServiceLifeTypeEnum ServiceLifeType { get { return (IfcServiceLifeTypeEnum)serviceLifeType; } }

        [ApexResource(321)]
        public double ServiceLifeDuration { get { return serviceLifeDuration; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // False defers compression to the end of this method, after both positions are read.
            base.AssignAttributes(parent, context, false);

            this.serviceLifeType = GetEnum<IfcServiceLifeTypeEnum>(this, 5);
            this.serviceLifeDuration = GetDouble(this, 6, 0.0);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        {
            // The type is streamed before the duration, matching the read order rather than the
            // order the fields are declared.
            sbyte localValue = this.serviceLifeType;
            ar.Serialize(ref localValue);
            this.serviceLifeType = localValue;
        }
        {
            double localValue = this.serviceLifeDuration;
            ar.SerializeExFloat(ref localValue);
            this.serviceLifeDuration = localValue;
        }
        }
        #endregion serialization overrides
    }
}

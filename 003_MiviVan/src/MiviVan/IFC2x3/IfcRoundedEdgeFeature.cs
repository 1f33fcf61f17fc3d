/*
 * Adds an optional radius to an IFC2x3 edge feature. The radius is read from positional attribute
 * 9 after the base attributes and streamed after the base fields as a nullable double.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcRoundedEdgeFeature INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcRoundedEdgeFeature)]
    public class IfcRoundedEdgeFeature : IfcEdgeFeature, IBuildingComponentsDomain
    {
        public const string TypeName = "IFCROUNDEDEDGEFEATURE";

        /// <summary>
        /// Holds whatever GetOptionalDouble returns for position 9; Radius returns it unchanged.
        /// </summary>
        private double? radius;

        #region attributes

        [ApexResource(350)]
        public double? Radius { get { return radius; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passing false defers compression until after the radius is read.
            base.AssignAttributes(parent, context, false);

            this.radius = GetOptionalDouble(this, 9);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        {
            double? localValue = this.radius;
            // Uses the double? overload, so a null radius is handed to the archive as it is.
            ar.SerializeExFloat(ref localValue);
            this.radius = localValue;
        }
        }
        #endregion serialization overrides
    }
}

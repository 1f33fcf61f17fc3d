/*
 * Adds the roof shape enumeration to an IFC2x3 building element, reading it from positional
 * attribute 8 and streaming it as one sbyte after the base fields; rendering is left to the base
 * class.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcRoof INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcRoof)]
    public class IfcRoof : IfcBuildingElement, IBuildingElementsDomain
    {
        public const string TypeName = "IFCROOF";

        /// <summary>
        /// Raw enum value; ShapeType casts it to IfcRoofTypeEnum on each read.
        /// </summary>
        private sbyte shapeType;

        #region attributes

        [ApexResource(340)]
        public IfcRoofTypeEnum ShapeType { get { return (IfcRoofTypeEnum)shapeType; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // False defers sub-node compression to the end of this method, after position 8 is
            // read.
            base.AssignAttributes(parent, context, false);

            this.shapeType = GetEnum<IfcRoofTypeEnum>(this, 8);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
        {
            sbyte localValue = this.shapeType;
            ar.Serialize(ref localValue);
            this.shapeType = localValue;
        }
        }
        #endregion serialization overrides

        #region rendering

        /// <summary>
        /// Adds nothing of its own; all drawing is done by the base Render.
        /// </summary>
        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }

        #endregion rendering
    }
}

using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// The IfcFillAreaStyleHatching defines the fill area by applying a repeating pattern of hatch lines.
    /// </summary>
    /// <remarks>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY: New entity in IAI release 1.5.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </remarks>
    [ApexResource(ClassID.IfcFillAreaStyleHatching4)]
    public class IfcFillAreaStyleHatching : IfcGeometricRepresentationItem
    {

        /// <summary>
        /// Always reads "IFCFILLAREASTYLEHATCHING". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCFILLAREASTYLEHATCHING";
        
        /// <summary>
        /// Only the angle is archived. The two point references are fields that Serialize does not
        /// write.
        /// </summary>
        private double hatchLineAngle;
        
        private IfcCartesianPoint pointOfReferenceHatchLine;
        
        private IfcCartesianPoint patternStart;
        
        /// <summary>
        /// <para>The curve style of the hatch lines.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>ATTRIBUTE NAME: HatchLineAppearance</para>
        /// </summary>
        [ApexResource(310)]
        public IfcCurveStyle HatchLineAppearance
        {
            get
            {
                return IfcNode.GetChild<IfcCurveStyle>(this);
            }
        }

        /// <summary>
        /// <para>The start of the next hatch line, relative to the reference hatch line.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>ATTRIBUTE NAME: StartOfNextHatchLine</para>
        /// </summary>
        [ApexResource(311)]
        public IfcHatchLineDistanceSelect StartOfNextHatchLine
        {
            get
            {
                return IfcNode.GetChild<IfcHatchLineDistanceSelect>(this);
            }
        }

        /// <summary>
        /// <para>The reference point of the hatch lines.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>ATTRIBUTE NAME: PointOfReferenceHatchLine</para>
        /// </summary>
        [ApexResource(312)]
        public IfcCartesianPoint PointOfReferenceHatchLine
        {
            get
            {
                return this.pointOfReferenceHatchLine;
            }
        }

        /// <summary>
        /// <para>The position of the first hatch line within the region to be filled.</para>
        /// <para>NOTE 1: If this position is given, the repetition of the hatch lines occurs relative to this position.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>ATTRIBUTE NAME: PatternStart</para>
        /// </summary>
        [ApexResource(313)]
        public IfcCartesianPoint PatternStart
        {
            get
            {
                return this.patternStart;
            }
        }

        /// <summary>
        /// <para>The angle from the X axis to the HatchLine.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>ATTRIBUTE NAME: HatchLineAngle</para>
        /// </summary>
        [ApexResource(314)]
        public double HatchLineAngle
        {
            get
            {
                return this.hatchLineAngle;
            }
        }
        
        /// <summary>
        /// StartOfNextHatchLine at index 1 is attached as a child. The two reference points at
        /// indices 2 and 3 are optional and become null when absent.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            IfcSelect.AssignAttributes<IfcHatchLineDistanceSelect>(this, 1, context, compress);
            pointOfReferenceHatchLine = IfcNull.SetOptionalValueAsNull<IfcCartesianPoint>(this, 2) as IfcCartesianPoint;
            patternStart = IfcNull.SetOptionalValueAsNull<IfcCartesianPoint>(this, 3) as IfcCartesianPoint;
            // A missing angle reads as 0.
            this.hatchLineAngle = IfcNode.GetDouble(this, 4, 0);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.hatchLineAngle);
        }
    }
}

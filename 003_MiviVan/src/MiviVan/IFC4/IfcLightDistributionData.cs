using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>The horizontal (MainPlaneAngle) and vertical light distribution (SecondaryPlaneAngle) data. Note that due to geometric symmetry it is sufficient to describe the intensity distribution within the four quadrants of one hemisphere. The IfcLightDistributionData contains the MainPlaneAngle and one list of SecondaryPlaneAngles and the LuminousIntensity measures for this MainPlaneAngle.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY New entity in IFC Release 1.5.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    [ApexResource(ClassID.IfcLightDistributionData4)]
    public class IfcLightDistributionData : IfcEntity
    {

        /// <summary>
        /// Always reads "IFCLIGHTDISTRIBUTIONDATA". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCLIGHTDISTRIBUTIONDATA";
        
        /// <summary>
        /// Angles are kept in the units found in the file. No conversion happens here.
        /// </summary>
        private double mainPlaneAngle;
        
        /// <summary>
        /// The two arrays are read as independent lists. Nothing here checks that their lengths
        /// match.
        /// </summary>
        private double[] secondaryPlaneAngle;
        
        private double[] luminousIntensity;
        
        /// <summary>
        /// <para>The angular location of the discrete C Plane in degrees in relation in the horizontal plane in accordance with the Position Method. Each light intensity distribution must have at least one set of C values, starting with C0.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: Entity definition introduced in IAI release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>ATTRIBUTE NAME: MainPlaneAngle</para>
        /// </summary>
        [ApexResource(310)]
        public double MainPlaneAngle
        {
            get
            {
                return this.mainPlaneAngle;
            }
        }

        /// <summary>
        /// <para>The discrete vertical angles from nadir in degrees, in accordance with the Position Method.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: Entity definition introduced in IAI release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>ATTRIBUTE NAME: SecondaryPlaneAngle</para>
        /// </summary>
        [ApexResource(311)]
        public double[] SecondaryPlaneAngle
        {
            get
            {
                return this.secondaryPlaneAngle;
            }
        }
        
        [ApexResource(312)]
        public double[] LuminousIntensity
        {
            get
            {
                return this.luminousIntensity;
            }
        }
        
        /// <summary>
        /// MainPlaneAngle comes from index 0, SecondaryPlaneAngle from index 1 and
        /// LuminousIntensity from index 2. A missing main angle reads as 0.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Contains no sub-entities. No need for compression.
            this.mainPlaneAngle = IfcNode.GetDouble(this, 0, 0);
            this.secondaryPlaneAngle = IfcNode.GetDoubleList(this, 1);
            this.luminousIntensity = IfcNode.GetDoubleList(this, 2);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// The array calls use the upgrade variant, which also handles float arrays stored in older
        /// archives. The field order must stay main angle, secondary angles, intensities.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.mainPlaneAngle);
            ar.SerializeUpgradedFloatArray(ref this.secondaryPlaneAngle);
            ar.SerializeUpgradedFloatArray(ref this.luminousIntensity);
        }
    }
}

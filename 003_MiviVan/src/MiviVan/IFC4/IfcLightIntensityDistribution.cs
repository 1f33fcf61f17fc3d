using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// <para>Provides intensity factors for different reference types and a list of IfcLightDistributionData entries as the measured light intensity data, influenced by the ligh source type.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY New entity in IFC Release 1.5.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>Informal proposition:</para>
    /// <para>1.The number of occurances of IfcLightDistributionData.LuminousIntensity has to be equal to the number of occurance of IfcLightDistributionData.SecondaryPlaneAngle.</para>
    /// </summary>
    [ApexResource(ClassID.IfcLightIntensityDistribution4)]
    public class IfcLightIntensityDistribution : IfcEntity
    {

        /// <summary>
        /// Always reads "IFCLIGHTINTENSITYDISTRIBUTION". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCLIGHTINTENSITYDISTRIBUTION";
        
        /// <summary>
        /// The enum is stored as sbyte to keep the archive compact. The property casts it back.
        /// </summary>
        private sbyte lightDistributionCurve;
        
        /// <summary>
        /// <para>The light distribution curve type.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: Entity definition introduced in IFC release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>ATTRIBUTE NAME: LightDistributionCurve</para>
        /// </summary>
        [ApexResource(310)]
        public IfcLightDistributionCurveEnum LightDistributionCurve
        {
            get
            {
                return ((IfcLightDistributionCurveEnum)(this.lightDistributionCurve));
            }
        }

        /// <summary>
        /// <para>The light intensity distribution data. Note that due to geometric symmetry it is sufficient to describe the intensity distribution within the four quadrants of one hemisphere. The IfcLightDistributionData defines the horizontal (MainPlaneAngle) and vertical light distribution (SecondaryPlaneAngle) data.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: Entity definition introduced in IAI release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>ATTRIBUTE NAME: DistributionData</para>
        /// </summary>
        [ApexResource(311)]
        public IfcLightDistributionData[] DistributionData
        {
            get
            {
                return IfcNode.GetChilds<IfcLightDistributionData>(this);
            }
        }
        
        /// <summary>
        /// The curve type is at index 0. DistributionData is kept as child nodes and is not
        /// archived here.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.lightDistributionCurve = IfcNode.GetEnum<MiviVan.IFC4.IfcLightDistributionCurveEnum>(this, 0);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.lightDistributionCurve);
        }
    }
}

using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// <para>The IfcSurfaceStyle collects a number of presentation properties attributed to a surface, e.g. the color or glass transmittance of a surface.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY: IAI implementer agreement 28-Feb-2001. Entity definition introduced in IAI Implementers Meeting within Extension 1.1.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>IFC2x4 new - https://standards.buildingsmart.org/IFC/DEV/IFC4_1/FINAL/HTML/schema/ifcpresentationappearanceresource/lexical/ifcsurfaceside.htm</para>
    /// </summary>
    [ApexResource(ClassID.IfcSurfaceStyle4)]
    public class IfcSurfaceStyle : IfcPresentationStyle
    {

        /// <summary>
        /// Always reads "IFCSURFACESTYLE". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCSURFACESTYLE";
        
        /// <summary>
        /// The enum is stored as sbyte to keep the archived value one byte. Side casts it back.
        /// </summary>
        private sbyte side;
        
        [ApexResource(310)]
        public MiviVan.IFC4.IfcSurfaceSide Side
        {
            get
            {
                return ((MiviVan.IFC4.IfcSurfaceSide)(this.side));
            }
        }

        [ApexResource(311)]
        public IfcSurfaceStyleElementSelect[] Styles
        {
            get
            {
                return IfcNode.GetChilds<IfcSurfaceStyleElementSelect>(this);
            }
        }
        
        /// <summary>
        /// Side comes from index 1 and Styles from index 2. Index 0 (Name) is read by the base.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.side = IfcNode.GetEnum<MiviVan.IFC4.IfcSurfaceSide>(this, 1);
            IfcSelect.AssignAttributes<IfcSurfaceStyleElementSelect>(this, 2, context, compress);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// Archived as a single signed byte. Changing the field type changes the archive layout.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.side);
        }
    }
}

using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// <para>The IfcPresentationLayerWithStyle provides a combination of IfcPresentationLayerAssignment with IfcStyleAssignment, i.e. holding a list of styles together with the assignment of layers.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY: New entity in IFC release 1.5.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    [ApexResource(ClassID.IfcPresentationLayerWithStyle4)]
    public class IfcPresentationLayerWithStyle : IfcPresentationLayerAssignment
    {

        /// <summary>
        /// Always reads "IFCPRESENTATIONLAYERWITHSTYLE". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCPRESENTATIONLAYERWITHSTYLE";
        
        /// <summary>
        /// The three flags are required booleans and read as false when absent.
        /// </summary>
        private bool layerOn;
        
        private bool layerFrozen;
        
        private bool layerBlocked;
        
        /// <summary>
        /// <para>If 'TRUE' the layer is on (it is 'visible'), otherwise it is 'invisible'.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(320)]
        public bool LayerOn
        {
            get
            {
                return this.layerOn;
            }
        }

        /// <summary>
        /// <para>If 'TRUE' the layer is 'frozen', otherwise it is 'thawed'.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(321)]
        public bool LayerFrozen
        {
            get
            {
                return this.layerFrozen;
            }
        }

        /// <summary>
        /// <para>If 'TRUE' the layer is 'blocked' (it is not 'selectable'), otherwise it is not 'blocked'.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(322)]
        public bool LayerBlocked
        {
            get
            {
                return this.layerBlocked;
            }
        }

        /// <summary>
        /// <para>The set of styles to be applied when displaying items on this layer.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(323)]
        public IfcPresentationStyle[] LayerStyles
        {
            get
            {
                return IfcNode.GetChilds<IfcPresentationStyle>(this);
            }
        }
        
        /// <summary>
        /// Base attributes use indices 0 to 3, so the flags are at 4 to 6. LayerStyles is read from
        /// child nodes.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.layerOn = IfcNode.GetValue(this, 4, false);
            this.layerFrozen = IfcNode.GetValue(this, 5, false);
            this.layerBlocked = IfcNode.GetValue(this, 6, false);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// The flags follow the base's Description and Identifier in the archive, in the order on,
        /// frozen, blocked.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.layerOn);
            ar.Serialize(ref this.layerFrozen);
            ar.Serialize(ref this.layerBlocked);
        }
    }
}

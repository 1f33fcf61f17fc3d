/*
 * A reusable representation map: attribute 0 is attached as a placement child, and the mapped
 * representation is found as a child by type. Mapped items read both to place the shared geometry.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRepresentationMap4)]
    public class IfcRepresentationMap : IfcEntity, IIfcRepresentationMap
    {
        public const string TypeName = "IFCREPRESENTATIONMAP";

        MappedItemReuse reuse;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            IfcSelect.AssignAttributes<IfcAxis2Placement>(this, 0, context, compress);
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
		}
		internal override SubBucket SubBucket => SubBucket.Representations;

        [ApexResource(310)]
        public IfcAxis2Placement MappingOrigin { get { return GetChild<IfcAxis2Placement>(); } }
        [ApexResource(311)]
        public IfcRepresentation MappedRepresentation { get { return GetChild<IfcRepresentation>(); } }
        
        /// <summary>
        /// Returns a reference to the field, so callers change the reuse state in place rather than
        /// in a copy; Serialize does not archive it.
        /// </summary>
        public ref MappedItemReuse Reuse
        {
            get { return ref reuse; }
        }
    }
}

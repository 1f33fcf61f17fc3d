/*
 * Adds three type objects. A building element proxy type and a furniture type each store one enum
 * byte read from position 9, and a system furniture element type has no data of its own. Loading
 * runs base first and compression last, and Serialize appends the byte after the base state.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    #region IfcBuildingElementProxyType
    [ApexResource(ClassID.IfcBuildingElementProxyType)]
    public class IfcBuildingElementProxyType : IfcBuildingElementType
    {
        public const string TypeName = "IFCBUILDINGELEMENTPROXYTYPE";

        /// <summary>
        /// Signed byte holding the proxy type enum; the getter casts it back without a range check.
        /// </summary>
        private sbyte predefinedType; // IfcBuildingElementProxyTypeEnum , optional
        [ApexResource((int)IfcBuildingElementProxyTypeResource.PredefinedType)]
        public IfcBuildingElementProxyTypeEnum PredefinedType { get { return (IfcBuildingElementProxyTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcBuildingElementProxyTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
	#endregion

    #region IfcFurnitureType
    [ApexResource(ClassID.IfcFurnitureType)]
    public class IfcFurnitureType : IfcFurnishingElementType, IFacilitiesDomain
    {
        public const string TypeName = "IFCFURNITURETYPE";

        /// <summary>
        /// Assembly place rather than a predefined type, but it is stored and archived the same
        /// way: one byte after the base fields.
        /// </summary>
        private sbyte assemblyPlace; // IfcAssemblyPlaceEnum , optional
        [ApexResource((int)IfcFurnitureTypeResource.AssemblyPlace)]
        public IfcAssemblyPlaceEnum AssemblyPlace { get { return (IfcAssemblyPlaceEnum)assemblyPlace; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            assemblyPlace = GetEnum<IfcAssemblyPlaceEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref assemblyPlace);
        }
    }
	#endregion

    #region IfcSystemFurnitureElementType
    [ApexResource(ClassID.IfcSystemFurnitureElementType)]
    public class IfcSystemFurnitureElementType : IfcFurnishingElementType, IFacilitiesDomain
    {
        public const string TypeName = "IFCSYSTEMFURNITUREELEMENTTYPE";

        /// <summary>
        /// No attributes beyond the base. Only the deferred compression step is added, and there is
        /// no Serialize override.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress) CompressSubNodes(this);
        }
    }
	#endregion
}

/*
 * A footing building element that adds one optional predefined type. The base element attributes
 * are assigned first, then attribute 8 supplies the type, and the value is passed to the archive
 * after the base data.
 */
using Apex;
using System.Windows;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcFooting)]
    public class IfcFooting : IfcBuildingElement, IStructuralElementsDomain
    {
        public const string TypeName = "IFCFOOTING";

        /// <summary>
        /// Null means attribute 8 was absent.
        /// </summary>
        private sbyte? predefinedType;

        [ApexResource(340)]
        public IfcFootingTypeEnum PredefinedType
        {
            get
            {
                // Callers never see null: an absent type reads as NOTDEFINED.
                if (!predefinedType.HasValue)
                {
                    return IfcFootingTypeEnum.NOTDEFINED;
                }
                return (IfcFootingTypeEnum)(predefinedType.Value);
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);

            // Index 8 follows the eight attributes at indices 0 to 7, which the base assignment
            // handles.
            predefinedType = GetOptionalEnum<IfcFootingTypeEnum>(8);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }
}

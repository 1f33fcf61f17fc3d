using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcTypeProduct provides an ability to specify type information for products that shall be available with an instance created from it. In that sense it is comparable with the notion of a class in object-orientated programming, in which instances of the type can be created from this class having a number of attributes that characterize how such an instance will look like.
    /// </summary>
    [ApexResource(ClassID.IfcTypeProduct4)]
    public class IfcTypeProduct : IfcTypeObject
    {
        /// <summary>
        /// The constant holding the type name string for objects of type IfcTypeProduct.
        /// </summary>
        public const string TypeName = "IFCTYPEPRODUCT";

        /// <summary>
        /// The RepresentationMaps give one or more pre-defined geometric representations, whose pre-defined geometry can be reused by the instances of this type.
        /// </summary>
        [ApexResource(330)]
        public IfcRepresentationMap[] RepresentationMaps
        {
            // May be empty or null when the type defines no representation maps.
            get { return this.GetOptionalChilds<IfcRepresentationMap>(); }
        }

        private string tag;

        /// <summary>
        /// The Tag optional identification of the specific type. Individual instances having the same type assignment may be identified through the individual Tag attribute.
        /// </summary>
        [ApexResource(331)]
        public string Tag
        {
            get
            {
                return this.tag;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Tag is attribute position 7. Compression runs only after it is read.
            this.tag = this.GetOptionalValue(7, "");
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.tag);
        }
    }

}

using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Assignment of layered items (2D, 3D elements) to be presented in layers. Layer names describes presentation layers to which layered items are assigned. The layers of an item may be change by exchanging assignments of behalf of an item itself, including standardized representation of elements.
    /// </summary>
    /// <remarks>The standard layer structure is defined within PSet_DrawingContainer and PSet_DrawingDefinition determined by CAD drawing creation task.
    /// 
    /// This entity supports the layering as used in current technology. It provides backward compatibility where other, more evolved constructs from the AP214 CAD STEP standard are not yet available for implementation.It will be deprecated (and then dropped as a concept) when this support will be provided by the evolved constructs.
    /// 
    /// In particular, the AP214 IS layering mechanism allows that layered items are completely independent from presentation layers, also the same layered item may be presented in more than one presentation layer, some layers may remain hidden, and attributes of layers (e.g. logical visibility) are centrally controlled. Up to now, IFC process only accepts static and unidirectional layer assignment.
    /// 
    /// Layers are implicitely assigned to geometric representations in every IfcProduct, by the following rules:
    /// 
    /// - all geometric representations of product are assigned to the same layer.
    /// - when two or more IfcProductDefinitionShape's are aggregated to another IfcProductDefinitionShape, the standing relationship and the attached products are implicitely assigned to the same layer(s).
    /// - when two or more IfcSpatialStructure elements are aggregated, the standing relationship and the attached spatial structure elements are assigned to the same layer(s) as the elements.
    /// - the IfcProduct instance shall explicitely be assigned to one layer, usually the layer of the IfcProductDefinitionRepresentation or its representation items, or the layer of the model space.</remarks>
    [ApexResourceAttribute(ClassID.IfcPresentationLayerAssignment)]
    public class IfcPresentationLayerAssignment : IfcEntity
    {
        /// <summary>
        /// The IFC type name for this class: IfcPresentationLayerAssignment.
        /// </summary>
        new public const string TypeName = "IFCPRESENTATIONLAYERASSIGNMENT";

        private string description;
        private string identifier;

        /// <summary>
        /// Name of the layer, used during the exchange to document the layers.
        /// </summary>
        /// <remarks>In current CAD systems (MicroStation, AutoCAD, etc) as well in the CAD STEP model, it is common that the names of the layers define the structure of the layers. In the CAD STEP model, the layer name is used during the exchange to document the layer contents.Since IFC Release 2.0, it is not used when assigning an item to a layer and it may even be completely omitted, so that only the description is provided.</remarks>
        [ApexResourceAttribute(304)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// Descriptive information about the meaning of the layer, i.e. its contents.
        /// </summary>
        [ApexResourceAttribute(305)]
        public string Description
        {   
            get
            {
                return description;
            }
        }


        /// <summary>
        /// Activation of the presentation layer by assigning a collection of drawing elements.
        /// </summary>
        /// <remarks>In previous exchange processes with CAD specialized systems (e.g. AutoCAD), this assignment was done in the reverse order, i.e. each drawing element was assigned to a layer contained in a global list of presentation layers. The new mechanism is more adapted to the global product definition concept, since it allows to associate (attribute) drawing elements to the global product concept (e.g. an entity of type IfcDistribution Element in IFC) as well as by centrally modifying the assignment to several layers at a time, e.g. for changing the visibility of the elements within a view.That later possibility is the correct way for exchanging layered items, instead of reactivating individual layers (i.e. by "flicking" layers on and off).</remarks>
        [ApexResourceAttribute(306)]
        public IfcLayeredItem[] AssignedItems
        {   
            get
            {
                return GetChilds<IfcLayeredItem>();
            }
        }

        /// <summary>
        /// Identification of the presentation layer, used during the exchange.
        /// </summary>
        /// <remarks>The identifier is used as an alternative when the layer name is too long. If the identifier is given, it should be unique.</remarks>
        [ApexResourceAttribute(307)]
        public string Identifier
        {   
            get
            {
                return identifier;
            }
        }

        /// <summary>
        /// Assigns attributes from an instance.
        /// </summary>
        /// <remarks>>This method is called on a given instance and its parent, and should assign  all values needed to recreate the details of a step clause.
        /// 
        /// </remarks>
        /// <param name="parent">The intance that is calling for this method.</param>
        /// <param name="context">The assigncontext that is holding all assigned instances during this stepclause is read by the Deserializer.</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Name is read with GetValue rather than GetOptionalValue, so attribute 0 is treated
            // as required here, while description and identifier may be absent and stay null.
            Name = GetValue(0);
            description = GetOptionalValue(1);
            // Attribute 2 holds the assigned items; they become child nodes, which AssignedItems
            // later returns through GetChilds.
            AssignAttributes<IfcLayeredItem>(2, context, compress);
            identifier = GetOptionalValue(3);

            // Subnodes are compressed only when the caller asks for it, so the assigned items stay
            // expanded otherwise.
            if (compress) CompressSubNodes();
        }

        /// <summary>
        /// Exchanges the persistent data.
        /// </summary>
        /// <remarks>>For sharing the details of an instance with another archive. Base should be called first.
        /// 
        /// </remarks>
        public override void Serialize(Archive ar)
        {
            // Only description and identifier are written here; Name and the assigned items are
            // left to the base class and the child nodes. Reading and writing must keep this
            // order.
            base.Serialize(ar);
            ar.Serialize(ref description);
            ar.Serialize(ref identifier);
        }


    }
}

/*
 * Defines node types for an IFC file tree. IfcFileProducts is the product root: while rendering it
 * publishes itself on the render context and renders the project nodes found under its parent. It
 * forwards all GUID queries to an IfcProductGuidLookup created by BuildGuidLookup, owns the meshes
 * and three display lists, and filters its class-grouping children by type. IfcFileSchema scans
 * its subtree for schema text and maps it to the gs enum. IfcFileSection caches that result and
 * walks a fixed chain of children to reach the objects and products nodes; IfcInteger holds an int
 * read from its first sub node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Apex;

namespace MiviVan
{
    /// <summary>
    /// This is where products are placed, so they can be accessed by various node objects.
    /// </summary>
    [ApexResource(ClassID.IfcFileProducts)]
    public class IfcFileProducts : IfcFileGroupingByClass, IIfcProductRoot
    {
        /// <summary>
        /// Stored as a byte so Serialize can write it directly; RootSchema casts between this byte
        /// and the gs enum, whose largest value is 12.
        /// </summary>
        byte schema;
        private Apex.Plan.ProjectCluster cluster;
        /// <summary>
        /// Raw cloud ID string as it was set; CloudModelGuid is derived from it in the setter of
        /// CloudModelStringID.
        /// </summary>
        private string cloudProjectID;

        /// <summary>
        /// Sets context.ProductRoot to this node only for the duration of RenderAsSubNodes, so
        /// nodes rendered beneath can reach the product root, and clears it afterwards.
        /// </summary>
        protected override void Render(RenderContext context)
        {
            context.ProductRoot = this;

            // The projects are taken from the parent's children, not from this node's own
            // children, and are cast to IfcNode for RenderAsSubNodes.
            IEnumerable<IfcNode> SubNodes = from p in Parent.Nodes.OfType<IIfcProject>() select (IfcNode)p;
            RenderAsSubNodes(context, SubNodes);

            context.ProductRoot = null;
        }

        /// <summary>
        /// Reads the Parent property of every node held in ProductLookup and discards the value, so
        /// only the getter's own work matters; ProductLookup must already be built.
        /// </summary>
        public void ParentCheck()
        {
            foreach (Node n in ProductLookup.AllNodes())
                _ = n.Parent;
        }

        public IfcFileProducts()
        {
        }
        public IfcFileSchema.gs RootSchema
        {
            get { return (IfcFileSchema.gs)schema; }
            set { schema = (byte)value; }
        }
        public IfcNode AsNode { get => (IfcNode)this; }

        public Apex.Plan.ProjectCluster Cluster
        {
            get => cluster;
            set => cluster = value;
        }

        public IfcPreAndPostStats.NamedQuantityDefinitions NamedQuantities { get; set; }

        [DontSerializeTest]
        public Apex.BIM.ProductSplitDefinitions SplitDefinitions { get; set; } = null;

        [DontSerializeTest]
        public IfcProductGuidLookup ProductLookup { get; set; } = null;

        [DontSerializeTest]
        public string CloudModelStringID
        {
            get => cloudProjectID;
            set
            {
                cloudProjectID = value;
                // When parsing fails, including for null, TryParse leaves g as the default Guid,
                // so CloudModelGuid is reset while the raw string is still kept.
                _ = Guid.TryParse(value, out Guid g);
                CloudModelGuid = g;
            }
        }
        [DontSerializeTest]
        public Guid CloudModelGuid { get; set; }

        [DontSerializeTest]
        public MeshCollection Meshes { get; set; }

        [DontSerializeTest]
        public DisplayList SolidDisplayList { get; set; }

        [DontSerializeTest]
        public DisplayList TransparentDisplayList { get; set; }

        [DontSerializeTest]
        public DisplayList HiddenDisplayList { get; set; }

        [DontSerializeTest]
        public bool Built { get; set; }

        /// <summary>
        /// One-to-many relationship maps keyed by IfcNode; like the other members marked
        /// DontSerializeTest, they are built at run time rather than archived by Serialize.
        /// </summary>
        [DontSerializeTest]
        public OneToNRelationships<IfcNode, IfcNode> fillRelationships = new OneToNRelationships<IfcNode, IfcNode>();

        [DontSerializeTest]
        public OneToNRelationships<IfcNode, IfcNode> aggregateRelationships = new OneToNRelationships<IfcNode, IfcNode>();

        [DontSerializeTest]
        public OneToNRelationships<IfcNode, IIfcPropertySetDefinition> definesByPropertiesRelationships = new OneToNRelationships<IfcNode, IIfcPropertySetDefinition>();

        #region IIfcProductRoot

        /// <summary>
        /// Explicit interface members forward to the public overloads below, so callers going
        /// through IIfcProductRoot must pass meshy themselves because no defaults apply.
        /// </summary>
        T IIfcProductRoot.GuidTo<T>(in Guid productGuid, Meshness meshy) => GuidTo<T>(productGuid, meshy);

        IfcNode IIfcProductRoot.GuidToProduct(in Guid productGuid, Meshness meshy) => GuidToProduct(productGuid, meshy);
        void IIfcProductRoot.RemoveGuid(in Guid guid, IfcNode node) => RemoveGuid(guid, node);
        bool IIfcProductRoot.TryGet(in Guid productGuid, out Node node, Meshness meshy) => TryGet(productGuid, out node, meshy);
        bool IIfcProductRoot.Contains(in Guid productGuid, Meshness meshy) => Contains(productGuid, meshy);
        void IIfcProductRoot.Add(in Guid globalProductId, Node node) => Add(globalProductId, node);

        /// <summary>
        /// Casts the found product to the requested type, can fail -> returns null.
        /// </summary>
        /// <typeparam name="T">IfcNode type to return, typically derived from IfcProduct</typeparam>
        /// <param name="productGuid">IFC GUID of the product</param>
        /// <returns>Can return null if no product matching the GUID was found</returns>
        public T GuidTo<T>(in Guid productGuid, Meshness meshy = Meshness.Yes) where T : Node
            => ProductLookup.GuidTo<T>(productGuid, meshy);

        /// <summary>
        /// If only GUID is needed, use this routine. Uses a dictionary,
        /// so this is much faster than traversing the tree.
        /// </summary>
        /// <param name="productGuid">IFC GUID of the product</param>
        /// <returns>Can return null if no product matching the GUID was found</returns>
        public IfcNode GuidToProduct(in Guid productGuid, Meshness meshy = Meshness.Yes)
            => ProductLookup.GuidToProduct(productGuid, meshy);

        /// <summary>
        /// Unlike GuidToProduct, this can yield several nodes for the same GUID.
        /// </summary>
        public IEnumerable<IfcNode> GuidToProducts(Guid productGuid, Meshness meshy = Meshness.Yes)
            => ProductLookup.GuidToProducts(productGuid, meshy);

        /// <summary>
        /// The node argument defaults to null, and the lookup decides what a null node means when
        /// removing.
        /// </summary>
        public void RemoveGuid(in Guid productGuid, IfcNode node = null) => ProductLookup.RemoveGuid(productGuid, node);

        public IEnumerable<Guid> Keys() => ProductLookup.Keys();

        public bool TryGet(in Guid productGuid, out Node node, Meshness meshy = Meshness.Yes) => ProductLookup.TryGet(productGuid, out node, meshy);

        public IEnumerable<KeyValuePair<Guid, Node>> Pairs(Meshness meshy = Meshness.Yes) => ProductLookup.Pairs(meshy);

        public IEnumerable<Node> AllNodes(Meshness meshy = Meshness.Yes) => ProductLookup.AllNodes(meshy);

        public bool Contains(in Guid productGuid, Meshness meshy = Meshness.Yes) =>
            ProductLookup.Contains(productGuid, meshy);

        public void Add(in Guid productId, Node node) => ProductLookup.Add(productId, node);

        /// <summary>
        /// Every lookup member in this region dereferences ProductLookup, so it must be built here
        /// first, and it must be built again after ShutDown sets it to null.
        /// </summary>
        public void BuildGuidLookup()
        => ProductLookup = new IfcProductGuidLookup(this, true);

        #endregion IIfcProductRoot

        /// <summary>
        /// Each member is created only if it is null, so repeated calls are harmless. The solid
        /// list must exist before the transparent and hidden lists, because it is passed to both of
        /// them as their third argument.
        /// </summary>
        public void EnsureDisplayListsCreated(DDC ddc)
        {
            if (Meshes == null)
                Meshes = new MeshCollection(ddc);

            if (SolidDisplayList == null)
                SolidDisplayList = ddc.NewDisplayList("FP Solid", DisplayState.Solid, null);

            if (TransparentDisplayList == null)
                TransparentDisplayList = ddc.NewDisplayList("FP Transparent", DisplayState.Transparent, SolidDisplayList);

            if (HiddenDisplayList == null)
                HiddenDisplayList = ddc.NewDisplayList("FP Hidden", DisplayState.Hidden, SolidDisplayList);
        }

        /// <summary>
        /// Delists in reverse order of creation, the hidden and transparent lists before the solid
        /// list they were created with. Nulling each one lets EnsureDisplayListsCreated rebuild
        /// them later.
        /// </summary>
        public void ShutDownDisplayLists(DDC ddc)
        {
            if (Meshes != null)
                Meshes.DeleteMeshes();

            if (HiddenDisplayList != null)
            {
                ddc.DelistDisplayList(HiddenDisplayList);
                HiddenDisplayList = null;
            }
            if (TransparentDisplayList != null)
            {
                ddc.DelistDisplayList(TransparentDisplayList);
                TransparentDisplayList = null;
            }
            if (SolidDisplayList != null)
            {
                ddc.DelistDisplayList(SolidDisplayList);
                SolidDisplayList = null;
            }
        }

        /// <summary>
        /// Drops the cluster, the display lists, all child nodes and the lookup. Afterwards GUID
        /// queries fail until BuildGuidLookup runs again, and type queries find no groups.
        /// </summary>
        public void ShutDown(DDC ddc)
        {
            Cluster = null;
            ShutDownDisplayLists(ddc);
            AsNode.Nodes = Array.Empty<INode>();
            ProductLookup = null;
        }

        /// <summary>
        /// Find products of specific type
        /// </summary>
        /// <param name="inputType">A class name as Type-type. Example: typeof(IfcWall)</param>
        /// <param name="includeSubclasses">If false, will look only for the specific class, not its subclasses</param>
        /// <returns>IEnumerable containing product GUIDs</returns>
        public IEnumerable<Guid> GuidsOfType(Type inputType, bool includeSubclasses = true)
        {
            // Only direct children that are IfcFileGroupingByClass are searched. With
            // includeSubclasses, a group matches when its ContainsType is inputType or derives
            // from it, so typeof(IfcWall) also picks up groups of its subclasses. Without it,
            // ContainsType must equal inputType exactly. Nodes that lack IIfcGlobalID are skipped,
            // and duplicates are kept.
            List<Guid> guidList = new List<Guid>();
            IfcFileGroupingByClass[] types;

            // Get all grouping nodes to loop through
            if (includeSubclasses)
                types = AsNode.Nodes.OfType<IfcFileGroupingByClass>().Where(group => inputType.IsAssignableFrom(group.ContainsType)).ToArray();
            else
                types = AsNode.Nodes.OfType<IfcFileGroupingByClass>().Where(group => inputType == group.ContainsType).ToArray();

            // Loop through every grouping, extract GUID, add GUID to list
            foreach (var type in types)
                guidList.AddRange(type.Nodes.OfType<IIfcGlobalID>().Select(igid => igid.GlobalId));

            return guidList.ToArray();
        }

        /// <summary>
        /// Uses the same group selection as GuidsOfType but returns every node in each matching
        /// group, including nodes that have no GlobalId.
        /// </summary>
        public INode[] ProductsOfType(Type inputType, bool includeSubclasses = true)
        {
            List<INode> productNodes = new List<INode>();
            IfcFileGroupingByClass[] types;

            // Get all grouping nodes to loop through
            if (includeSubclasses)
                types = AsNode.Nodes.OfType<IfcFileGroupingByClass>().Where(group => inputType.IsAssignableFrom(group.ContainsType)).ToArray();
            else
                types = AsNode.Nodes.OfType<IfcFileGroupingByClass>().Where(group => inputType == group.ContainsType).ToArray();

            // Loop through every grouping, add its nodes to list
            foreach (var type in types)
                productNodes.AddRange(type.Nodes);

            return productNodes.ToArray();
        }

        /// <summary>
        /// Writes the base data first and then the schema byte; reading and writing share this
        /// order, so fields must not be reordered.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref schema);
        }

    }

    /// <summary>
    /// Most Rooty Root Root, contains type grouping for few major Ifc classes
    /// </summary>
    [ApexResource(ClassID.IfcFileProperties)]
    public class IfcFileProperties : IfcFileGroupingByClass
    {
        public IfcFileProperties()
        {
        }
    }

    /// <summary>
    /// Contains relationships, this will be slow
    /// </summary>
    [ApexResource(ClassID.IfcFileRelations)]
    public class IfcFileRelations : IfcFileNode, IIfcDontSave
    {
        public IfcFileRelations()
        {
        }
    }

    [ApexResource(ClassID.IfcFileSchema)]
    public class IfcFileSchema : IfcFileNode, IIfcDontSave
    {
        /// <summary>
        /// Type name text for this entity.
        /// </summary>
        public const string TypeName = "FILE_SCHEMA";

        /// <summary>
        /// Searches from Unknown through the whole child subtree; Unknown comes back if no IfcText
        /// node is found anywhere.
        /// </summary>
        public gs GetSchema()
        {
            return FindSchema(gs.Unknown, Nodes);
        }

        /// <summary>
        /// Depth-first search. An IfcText directly in the current list returns at once. A schema
        /// found deeper is carried in the schema variable while the loop goes on, so a later
        /// sibling subtree or text node can replace it.
        /// </summary>
        private gs FindSchema(gs schema, INode[] nodes)
        {
            if (nodes != null)
            {
                foreach (Node node in nodes)
                {
                    IfcText t = node as IfcText;
                    if (t != null)
                    {
                        // Upper-casing makes the match case-insensitive, so "Ifc4x3_rc2" gives
                        // IFC4x3_RC2. Bare "IFC4X3" maps to RC1, and any text not listed throws
                        // FileFormatException quoting the original text.
                        switch (t.Text.ToUpper())
                        {
                            case "IFC2X3":
                                return gs.IFC2X3;
                            case "IFC4RC4":
                            case "IFC4":
                                return gs.IFC4;
                            case "IFC4X1":
                                return gs.IFC4X1;
                            case "IFC4X2":
                                return gs.IFC4X2;
                            case "IFC4X3":
                            case "IFC4X3RC1":
                            case "IFC4X3_RC1":
                                return gs.IFC4x3_RC1;
                            case "IFC4X3RC2":
                            case "IFC4X3_RC2":
                                return gs.IFC4x3_RC2;
                            case "IFC4X3RC3":
                            case "IFC4X3_RC3":
                                return gs.IFC4x3_RC3;
                            case "IFC4X3RC4":
                            case "IFC4X3_RC4":
                                return gs.IFC4x3_RC4;
                            default:
                                throw new FileFormatException("IFC schema version not supported: " + t.Text);
                        }
                    }
                    schema = FindSchema(schema, node.Nodes);
                }
            }
            return schema;
        }

        /// <summary>
        /// These numeric values are what IfcFileProducts stores as a byte and archives, so they
        /// must stay fixed. IFC4x3_RC2Update has no text mapped to it in FindSchema.
        /// </summary>
        public enum gs : int
        {
            Unknown = 0,
            IFC2X3 = 1,
            IFC4 = 2,
            IFC4X1 = 6,
            IFC4X2 = 7,
            IFC4x3_RC1 = 8,
            IFC4x3_RC2 = 9,
            IFC4x3_RC2Update = 10,
            IFC4x3_RC3 = 11,
            IFC4x3_RC4 = 12,
        }

        public class FileFormatException : Exception
        {
            public FileFormatException(string message) : base(message) { }
        }
    }

    [ApexResource(ClassID.IfcFileSection)]
    public class IfcFileSection : IfcEntity, IIfcDontSave
    {
        /// <summary>
        /// Stays null until the first GetSchema call, which then caches the result, Unknown
        /// included.
        /// </summary>
        Nullable<IfcFileSchema.gs> schema = null;

        public IfcFileSchema.gs GetSchema()
        {
            if (schema.HasValue)
                return schema.Value;

            // Expects an IfcFileHeader child that holds an IfcFileSchema; FirstOrDefault gives
            // null when either is absent, and the dereference on the next line then throws.
            IfcFileHeader header = Nodes.OfType<IfcFileHeader>().FirstOrDefault();
            IfcFileSchema fileSchema = header.Nodes.OfType<IfcFileSchema>().FirstOrDefault();
            schema = fileSchema.GetSchema();
            return schema.Value;
        }

        /// <summary>
        /// Unable to find a faster way. Would be foolish to try to traverse through alpha-only sorting up to the data section, thinking that you can do something faster.
        /// Most ifc in the wild stick to one order.
        /// </summary>
        /// <returns>
        /// the node at: FILE_SECTION->DATA->objects->products, as IfcFileProducts node type
        /// returns null if chopped off at any node along the way
        /// </returns>
        public IfcFileProducts ProductRoot()
        {
            // Follows section, then IfcFileData, then IfcFileObjects, then IfcFileProducts. Each
            // step takes the first child whose exact runtime type matches, so subclasses are not
            // accepted. A missing step is caught by the null check on the next pass, or by the
            // final as-cast after the last step.
            Apex.INode current = this;
            Type[] searchForTheseClasses = new Type[] { typeof(IfcFileData), typeof(IfcFileObjects), typeof(IfcFileProducts) };

            foreach (var type in searchForTheseClasses)
            {
                if (current == null)
                    return null;

                current = current.Nodes.FirstOrDefault(n => n.GetType() == type);
            }

            return current as IfcFileProducts;
        }

        /// <summary>
        /// Was a quick and dirty copy of the above.
        /// </summary>
        public IfcFileObjects ObjectRoot()
        {
            // Same walk as ProductRoot, but it stops one level earlier, at IfcFileObjects.
            Apex.INode current = this;
            Type[] searchForTheseClasses = new Type[] { typeof(IfcFileData), typeof(IfcFileObjects) };

            foreach (var type in searchForTheseClasses)
            {
                if (current == null)
                    return null;

                current = current.Nodes.FirstOrDefault(n => n.GetType() == type);
            }

            return current as IfcFileObjects;
        }
    }

    [ApexResource(ClassID.IfcFileShared)]
    public class IfcFileShared : IfcFileNode, IIfcDontSave
    {
        public IfcFileShared()
        {
        }
    }

    [ApexResource(ClassID.IfcInteger)]
    public class IfcInteger : IfcDefinedType
    {
        public const string TypeName = "IFCINTEGER";
        private int value;

        /// <summary>
        /// A freshly constructed integer holds 0 until AssignAttributes or the Value setter changes
        /// it.
        /// </summary>
        public IfcInteger()
        {
            value = 0;
        }

        public IfcInteger(int value)
        {
            this.value = value;
        }

        /// <summary>
        /// Value is exposed under resource ID 300.
        /// </summary>
        [ApexResource(300)]
        public int Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Reads the int from sub node 0 through GetInt and then compresses the sub nodes. With no
        /// sub nodes the current value is kept, and the parent, context and compress arguments are
        /// not used.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            if (Nodes.Length > 0)
            {
                value = GetInt(this, 0, 0);
                CompressSubNodes(this);
            }
        }

        /// <summary>
        /// Creates a new IfcInteger with the same value and then copies the sub nodes onto it
        /// through CloneNodes.
        /// </summary>
        internal override IfcNode Clone()
        {
            IfcNode node = new IfcInteger(value);
            CloneNodes(this, node);
            return node;
        }

        /// <summary>
        /// Base data is written before the value, and reading must follow the same order.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.value);
        }

        /// <summary>
        /// Gives the class name, then "=", then the value; for example, a value of 42 gives the
        /// class name followed by "=42".
        /// </summary>
        public override string ToString()
        {
            return ClassInfo.GetClassName(this) + "=" + value.ToString();
        }
    }
}

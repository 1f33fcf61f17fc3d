/*
 * Answers queries over a parsed IFC model tree and turns schema entities into flat records such as
 * Project, Product, Location, Task, CostItem, Group, Classification, PropertySet and Unit. A
 * typical query first finds a container node, such as IfcFileProducts or IfcFileRelations, with
 * one of the GetIfcNodes searches. It then builds lookup dictionaries from relationship entities,
 * keyed by GlobalId, IDNumber or the node itself, and fills result lists from those lookups.
 * Attributes are mostly read by name through reflection, so much of the code serves both the
 * IFC2x3 and IFC4 classes. Apart from CachedRootNode, the only state kept between calls is the
 * domain cache used by GetDomainFromType.
 */
using Apex;
using MiviVan.IFC4;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace MiviVan.Api
{
    /// <summary>
    /// Every member is static. Apart from CachedRootNode and the domain cache, each call works only
    /// on the nodes passed to it and builds its lookups afresh.
    /// </summary>
    public class IfcQuery
    {
        /// <summary>
        /// Static, so one root node is shared by every caller in the process.
        /// </summary>
        public static IfcNode CachedRootNode { get; set; }

        /// <summary>
        /// Looks for the first IfcFileObjects container, with the search stopping at the first hit,
        /// then gathers the IIfcProject nodes the search finds inside it and returns the first.
        /// With no IfcFileObjects container, the inner search gets a null node, yields nothing, and
        /// the method returns null.
        /// </summary>
        public static IIfcProject GetProject(IfcNode rootNode)
        {
            return GetIfcNodes<IIfcProject>(GetIfcNodes<IfcFileObjects>(rootNode, true).FirstOrDefault(), false).FirstOrDefault();
        }

        /// <summary>
        /// Picks a schema-specific reader from the RootSchema of the first IfcFileProducts
        /// container and stamps a short version label. IFC2X3 goes to the IFC2x3 reader. IFC4, 4X1,
        /// 4X2 and every listed 4x3 release candidate share the IFC4 reader and differ only in the
        /// label; for example, IFC4x3_RC2 yields IfcVersion "4x3rc2". The root must hold an
        /// IfcFileProducts node, because RootSchema is read from the FirstOrDefault result without
        /// a null check.
        /// </summary>
        public static Project GetProjectInfo(IfcNode rootNode, string fileName)
        {
            // Returned unchanged, with no ID, name or version, when RootSchema matches none of the
            // cases below.
            var projectInfo = new Project();

            // Called without the stop-at-first flag, so all containers the search finds are
            // collected before the first is taken.
            switch (GetIfcNodes<IfcFileProducts>(rootNode).FirstOrDefault().RootSchema)
            {
                case IfcFileSchema.gs.IFC2X3:
                    projectInfo = GetIfc2x3ProjectData(rootNode, fileName);
                    projectInfo.IfcVersion = "2x3";
                    break;
                case IfcFileSchema.gs.IFC4:
                    projectInfo = GetIfc4ProjectData(rootNode, fileName);
                    projectInfo.IfcVersion = "4";
                    break;
                case IfcFileSchema.gs.IFC4X1:
                    projectInfo = GetIfc4ProjectData(rootNode, fileName);
                    projectInfo.IfcVersion = "4x1";
                    break;
                case IfcFileSchema.gs.IFC4X2:
                    projectInfo = GetIfc4ProjectData(rootNode, fileName);
                    projectInfo.IfcVersion = "4x2";
                    break;
                case IfcFileSchema.gs.IFC4x3_RC1:
                    projectInfo = GetIfc4ProjectData(rootNode, fileName);
                    projectInfo.IfcVersion = "4x3rc1";
                    break;
                case IfcFileSchema.gs.IFC4x3_RC2:
                    projectInfo = GetIfc4ProjectData(rootNode, fileName);
                    projectInfo.IfcVersion = "4x3rc2";
                    break;
                case IfcFileSchema.gs.IFC4x3_RC2Update:
                    projectInfo = GetIfc4ProjectData(rootNode, fileName);
                    projectInfo.IfcVersion = "4x3rc2update";
                    break;
                case IfcFileSchema.gs.IFC4x3_RC3:
                    projectInfo = GetIfc4ProjectData(rootNode, fileName);
                    projectInfo.IfcVersion = "4x3rc3";
                    break;
                case IfcFileSchema.gs.IFC4x3_RC4:
                    projectInfo = GetIfc4ProjectData(rootNode, fileName);
                    projectInfo.IfcVersion = "4x3rc4";
                    break;
            }

            return projectInfo;
        }

        /// <summary>
        /// Fills a Project from the first IFC2x3 IfcProject the search finds. A Name identical to
        /// the project's full class name counts as unset, and an unset or empty name falls back to
        /// the file name without folder or extension; for example, "C:\models\tower.ifc" gives
        /// "tower". Person, organisation and application come from OwnerHistory and stay null when
        /// the history or its user or application link is missing. An IfcProject must be present,
        /// because the FirstOrDefault result is dereferenced for GlobalId.
        /// </summary>
        private static Project GetIfc2x3ProjectData(IfcNode node, string fileName)
        {
            var projectInfo = new Project();
            var project = GetIfcNodes<MiviVan.IFC2x3.IfcProject>(node, true).FirstOrDefault();
            projectInfo.ID = project.GlobalId.ToString();
            // Only a real name is decoded; the class-name placeholder becomes null so the
            // file-name fallback below applies.
            projectInfo.Name = project.GetType().FullName == project.Name ? null : IfcStringConverter.Decode(project.Name);
            if (projectInfo.Name == null || projectInfo.Name == string.Empty)
                projectInfo.Name = Path.GetFileNameWithoutExtension(fileName);

            // A missing description becomes the empty string rather than null, unlike the person,
            // organisation and application fields.
            projectInfo.Description = string.IsNullOrEmpty(project.Description) ? "" : IfcStringConverter.Decode(project.Description);
            MiviVan.IFC2x3.IfcPerson person = null;
            if (project.OwnerHistory != null && project.OwnerHistory.OwningUser != null) person = project.OwnerHistory.OwningUser.ThePerson;
            // String concatenation treats a null part as empty. A person with only a given name
            // "Given" therefore yields "Given ", and one with neither part yields a single space;
            // the result is not null.
            projectInfo.Person = person != null ? IfcStringConverter.Decode(person.GivenName + " " + person.FamilyName) : null;
            MiviVan.IFC2x3.IfcOrganization organization = null;
            if (project.OwnerHistory != null && project.OwnerHistory.OwningUser != null) organization = project.OwnerHistory.OwningUser.TheOrganization;
            projectInfo.Organization = organization != null ? IfcStringConverter.Decode(organization.Name) : null;
            MiviVan.IFC2x3.IfcApplication application = null;
            // The application needs only OwnerHistory, not OwningUser, so it can be filled even
            // when person and organisation stay null.
            if (project.OwnerHistory != null) application = project.OwnerHistory.OwningApplication;
            projectInfo.Application = application != null ? IfcStringConverter.Decode(application.ApplicationFullName) : null;

            return projectInfo;
        }

        /// <summary>
        /// Runs the same steps as the IFC2x3 reader over the IFC4 classes. GetProjectInfo routes
        /// IFC4 and every later listed schema here, so those models must contain a
        /// MiviVan.IFC4.IfcProject instance for the lookup below to return one.
        /// </summary>
        private static Project GetIfc4ProjectData(IfcNode node, string fileName)
        {
            var projectInfo = new Project();
            var project = GetIfcNodes<MiviVan.IFC4.IfcProject>(node, true).FirstOrDefault();
            projectInfo.ID = project.GlobalId.ToString();
            projectInfo.Name = project.GetType().FullName == project.Name ? null : IfcStringConverter.Decode(project.Name);
            if(projectInfo.Name == null || projectInfo.Name == string.Empty)
                projectInfo.Name = Path.GetFileNameWithoutExtension(fileName);
            // Same rule as the IFC2x3 reader: a missing description is stored as an empty string,
            // not null.
            projectInfo.Description = string.IsNullOrEmpty(project.Description) ? "" : IfcStringConverter.Decode(project.Description);
            MiviVan.IFC4.IfcPerson person = null;
            if (project.OwnerHistory != null && project.OwnerHistory.OwningUser != null) person = project.OwnerHistory.OwningUser.ThePerson;
            projectInfo.Person = person != null ? IfcStringConverter.Decode(person.GivenName + " " + person.FamilyName) : null;
            MiviVan.IFC4.IfcOrganization organization = null;
            if (project.OwnerHistory != null && project.OwnerHistory.OwningUser != null) organization = project.OwnerHistory.OwningUser.TheOrganization;
            projectInfo.Organization = organization != null ? IfcStringConverter.Decode(organization.Name) : null;
            MiviVan.IFC4.IfcApplication application = null;
            if (project.OwnerHistory != null) application = project.OwnerHistory.OwningApplication;
            projectInfo.Application = application != null ? IfcStringConverter.Decode(application.ApplicationFullName) : null;

            return projectInfo;
        }

        /// <summary>
        /// Finds the first IfcFileProducts and IfcFileRelations containers under the root and
        /// passes them on. Callers that already hold both containers can call the second overload
        /// and skip these two searches.
        /// </summary>
        public static Product[] GetProducts(IfcNode rootNode, MetaData metaData, string[] includeFilter, string[] excludeFilter,
            Dictionary<Guid, List<IfcNode>> objectTypes = null)
        {
            var product = GetIfcNodes<IfcFileProducts>(rootNode, true).FirstOrDefault();
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();

            return GetProducts(product, metaData, relations, includeFilter, excludeFilter, objectTypes);
        }

        /// <summary>
        /// With both filters null, every IIfcProduct the search finds in the products container is
        /// taken. Otherwise the name-filter search selects entities by class name, and entities
        /// that are not products are dropped. The relation lookups are built once inside
        /// FillProductList. The result is ordered by entity class, then name, then description, so
        /// IfcDoor rows come before IfcWall rows, and doors sort among themselves by Name.
        /// </summary>
        public static Product[] GetProducts(IfcFileProducts fileProducts, MetaData metaData, IfcFileRelations relations, 
            string[] includeFilter, string[] excludeFilter, Dictionary<Guid, List<IfcNode>> objectTypes = null)
        {
            IIfcProduct[] products = null;
            // The name-filter search needs at least one non-null filter, so the case with both
            // null is handled here instead.
            if (includeFilter == null && excludeFilter == null)
                products = GetIfcNodes<IIfcProduct>(fileProducts);
            else
                products = GetIfcNodes(fileProducts, includeFilter, excludeFilter).OfType<IIfcProduct>().ToArray();

            var productList = new List<Product>();

            FillProductList(products, metaData, productList, relations, objectTypes);

            return productList.OrderBy(p => p.IfcEntity).ThenBy(p => p.Name).ThenBy(p => p.Description).ToArray();
        }

        /// <summary>
        /// Maps GlobalId to product using the GuidHasher comparer. When two products share a
        /// GlobalId, the first one met keeps the slot and later ones are ignored, so duplicates do
        /// not make Add throw. Each product must implement IIfcGlobalID, because it is cast
        /// directly.
        /// </summary>
        public static Dictionary<Guid, IIfcProduct> GetProductDictionary(IfcNode rootNode)
        {
            var fileProducts = GetIfcNodes<IfcFileProducts>(rootNode, true).FirstOrDefault();
            var products = new Dictionary<Guid, IIfcProduct>(GuidHasher.Instance);
            foreach (var product in GetIfcNodes<IIfcProduct>(fileProducts))
            {
                if (!products.ContainsKey(((IIfcGlobalID)product).GlobalId))
                    products.Add(((IIfcGlobalID)product).GlobalId, product);
            }

            return products;
        }

        /// <summary>
        /// Counts products per direct child of the first IfcFileProducts container and emits one
        /// row for each child whose search finds at least one product. The row is labelled with the
        /// class name of the first product found. A child holding two product classes is therefore
        /// reported under the first one's name with the combined count. Rows are sorted by type
        /// name, then quantity.
        /// </summary>
        public static ProductSummary[] GetProductSummary(IfcNode rootNode)
        {
            var fileProducts = GetIfcNodes<IfcFileProducts>(rootNode, true).FirstOrDefault();
            var productSummaryList = new List<ProductSummary>();

            for (int i = 0; i < fileProducts.Nodes.Length; i++)
            {
                // Each child is cast to IfcNode, so every entry of the container's Nodes must be
                // an IfcNode.
                var products = GetIfcNodes<IIfcProduct>((IfcNode)fileProducts.Nodes[i]);
                if (products.Length > 0)
                {
                    productSummaryList.Add(new ProductSummary
                    {
                        IfcType = products.First().GetType().Name,
                        Quantity = products.Length,
                    });
                }
            }

            return productSummaryList.OrderBy(p => p.IfcType).ThenBy(p => p.Quantity).ToArray();
        }

        /// <summary>
        /// Returns the products that the given object aggregates directly through IfcRelAggregates,
        /// such as the elements listed under an assembly. objectID must parse as a Guid, otherwise
        /// the Guid constructor throws FormatException. An unknown ID or a model without relations
        /// yields an empty array. No metadata is passed, so every returned product is marked
        /// viewable, and the type map is built from the relations.
        /// </summary>
        public static Product[] GetSubProducts(IfcNode rootNode, string objectID)
        {
            var id = new Guid(objectID);
            var fileObjects = GetIfcNodes<IfcFileObjects>(rootNode, true).FirstOrDefault();
            var fileRelations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();
            var productList = new List<Product>();

            // Starts from the root rather than from one container, because the object may be any
            // entity with a GlobalId; the first node found with the matching GlobalId is used.
            var node = GetIfcNodes<IIfcGlobalID>(rootNode).Where(o => o.GlobalId == id).FirstOrDefault();

            if (fileRelations != null && node != null)
                FillProductList(GetAggregates(fileRelations, (IfcNode)node).OfType<IIfcProduct>().ToArray(), null, productList, fileRelations, null);

            return productList.OrderBy(p => p.IfcEntity).ThenBy(p => p.Name).ThenBy(p => p.Description).ToArray();
        }

        /// <summary>
        /// Converts products into Product rows. The spatial, aggregate and material lookups are
        /// built once per call from the relations and then read per product by IDNumber, so the
        /// relations are walked once however many products are passed. When objectTypes is not
        /// supplied, it is built here; it feeds both the IfcType column and the Domain fallback.
        /// </summary>
        private static void FillProductList(IIfcProduct[] products, MetaData metaData, List<Product> productList,
            IfcFileRelations relations, Dictionary<Guid, List<IfcNode>> objectTypes)
        {
            var spatialStructureIntDictionary = GetSpatialStructureIntDictionary(relations);
            var aggregatesIntDictionary = GetAggregateIntDictionary(relations);
            var materialDictionary = GetObjectMaterialIntDictionary(relations);

            // Empty by default. With no metadata, or no NonViewable list in it, every product is
            // viewable.
            var nonViewable = new Guid[0];
            if (metaData != null)
            {
                var prodData = metaData.GetDataNode<ProductData>();
                if (prodData?.NonViewable != null)
                    nonViewable = prodData.NonViewable;
            }

            // Callers that already built the type map can pass it in to avoid walking
            // IfcRelDefinesByType again.
            if (objectTypes == null)
                objectTypes = GetObjectTypeDictionary(relations);

            // Products that are not IfcNode instances are skipped, because the lookups below are
            // keyed by IDNumber.
            foreach (var product in products.OfType<IfcNode>())
            {
                // Used without a null check, so every product handled here must carry a GlobalId.
                var productId = product as IIfcGlobalID;

                string spatialParentId = "";
                string aggregateParentId = "";

                List<IfcNode> aggregateObjects;
                // A product aggregated by several parents keeps the GlobalId of the last
                // IIfcProduct parent in its list. Parents that are not IIfcProduct are ignored, so
                // a product whose only parent is not IIfcProduct keeps an empty ParentID.
                if (aggregatesIntDictionary.TryGetValue(product.IDNumber, out aggregateObjects))
                {
                    foreach (var parent in aggregateObjects.OfType<IIfcProduct>())
                    {
                        var globalID = ((IIfcGlobalID)parent).GlobalId;
                        aggregateParentId = globalID.ToString();
                    }
                }

                // The lookup takes containment before aggregation, so a spatial element that is
                // both contained and aggregated reports its containing structure here.
                if (spatialStructureIntDictionary.ContainsKey(product.IDNumber))
                {
                    var globalID = spatialStructureIntDictionary[product.IDNumber];
                    spatialParentId = globalID.ToString();
                }

                // Missing parents give empty strings, not null, and IfcType is "" when the product
                // has no defining type. The Domain enum value is narrowed to a byte for storage.
                productList.Add(new Product
                {
                    ID = productId.GlobalId.ToString(),
                    ParentID = aggregateParentId,
                    SpatialStructureID = spatialParentId,
                    Domain = (byte)GetDomain(product, objectTypes),
                    IfcEntity = product.GetType().Name,
                    IfcType = objectTypes.ContainsKey(productId.GlobalId) ? objectTypes[productId.GlobalId][0].GetType().Name : "",
                    Name = GetIfcName(product),
                    Description = GetPropertyString(product, IfcProperty.Description),
                    ObjectType = GetPropertyString(product, IfcProperty.ObjectType),
                    PredefinedType = GetPropertyString(product, IfcProperty.PredefinedType),
                    Viewable = !nonViewable.Contains(productId.GlobalId),
                    Material = GetMaterialString(product, materialDictionary),
                });
            }
        }

        /// <summary>
        /// Looks up the materials associated with the node by its IDNumber and joins their names.
        /// Returns null when the node has no material association at all.
        /// </summary>
        public static string GetMaterialString(IfcNode node, Dictionary<int, List<IfcNode>> materialDictionary)
        {
            if (materialDictionary.ContainsKey(node.IDNumber))
                return GetMaterialString(materialDictionary[node.IDNumber].ToArray());

            return null;
        }

        /// <summary>
        /// Joins the names found in each material selection with CRLF. Each entry must be an
        /// IfcSelect, because the foreach casts every element to it. The wrapped value is matched
        /// against plain materials, material lists and layer-set usages of either schema; any other
        /// kind adds nothing. Names are joined raw and decoded once at the end. For example, a list
        /// of "Brick" and "Mortar" plus a layer usage with "Insulation" gives
        /// "Brick\r\nMortar\r\nInsulation".
        /// </summary>
        public static string GetMaterialString(IfcNode[] materials)
        {
            string material = null;
            foreach (IfcSelect select in materials)
            {
                var mat = select.Value;
                if (mat is MiviVan.IFC2x3.IfcMaterial)
                {
                    var name = ((MiviVan.IFC2x3.IfcMaterial)mat).Name;
                    material = AppendMaterialString(material, name);
                }
                else if (mat is MiviVan.IFC4.IfcMaterial)
                {
                    var name = ((MiviVan.IFC4.IfcMaterial)mat).Name;
                    material = AppendMaterialString(material, name);
                }
                else if (mat is MiviVan.IFC2x3.IfcMaterialList)
                {
                    material = AppendIFC2x3MaterialList(material, (MiviVan.IFC2x3.IfcMaterialList)mat);
                }
                else if (mat is MiviVan.IFC4.IfcMaterialList)
                {
                    material = AppendIFC4MaterialList(material, (MiviVan.IFC4.IfcMaterialList)mat);
                }
                else if (mat is MiviVan.IFC2x3.IfcMaterialLayerSetUsage)
                {
                    material = AppendIFC2x3MaterialLayers(material, (MiviVan.IFC2x3.IfcMaterialLayerSetUsage)mat);
                }
                else if (mat is MiviVan.IFC4.IfcMaterialLayerSetUsage)
                {
                    material = AppendIFC4MaterialLayers(material, (MiviVan.IFC4.IfcMaterialLayerSetUsage)mat);
                }
            }

            return IfcStringConverter.Decode(material);
        }

        /// <summary>
        /// Adds every material of an IFC2x3 material list in list order; AppendMaterialString skips
        /// empty names.
        /// </summary>
        public static string AppendIFC2x3MaterialList(string material, MiviVan.IFC2x3.IfcMaterialList list)
        {
            foreach (var mat in list.Materials)
                material = AppendMaterialString(material, mat.Name);

            return material;
        }

        /// <summary>
        /// Adds every material of an IFC4 material list in list order; AppendMaterialString skips
        /// empty names.
        /// </summary>
        public static string AppendIFC4MaterialList(string material, MiviVan.IFC4.IfcMaterialList list)
        {
            foreach (var mat in list.Materials)
                material = AppendMaterialString(material, mat.Name);

            return material;
        }

        /// <summary>
        /// Adds the material of each layer in the usage's IFC2x3 layer set, in list order. Layers
        /// without a material, and a usage without a layer set, leave the text unchanged.
        /// </summary>
        public static string AppendIFC2x3MaterialLayers(string material, MiviVan.IFC2x3.IfcMaterialLayerSetUsage layerSet)
        {
            if (layerSet.ForLayerSet != null)
            {
                var mats = layerSet.ForLayerSet.MaterialLayers.Where(m => m.Material != null);
                foreach (var mat in mats)
                    material = AppendMaterialString(material, mat.Material.Name);
            }

            return material;
        }

        /// <summary>
        /// Adds the material of each layer in the usage's IFC4 layer set, in list order. Layers
        /// without a material, and a usage without a layer set, leave the text unchanged.
        /// </summary>
        public static string AppendIFC4MaterialLayers(string material, MiviVan.IFC4.IfcMaterialLayerSetUsage layerSet)
        {
            if (layerSet.ForLayerSet != null)
            {
                var mats = layerSet.ForLayerSet.MaterialLayers.Where(m => m.Material != null);
                foreach (var mat in mats)
                    material = AppendMaterialString(material, mat.Material.Name);
            }

            return material;
        }

        /// <summary>
        /// Joins with CRLF, ignores empty names and avoids a leading separator. (null, "Steel")
        /// gives "Steel", ("Steel", "") gives "Steel", and ("Steel", "Glass") gives
        /// "Steel\r\nGlass".
        /// </summary>
        public static string AppendMaterialString(string material, string name)
        {
            if (string.IsNullOrEmpty(name))
                return material;

            if (string.IsNullOrEmpty(material))
                return name;

            return material + "\r\n" + name;
        }

        /// <summary>
        /// Finds the first products and relations containers and passes them to the overload that
        /// does the work.
        /// </summary>
        public static Location[] GetLocations(IfcNode rootNode)
        {
            var product = GetIfcNodes<IfcFileProducts>(rootNode, true).FirstOrDefault();
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();

            return GetLocations(product, relations);
        }

        /// <summary>
        /// Collects the IIfcSpatialStructure nodes in the products container and returns one
        /// Location per element, ordered by ascending elevation.
        /// </summary>
        public static Location[] GetLocations(IfcFileProducts fileProducts, IfcFileRelations relations)
        {
            var location = GetIfcNodes<IIfcSpatialStructure>(fileProducts);
            var locationList = new List<Location>();

            FillLocationList(location, locationList, relations);

            return locationList.OrderBy(l => l.Elevation).ToArray();
        }

        /// <summary>
        /// Takes each element's own Elevation when it is stored as a float. If the element has none
        /// but has a known spatial parent, the parent's elevation is borrowed; for example, a space
        /// without elevation inside a storey at 3.5 gets 3.5. Only one level is tried, and the
        /// parent must be among the passed locations. Any elevation still missing becomes 0.
        /// </summary>
        private static void FillLocationList(IIfcSpatialStructure[] location, List<Location> locationList,
            IfcFileRelations relations)
        {
            var structures = GetSpatialStructureIntDictionary(relations);
            foreach (var node in location.OfType<IfcNode>())
            {
                var id = node as IIfcGlobalID;

                // GetPropertyNullFloat returns a value only for a boxed float, so an elevation
                // held in any other type counts as missing here.
                var elevation = GetPropertyNullFloat(node, IfcProperty.Elevation);

                if (structures.ContainsKey(node.IDNumber) && !elevation.HasValue)
                {
                    var storeyId = structures[node.IDNumber];
                    // Searches all locations linearly for each element without its own elevation,
                    // so in the worst case the cost grows with the square of the element count.
                    var storey = location.OfType<IIfcGlobalID>().Where(l => l.GlobalId == storeyId).FirstOrDefault();

                    if (storey != null)
                        elevation = GetPropertyNullFloat((IfcNode)storey, IfcProperty.Elevation);
                }

                locationList.Add(new Location
                {
                    ID = id.GlobalId.ToString(),
                    Elevation = elevation ?? 0,
                });
            }
        }

        /// <summary>
        /// Finds the first process container and delegates. The root is passed on as well, because
        /// task-to-product links live in the relations container.
        /// </summary>
        public static Task[] GetTasks(IfcNode rootNode)
        {
            var process = GetIfcNodes<IfcFileProcesses>(rootNode, true).FirstOrDefault();
            return GetTasks(rootNode, process);
        }

        /// <summary>
        /// Collects processes, builds the process-to-product map from IfcRelAssignsToProduct, and
        /// fills one Task per IfcTask in container order; no sorting is applied.
        /// </summary>
        public static Task[] GetTasks(IfcNode rootNode, IfcFileProcesses fileProcesses)
        {
            var process = GetIfcNodes<IIfcProcess>(fileProcesses);
            var taskProducts = GetObjectProcesses(rootNode);
            var taskList = new List<Task>();

            FillTaskList(process, taskList, taskProducts);

            return taskList.ToArray();
        }

        /// <summary>
        /// Only IfcTask instances become rows; other processes are ignored. Products holds the
        /// GlobalIds of the products a task is assigned to, and stays null rather than empty for a
        /// task with none.
        /// </summary>
        private static void FillTaskList(IIfcProcess[] processes, List<Task> tasks,
            Dictionary<IfcNode, List<IfcNode>> taskProducts)
        {
            var taskNodes = processes.OfType<IfcTask>();
            foreach (var node in taskNodes)
            {
                string[] products = null;
                if (taskProducts.ContainsKey(node))
                {
                    // GetObjectProcesses stores relating products as read, so each is unwrapped
                    // from its select here. Entries that are not selects, or whose wrapped value
                    // has no GlobalId, are dropped.
                    products = taskProducts[node]
                        .OfType<IfcSelect>()
                        .Select(s => s.Value)
                        .OfType<IIfcGlobalID>()
                        .Select(t => t.GlobalId.ToString())
                        .ToArray();
                }

                // A missing TaskTime yields empty schedule strings; present schedule values are
                // assigned as read, without IfcStringConverter decoding.
                tasks.Add(new Task
                {
                    ID = node.GlobalId.ToString(),
                    Name = GetIfcName(node),
                    Description = IfcStringConverter.Decode(node.Description),
                    ScheduleStart = node.TaskTime != null ? node.TaskTime.ScheduleStart : "",
                    ScheduleDuration = node.TaskTime != null ? node.TaskTime.ScheduleDuration : "",
                    ScheduleFinish = node.TaskTime != null ? node.TaskTime.ScheduleFinish : "",
                    Products = products,
                });
            }
        }

        /// <summary>
        /// Finds the first controls container and delegates.
        /// </summary>
        public static CostSchedule[] GetCostSchedules(IfcNode rootNode)
        {
            var control = GetIfcNodes<IfcFileControls>(rootNode, true).FirstOrDefault();
            return GetCostSchedules(rootNode, control);
        }

        /// <summary>
        /// Returns one CostSchedule per IfcCostSchedule among the controls, in container order.
        /// </summary>
        public static CostSchedule[] GetCostSchedules(IfcNode rootNode, IfcFileControls fileControls)
        {
            var control = GetIfcNodes<IIfcControl>(fileControls);
            var scheduleList = new List<CostSchedule>();

            FillCostScheduleList(control, scheduleList);

            return scheduleList.ToArray();
        }

        /// <summary>
        /// PredefinedType is turned into text with ToString before decoding. The owner-history
        /// fields fall back to empty strings through the three helpers below.
        /// </summary>
        private static void FillCostScheduleList(IIfcControl[] controls, List<CostSchedule> schedules)
        {
            var scheduleNodes = controls.OfType<IfcCostSchedule>();
            foreach (var node in scheduleNodes)
            {
                schedules.Add(new CostSchedule
                {
                    ID = node.GlobalId.ToString(),
                    Name = GetIfcName(node),
                    Description = IfcStringConverter.Decode(node.Description),
                    PredefinedType = IfcStringConverter.Decode(node.PredefinedType.ToString()),
                    SubmittedOn = node.SubmittedOn,
                    ApplicationName = GetApplicationName(node),
                    ApplicationVersion = GetApplicationVersion(node),
                    UserID = GetPersonIdentifier(node),
                });
            }
        }

        /// <summary>
        /// Returns the decoded full application name from the schedule's owner history, or an empty
        /// string when the history or its application is missing.
        /// </summary>
        public static string GetApplicationName(IfcCostSchedule schedule)
        {
            if (schedule.OwnerHistory != null && schedule.OwnerHistory.OwningApplication != null)
                return IfcStringConverter.Decode(schedule.OwnerHistory.OwningApplication.ApplicationFullName);

            return "";
        }

        /// <summary>
        /// Returns the decoded application version from the schedule's owner history, or an empty
        /// string when the history or its application is missing.
        /// </summary>
        public static string GetApplicationVersion(IfcCostSchedule schedule)
        {
            if (schedule.OwnerHistory != null && schedule.OwnerHistory.OwningApplication != null)
                return IfcStringConverter.Decode(schedule.OwnerHistory.OwningApplication.Version);

            return "";
        }

        /// <summary>
        /// Returns the owning person's Identification as stored, without decoding. The result is an
        /// empty string when any link in the chain is missing, but can still be null when
        /// Identification itself is null.
        /// </summary>
        public static string GetPersonIdentifier(IfcCostSchedule schedule)
        {
            if (schedule.OwnerHistory != null && schedule.OwnerHistory.OwningUser != null && schedule.OwnerHistory.OwningUser.ThePerson != null)
                return schedule.OwnerHistory.OwningUser.ThePerson.Identification;

            return "";
        }

        /// <summary>
        /// Finds the first controls container and delegates to the overload that builds nested cost
        /// items.
        /// </summary>
        public static CostItem[] GetCostItems(IfcNode rootNode)
        {
            var control = GetIfcNodes<IfcFileControls>(rootNode, true).FirstOrDefault();
            return GetCostItems(rootNode, control);
        }

        /// <summary>
        /// Adds quantity times applied value for every item that has both arrays and exactly one
        /// quantity. Items with no quantity, or with several, contribute nothing, and the nested
        /// CostItems of an item are not visited. For example, an item with quantity 3 and values 10
        /// and 2.5 adds 3 × 10 + 3 × 2.5 = 37.5. A null array gives 0.
        /// </summary>
        public static decimal CalculateTotalValue(CostItem[] costItems)
        {
            decimal totalValue = 0;

            if (costItems != null)
            {
                foreach (var costItem in costItems.Where(c => c.CostValues != null && c.CostQuantities != null))
                {
                    if (costItem.CostQuantities.Length == 1)
                    {
                        foreach (var value in costItem.CostValues)
                        {
                            totalValue += costItem.CostQuantities[0].Quantity * value.AppliedValue;
                        }
                    }
                }
            }

            return totalValue;
        }

        /// <summary>
        /// Returns the first culture, in the order CultureInfo.GetCultures yields them, whose
        /// region's ISOCurrencySymbol equals the code exactly, case included. For example, "CHF"
        /// returns a culture whose region uses the Swiss franc. Returns null when no region uses
        /// the code.
        /// </summary>
        public static System.Globalization.CultureInfo GetCurrencyCulture(string currency)
        {
            foreach (var culture in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures))
            {
                try
                {
                    // RegionInfo throws for cultures whose LCID does not identify a region, such
                    // as neutral cultures; the catch below moves on to the next culture.
                    if (new System.Globalization.RegionInfo(culture.LCID).ISOCurrencySymbol == currency)
                        return culture;
                }
                catch { } // Ignore cultures that cause errors
            }

            return null;
        }

        /// <summary>
        /// Builds three relation maps from the root: cost item to products, schedule to items, and
        /// parent item to nested items. It then fills the list from the controls container,
        /// building each map once per call.
        /// </summary>
        public static CostItem[] GetCostItems(IfcNode rootNode, IfcFileControls fileControls)
        {
            var control = GetIfcNodes<IIfcControl>(fileControls);
            var costProducts = GetCostItemProducts(rootNode);
            var schedules = GetCostScheduleItems(rootNode);
            var nestedItems = GetNestedCostItems(rootNode);
            var costItemList = new List<CostItem>();

            FillCostItemList(control, costItemList, costProducts, schedules, nestedItems);

            return costItemList.ToArray();
        }

        /// <summary>
        /// Only items not nested under another item become top-level entries. Nested items are
        /// reached through their parent in CreateCostItem, so each appears under its parent and not
        /// at the top.
        /// </summary>
        private static void FillCostItemList(IIfcControl[] controls, List<CostItem> costItems,
            Dictionary<IfcNode, List<IfcNode>> costProducts,
            Dictionary<IfcNode, List<IfcNode>> schedules,
            Dictionary<IfcNode, List<IfcNode>> nestedItems)
        {
            var costItemNodes = controls.OfType<IfcCostItem>();
            foreach (var node in costItemNodes)
            {
                // IsCostItemNested scans every nesting list, so this filter costs roughly items
                // times nested entries.
                if (!IsCostItemNested(node, nestedItems))
                    costItems.Add(CreateCostItem(node, costProducts, schedules, nestedItems));
            }
        }

        /// <summary>
        /// Builds one CostItem and, recursively, its nested items. The schedule ID comes from the
        /// first schedule, in dictionary enumeration order, whose list contains the item. Only
        /// applied values wrapped as an IFC4 IfcMeasureWithUnit are kept; such a value becomes a
        /// decimal when its component is an IfcReal, and takes the currency when its unit is an
        /// IfcMonetaryUnit. Only the first quantity is read, and only when it is a physical simple
        /// quantity.
        /// </summary>
        private static CostItem CreateCostItem(IfcCostItem costItem, Dictionary<IfcNode, List<IfcNode>> costProducts,
            Dictionary<IfcNode, List<IfcNode>> schedules, Dictionary<IfcNode, List<IfcNode>> nestedItems)
        {
            var item = new CostItem
            {
                ID = costItem.GlobalId.ToString(),
                Name = GetIfcName(costItem),
                Description = IfcStringConverter.Decode(costItem.Description),
                Identification = costItem.Identification,
            };

            // Nested items are built with schedules set to null, so only top-level items carry a
            // CostScheduleID.
            if (schedules != null)
            {
                foreach (var s in schedules.Keys)
                {
                    if (schedules[s].Contains(costItem))
                    {
                        item.CostScheduleID = ((IIfcGlobalID)s).GlobalId.ToString();
                        break;
                    }
                }
            }

            if (costItem.CostValues != null)
            {
                List<CostValue> costValues = new List<CostValue>();
                foreach (var value in costItem.CostValues)
                {
                    var costValue = new CostValue
                    {
                        Category = value.Category,
                    };

                    // Applied values of any other kind are skipped entirely, so CostValues can be
                    // shorter than the source list, or empty.
                    var mq = value.AppliedValue.Value as MiviVan.IFC4.IfcMeasureWithUnit;
                    if (mq != null)
                    {
                        // If the value component is not an IfcReal, AppliedValue keeps its
                        // default, while the entry is still added with its category and any
                        // currency.
                        var mqValue = mq.ValueComponent.Value as IfcReal;
                        if (mqValue != null)
                            costValue.AppliedValue = Convert.ToDecimal(mqValue.Value);

                        var monetaryUnit = mq.UnitComponent.Value as MiviVan.IFC4.IfcMonetaryUnit;
                        if(monetaryUnit != null)
                        {
                            costValue.Currency = monetaryUnit.Currency;
                        }
                                                
                        costValues.Add(costValue);
                    }
                }
                item.CostValues = costValues.ToArray();
            }

            // Count() accepts any enumerable of quantities. Only the first quantity is considered;
            // the rest are ignored.
            if (costItem.CostQuantities != null && costItem.CostQuantities.Count() > 0)
            {
                var qty = costItem.CostQuantities.FirstOrDefault() as IfcPhysicalSimpleQuantity;
                if (qty != null)
                {
                    // Each type test below casts independently. A physical quantity whose class is
                    // none of the six keeps the default Quantity but is still listed with its
                    // unit.
                    var quantity = new CostQuantity();
                    if (qty.Unit != null)
                        quantity.Unit = CreateUnitStruct(qty.Unit);

                    var countQty = qty as IfcQuantityCount;
                    if (countQty != null)
                    {
                        quantity.Quantity = Convert.ToDecimal(countQty.CountValue);
                    }

                    var lengthQty = qty as IfcQuantityLength;
                    if (lengthQty != null)
                    {
                        quantity.Quantity = Convert.ToDecimal(lengthQty.LengthValue);
                    }

                    var areaQty = qty as IfcQuantityArea;
                    if (areaQty != null)
                    {
                        quantity.Quantity = Convert.ToDecimal(areaQty.AreaValue);
                    }

                    var volumeQty = qty as IfcQuantityVolume;
                    if (volumeQty != null)
                    {
                        quantity.Quantity = Convert.ToDecimal(volumeQty.VolumeValue);
                    }

                    var timeQty = qty as IfcQuantityTime;
                    if (timeQty != null)
                    {
                        quantity.Quantity = Convert.ToDecimal(timeQty.TimeValue);
                    }

                    var weightQty = qty as IfcQuantityWeight;
                    if (weightQty != null)
                    {
                        quantity.Quantity = Convert.ToDecimal(weightQty.WeightValue);
                    }

                    item.CostQuantities = new CostQuantity[] { quantity };
                }
            }

            // Only related products with a GlobalId are listed; Products stays null when the item
            // has no product assignment.
            if (costProducts.ContainsKey(costItem))
                item.Products = costProducts[costItem].OfType<IIfcGlobalID>().Select(t => t.GlobalId.ToString()).ToArray();

            // Follows IfcRelNests downward. Each nested item's own nested items are built the same
            // way, and the schedule map is not passed down.
            if (nestedItems.ContainsKey(costItem))
                item.CostItems = nestedItems[costItem].OfType<IfcCostItem>().Select(c => CreateCostItem(c, costProducts, null, nestedItems)).ToArray();

            return item;
        }

        /// <summary>
        /// True when any nesting list contains the item, so an item nested under any parent is left
        /// off the top level.
        /// </summary>
        private static bool IsCostItemNested(IfcCostItem costItem, Dictionary<IfcNode, List<IfcNode>> nestedItems)
        {
            foreach (var ni in nestedItems)
            {
                if (ni.Value.Contains(costItem))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the first groups container and delegates.
        /// </summary>
        public static Group[] GetGroups(IfcNode rootNode)
        {
            var filegroups = GetIfcNodes<IfcFileGroups>(rootNode, true).FirstOrDefault();
            return GetGroups(rootNode, filegroups);
        }

        /// <summary>
        /// Builds the group-to-members map from IfcRelAssignsToGroup, fills the group tree, and
        /// orders the top-level groups by name. Nested groups keep the order they have among the
        /// source groups.
        /// </summary>
        public static Group[] GetGroups(IfcNode rootNode, IfcFileGroups filegroups)
        {
            var groups = GetIfcNodes<IIfcGroup>(filegroups);
            var groupObjects = GetGroupObjects(rootNode);
            var groupList = new List<Group>();

            FillGroupList(groups, groupList, groupObjects);

            return groupList.OrderBy(g => g.Name).ToArray();
        }

        /// <summary>
        /// Creates one Group per group entity with the GlobalIds of its product members and records
        /// which groups contain other groups. It then removes the contained groups from the top
        /// level and rebuilds the remaining ones with their nested groups attached. For example, if
        /// group A contains B and B contains C, only A remains at the top, with A.Groups = [B] and
        /// B.Groups = [C].
        /// </summary>
        private static void FillGroupList(IIfcGroup[] groups, List<Group> groupList,
            Dictionary<IfcNode, List<IfcNode>> groupObjects)
        {
            // Maps a parent group's GlobalId to its child group GlobalIds. Add throws
            // ArgumentException if two group entities with child groups share one GlobalId.
            var nestedGroups = new Dictionary<Guid, Guid[]>(GuidHasher.Instance);

            foreach (var node in groups.OfType<IfcNode>())
            {
                var guid = ((IIfcGlobalID)node).GlobalId;
                string[] objects = null;

                // A group with no recorded members keeps Products null. Members that are groups go
                // to nestedGroups instead of Products, and members that are neither products nor
                // groups are dropped.
                if (groupObjects.ContainsKey(node))
                {
                    objects = groupObjects[node].OfType<IIfcProduct>().OfType<IIfcGlobalID>()
                        .Select(g => g.GlobalId.ToString()).ToArray();

                    var groupIDs = groupObjects[node].OfType<IIfcGroup>().OfType<IIfcGlobalID>()
                        .Select(g => g.GlobalId).ToArray();

                    if (groupIDs.Length > 0)
                        nestedGroups.Add(guid, groupIDs);
                }

                groupList.Add(new Group
                {
                    ID = guid.ToString(),
                    Name = GetIfcName(node),
                    Description = GetPropertyString(node, IfcProperty.Description),
                    Entity = node.GetType().Name,
                    Products = objects,
                    Application = GetApplication(node),
                });
            }

            // Snapshot taken before contained groups are removed from groupList, so WithChildren
            // can still find them as children.
            var allGroups = groupList.ToArray();

            // Group is a struct, so a parent takes copies of its children once their own children
            // are filled in; a group already on the path is not nested again.
            Group WithChildren(Group group, List<Guid> path)
            {
                var id = new Guid(group.ID);
                // The id is removed from the path once its children are built. A group shared by
                // two parents is therefore nested under both, while a cycle such as A in B in A
                // stops at the repeat.
                if (nestedGroups.TryGetValue(id, out var childIDs) && !path.Contains(id))
                {
                    path.Add(id);
                    group.Groups = allGroups
                        .Where(g => childIDs.Contains(new Guid(g.ID)))
                        .Select(g => WithChildren(g, path))
                        .ToArray();
                    path.Remove(id);
                }
                return group;
            }

            // A group listed as a child of any parent leaves the top level, even when that parent
            // is itself nested.
            foreach (var nestedGrp in nestedGroups)
                groupList.RemoveAll(g => nestedGrp.Value.Contains(new Guid(g.ID)));

            // Written back by index because WithChildren returns a modified copy of the struct; a
            // foreach over the list could not store it.
            for (int i = 0; i < groupList.Count; i++)
                groupList[i] = WithChildren(groupList[i], new List<Guid>());
        }

        /// <summary>
        /// Maps each RelatingGroup node to the related objects of every IfcRelAssignsToGroup that
        /// names it. Keys are the RelatingGroup values as read, and FillGroupList looks them up by
        /// the group node. Members from several relations for the same group are appended, so a
        /// member listed twice appears twice.
        /// </summary>
        public static Dictionary<IfcNode, List<IfcNode>> GetGroupObjects(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();
            var groupObjects = new Dictionary<IfcNode, List<IfcNode>>();

            foreach (var rel in GetIfcNodes(relations, "IfcRelAssignsToGroup"))
            {
                var relatingGroup = GetPropertyNode(rel, IfcProperty.RelatingGroup);

                if (relatingGroup != null)
                {
                    // Select wrappers are unwrapped, and entries that are not IfcNode after
                    // unwrapping are dropped.
                    var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IfcNode>();
                    foreach (var relatedObject in relatedObjects)
                    {
                        if (groupObjects.ContainsKey(relatingGroup))
                            groupObjects[relatingGroup].Add(relatedObject);
                        else
                            groupObjects.Add(relatingGroup, new List<IfcNode>(new[] { relatedObject }));
                    }
                }
            }

            return groupObjects;
        }

        /// <summary>
        /// Reads the schema from the first products container to decide which classification
        /// classes to look for; the root must hold a products container.
        /// </summary>
        public static Classification[] GetClassifications(IfcNode rootNode)
        {
            var product = GetIfcNodes<IfcFileProducts>(rootNode, false).FirstOrDefault();
            return GetClassifications(rootNode, product.RootSchema);
        }

        /// <summary>
        /// Collects classifications and references, links each reference to its source, and links
        /// classified objects. It then resolves the references into a tree and emits one
        /// Classification per classification entity, ordered by name, then edition.
        /// </summary>
        public static Classification[] GetClassifications(IfcNode rootNode, IfcFileSchema.gs schema)
        {
            var fileClassification = GetIfcNodes<IfcFileClassification>(rootNode, false).FirstOrDefault();
            var classificationList = new List<Classification>();

            var classifications = GetIfcClassifications(fileClassification, schema);
            var classificationRefs = GetIfcClassificationReferences(fileClassification, schema);

            Dictionary<IfcNode, List<IfcNode>> classificationRelations = GetClassificationRelations(classificationRefs);
            Dictionary<IfcNode, List<IfcNode>> classificationObjects = GetClassificationObjects(rootNode);

            var refs = GetClassificationReferences(classificationRefs, classificationObjects, classificationRelations, schema);

            FillClassificationList(classifications, refs, classificationList, classificationObjects, classificationRelations);

            return classificationList.OrderBy(c => c.Name).ThenBy(c => c.Edition).ToArray();
        }

        /// <summary>
        /// Returns the classification entities of the class family that matches the schema; a
        /// schema outside the listed cases gives an empty array.
        /// </summary>
        public static IfcNode[] GetIfcClassifications(IfcNode fileClassification, IfcFileSchema.gs schema)
        {
            switch (schema)
            {
                case IfcFileSchema.gs.IFC2X3:
                    return GetIfcNodes<MiviVan.IFC2x3.IfcClassification>(fileClassification, false);
                case IfcFileSchema.gs.IFC4:
                case IfcFileSchema.gs.IFC4X1:
                case IfcFileSchema.gs.IFC4X2:
                case IfcFileSchema.gs.IFC4x3_RC1:
                case IfcFileSchema.gs.IFC4x3_RC2:
                case IfcFileSchema.gs.IFC4x3_RC2Update:
                case IfcFileSchema.gs.IFC4x3_RC3:
                case IfcFileSchema.gs.IFC4x3_RC4:
                    return GetIfcNodes<MiviVan.IFC4.IfcClassification>(fileClassification, false);
            }

            return new IfcNode[] { };
        }

        /// <summary>
        /// Returns the classification reference entities of the class family that matches the
        /// schema; a schema outside the listed cases gives an empty array.
        /// </summary>
        public static IfcNode[] GetIfcClassificationReferences(IfcNode fileClassification, IfcFileSchema.gs schema)
        {
            switch (schema)
            {
                case IfcFileSchema.gs.IFC2X3:
                    return GetIfcNodes<MiviVan.IFC2x3.IfcClassificationReference>(fileClassification, false);
                case IfcFileSchema.gs.IFC4:
                case IfcFileSchema.gs.IFC4X1:
                case IfcFileSchema.gs.IFC4X2:
                case IfcFileSchema.gs.IFC4x3_RC1:
                case IfcFileSchema.gs.IFC4x3_RC2:
                case IfcFileSchema.gs.IFC4x3_RC2Update:
                case IfcFileSchema.gs.IFC4x3_RC3:
                case IfcFileSchema.gs.IFC4x3_RC4:
                    return GetIfcNodes<MiviVan.IFC4.IfcClassificationReference>(fileClassification, false);
            }

            return new IfcNode[] { };
        }

        /// <summary>
        /// For each classification, References holds the resolved top-level references whose
        /// ReferencedSource is that classification, each with its own nested references. Products
        /// lists the GlobalIds of objects classified directly by the classification. Both stay null
        /// when there are none.
        /// </summary>
        private static void FillClassificationList(IfcNode[] classifications, KeyValuePair<IfcNode, ClassificationReference>[] classificationReferences, 
            List<Classification> classificationList, Dictionary<IfcNode, List<IfcNode>> classificationObjects, Dictionary<IfcNode, List<IfcNode>> classificationRelations)
        {
            foreach (var node in classifications)
            {
                string[] products = null;
                ClassificationReference[] refs = null;

                // Get sub classification references
                if (classificationRelations.ContainsKey(node))
                {
                    // Matching against the resolved list keeps only references emitted at the top
                    // level of GetClassificationReferences. References reached through a parent
                    // reference already sit inside that parent's References.
                    var subRefs = classificationRelations[node].ToArray();
                    refs = classificationReferences
                        .Where(r => subRefs.Contains(r.Key))
                        .Select(s => s.Value)
                        .ToArray();
                }

                if (classificationObjects.ContainsKey(node))
                {
                    products = classificationObjects[node]
                        .OfType<IIfcGlobalID>()
                        .Select(g => g.GlobalId.ToString())
                        .ToArray();
                }

                classificationList.Add(new Classification
                {
                    Name = GetIfcName(node),
                    Description = GetPropertyString(node, IfcProperty.Description),
                    Source = GetPropertyString(node, IfcProperty.Source),
                    Edition = GetPropertyString(node, IfcProperty.Edition),
                    Products = products,
                    References = refs,
                });
            }
        }

        /// <summary>
        /// Turns references into ClassificationReference records paired with their node. solved is
        /// shared across the recursion, so each reference is emitted once and a loop of references
        /// ends. The children of a reference are the references whose ReferencedSource is that
        /// reference, and they are resolved first so the parent record holds them. Identification
        /// comes from ItemReference under IFC2x3 and from Identification for the IFC4 family. Each
        /// level is sorted by Identification.
        /// </summary>
        public static KeyValuePair<IfcNode, ClassificationReference>[] GetClassificationReferences(IfcNode[] classificationRefs,
            Dictionary<IfcNode, List<IfcNode>> classificationObjects, Dictionary<IfcNode, List<IfcNode>> classificationRelations, 
            IfcFileSchema.gs schema, List<IfcNode> solved = null)
        {
            var references = new List<KeyValuePair<IfcNode, ClassificationReference>>();
            if (solved == null)
            {
                solved = new List<IfcNode>();
                // References whose source is another reference are visited last at the top
                // level, so they are first reached through their parent.
                var refSet = new HashSet<IfcNode>(classificationRefs);
                // OrderBy is stable, so each of the two groups keeps its original order. For
                // example, R2, whose source is R1, moves behind R1; it is then reached through R1
                // and not listed on its own.
                classificationRefs = classificationRefs.OrderBy(n => refSet.Contains(GetReferencedSource(n)) ? 1 : 0).ToArray();
            }

            foreach (var node in classificationRefs)
            {
                if (!solved.Contains(node))
                {
                    ClassificationReference[] refs = null;

                    // Get sub classification references
                    if (classificationRelations.ContainsKey(node))
                    {
                        // The same solved list is passed down, so a child handled here is skipped
                        // when the outer loop reaches it.
                        refs = GetClassificationReferences(classificationRelations[node].ToArray(), 
                            classificationObjects, classificationRelations, schema, solved)
                            .Select(r => r.Value)
                            .ToArray();
                    }

                    string[] products = null;
                    string identification = null;

                    // A schema outside the listed cases leaves Identification null.
                    switch (schema)
                    {
                        case IfcFileSchema.gs.IFC2X3:
                            identification = GetPropertyString(node, "ItemReference");
                            break;
                        case IfcFileSchema.gs.IFC4:
                        case IfcFileSchema.gs.IFC4X1:
                        case IfcFileSchema.gs.IFC4X2:
                        case IfcFileSchema.gs.IFC4x3_RC1:
                        case IfcFileSchema.gs.IFC4x3_RC2:
                        case IfcFileSchema.gs.IFC4x3_RC2Update:
                        case IfcFileSchema.gs.IFC4x3_RC3:
                        case IfcFileSchema.gs.IFC4x3_RC4:
                            identification = GetPropertyString(node, IfcProperty.Identification);
                            break;
                    }

                    if (classificationObjects.ContainsKey(node))
                    {
                        products = classificationObjects[node]
                            .OfType<IIfcGlobalID>()
                            .Select(g => g.GlobalId.ToString())
                            .ToArray();
                    }

                    references.Add(new KeyValuePair<IfcNode, ClassificationReference>(node, new ClassificationReference()
                    {
                        Name = GetIfcName(node),
                        Identification = identification,
                        Products = products,
                        References = refs
                    }));

                    solved.Add(node);
                }
            }

            // The sort uses the default string comparison, under which null identifications come
            // first.
            return references.OrderBy(r => r.Value.Identification).ToArray();
        }

        /// <summary>
        /// Maps each classification or reference, unwrapped from its select, to the objects that
        /// IfcRelAssociatesClassification relations attach to it. An object named in two relations
        /// for the same entry appears twice.
        /// </summary>
        public static Dictionary<IfcNode, List<IfcNode>> GetClassificationObjects(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();
            var classificationObjects = new Dictionary<IfcNode, List<IfcNode>>();

            foreach (var rel in GetIfcNodes(relations, "IfcRelAssociatesClassification"))
            {
                var relatedClassification = GetPropertyNode(rel, IfcProperty.RelatingClassification);

                if (relatedClassification != null)
                {
                    var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true);

                    if (relatedClassification is IfcSelect)
                        relatedClassification = ((IfcSelect)relatedClassification).Value;

                    foreach (var relatedObject in relatedObjects.OfType<IfcNode>())
                    {
                        if (classificationObjects.ContainsKey(relatedClassification))
                            classificationObjects[relatedClassification].Add(relatedObject);
                        else
                            classificationObjects.Add(relatedClassification, new List<IfcNode>(new[] { relatedObject }));
                    }
                }
            }

            return classificationObjects;
        }

        /// <summary>
        /// The ReferencedSource node of a reference, with a select unwrapped.
        /// </summary>
        static IfcNode GetReferencedSource(IfcNode reference)
        {
            var source = GetPropertyNode(reference, "ReferencedSource");
            return source is IfcSelect ? ((IfcSelect)source).Value : source;
        }

        /// <summary>
        /// Groups references by their ReferencedSource, which can be a classification or another
        /// reference; references without a source are left out. The resulting map drives nesting at
        /// both the classification level and the reference level.
        /// </summary>
        public static Dictionary<IfcNode, List<IfcNode>> GetClassificationRelations(IfcNode[] classificationRefs)
        {
            var relations = new Dictionary<IfcNode, List<IfcNode>>();

            foreach (var node in classificationRefs)
            {
                var sourceInformation = GetReferencedSource(node);

                if (sourceInformation != null)
                {
                    if (relations.ContainsKey(sourceInformation))
                        relations[sourceInformation].Add(node);
                    else
                        relations.Add(sourceInformation, new List<IfcNode>(new[] { node }));
                }
            }

            return relations;
        }

        /// <summary>
        /// Reads the first IfcUnitAssignment under the objects container and converts each of its
        /// units. A null root returns null, while a model without an assignment returns an empty
        /// array. Results are ordered by unit class, then unit type, then name, so IfcDerivedUnit
        /// rows come before IfcSIUnit rows.
        /// </summary>
        public static Unit[] GetUnitAssignment(IfcNode rootNode)
        {
            if (rootNode == null) return null;

            var assignment = new List<Unit>();

            // Searched by class name, so either schema's IfcUnitAssignment is found. In
            // stop-at-first mode, an IfcReference pointing to one also counts.
            var unitIfc = GetIfcNodes(GetIfcNodes<IfcFileObjects>(rootNode, true).FirstOrDefault(), "IfcUnitAssignment", true).FirstOrDefault();

            if (unitIfc != null)
            {
                // Units is read by reflection, and only an IfcNode[] value is converted; any other
                // shape leaves the list empty.
                var units = unitIfc.GetType().GetProperty("Units").GetValue(unitIfc, null);

                if (units is IfcNode[])
                {
                    foreach (var unit in (IfcNode[])units)
                    {
                        assignment.Add(CreateUnitStruct(unit));
                    }
                }
            }

            return assignment.OrderBy(u => u.IfcType).ThenBy(u => u.Type).ThenBy(u => u.Name).ToArray();
        }

        /// <summary>
        /// Converts one unit, unwrapped from its select, into a Unit whose IfcType is the class
        /// name and whose Type is the UnitType text. Further fields depend on the class. SI units
        /// get Prefix and Name; conversion-based units get Name and their base unit in RefUnits;
        /// context-dependent units get Name; monetary units take Currency as Name; derived units
        /// list their elements in RefUnits.
        /// </summary>
        private static Unit CreateUnitStruct(IfcNode unit)
        {
            if (unit is IfcSelect)
                unit = ((IfcSelect)unit).Value;

            var unitStruct = new Unit();
            unitStruct.IfcType = unit.GetType().Name;

            unitStruct.Type = GetPropertyString(unit, IfcProperty.UnitType);

            var dimensions = GetPropertyNode(unit, IfcProperty.Dimensions);

            if (dimensions != null)
            {
                int[] dimensionExponents = new int[]
                {
                    GetPropertyInt(dimensions, IfcProperty.LengthExponent),
                    GetPropertyInt(dimensions, IfcProperty.MassExponent),
                    GetPropertyInt(dimensions, IfcProperty.TimeExponent),
                    GetPropertyInt(dimensions, IfcProperty.ElectricCurrentExponent),
                    GetPropertyInt(dimensions, IfcProperty.ThermodynamicTemperatureExponent),
                    GetPropertyInt(dimensions, IfcProperty.AmountOfSubstanceExponent),
                    GetPropertyInt(dimensions, IfcProperty.LuminousIntensityExponent)
                };
            }

            // IfcType holds the short class name, so both schemas' classes take the same branch;
            // any other class keeps only IfcType and Type.
            if (unitStruct.IfcType == "IfcSIUnit")
            {
                unitStruct.Prefix = GetPropertyString(unit, IfcProperty.Prefix);
                // Passes DeclaredOnly so the lookup asks for a Name declared on the SI unit class
                // itself rather than an inherited one.
                unitStruct.Name = GetPropertyString(unit, IfcProperty.Name, System.Reflection.BindingFlags.DeclaredOnly |
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            }
            else if (unitStruct.IfcType == "IfcConversionBasedUnit")
            {
                unitStruct.Name = GetPropertyString(unit, IfcProperty.Name);

                var conversionFactor = unit.GetType().GetProperty(IfcProperty.ConversionFactor).GetValue(unit, null);
                if (conversionFactor is IfcNode)
                {
                    // The factor's UnitComponent is a select, and its value becomes the single
                    // base unit, converted recursively. For example, a foot defined as 0.3048
                    // metre gets RefUnits holding the metre unit.
                    var baseUnit = GetSelectValue(((IfcNode)conversionFactor), IfcProperty.UnitComponent);
                    if (baseUnit != null)
                        unitStruct.RefUnits = new Unit[] { CreateUnitStruct(baseUnit) };
                }
            }
            else if (unitStruct.IfcType == "IfcContextDependentUnit")
            {
                unitStruct.Name = GetPropertyString(unit, IfcProperty.Name);
            }
            else if (unitStruct.IfcType == "IfcMonetaryUnit")
            {
                unitStruct.Name = GetPropertyString(unit, IfcProperty.Currency);
            }
            else if (unitStruct.IfcType == "IfcDerivedUnit")
            {
                // Each element node goes through this same method, so its entry is built from
                // whatever class the element has.
                var elements = unit.GetType().GetProperty(IfcProperty.Elements).GetValue(unit, null);

                if (elements is IfcNode[])
                {
                    var refUnits = new List<Unit>();
                    foreach (var element in (IfcNode[])elements)
                    {
                        refUnits.Add(CreateUnitStruct(element));
                    }
                    unitStruct.RefUnits = refUnits.ToArray();
                }
            }

            return unitStruct;
        }

        /// <summary>
        /// Maps an SI unit name to its symbol and the conversion-based name "hour" to "h"; any
        /// other name gives an empty string. The prefix is not applied here; GetUnitPrefix supplies
        /// it, so Prefix "KILO" with Name "GRAM" gives "k" + "g" = "kg".
        /// </summary>
        public static string GetSIUnit(Unit u)
        {
            switch (u.Name)
            {
                case "AMPERE": return "A";
                case "BECQUEREL": return "Bq";
                case "CANDELA": return "cd";
                case "COULOMB": return "C";
                case "CUBIC_METRE": return "m³";
                case "DEGREE_CELSIUS": return "°C";
                case "FARAD": return "F";
                case "GRAM": return "g";
                case "GRAY": return "Gy";
                case "HENRY": return "H";
                case "HERTZ": return "Hz";
                case "JOULE": return "J";
                case "KELVIN": return "K";
                case "LUMEN": return "lm";
                case "LUX": return "lx";
                case "METRE": return "m";
                case "MOLE": return "mol";
                case "NEWTON": return "N";
                case "OHM": return "Ω";
                case "PASCAL": return "Pa";
                case "RADIAN": return "rad";
                case "SECOND": return "s";
                case "SIEMENS": return "S";
                case "SIEVERT": return "Sv";
                case "SQUARE_METRE": return "m²";
                case "STERADIAN": return "sr";
                case "TESLA": return "T";
                case "VOLT": return "V";
                case "WATT": return "W";
                case "WEBER": return "Wb";

                // Matched in lower case and case-sensitively, unlike the upper-case SI names
                // above.
                case "hour": return "h";

                default: return "";
            }
        }

        /// <summary>
        /// Maps an SI prefix name to its symbol. An absent or unknown prefix gives an empty string,
        /// so prefix plus symbol also works for unprefixed units.
        /// </summary>
        public static string GetUnitPrefix(Unit u)
        {
            switch (u.Prefix)
            {
                case "EXA":
                    return "E";
                case "PETA":
                    return "P";
                case "TERA":
                    return "T";
                case "GIGA":
                    return "G";
                case "MEGA":
                    return "M";
                case "KILO":
                    return "k";
                case "HECTO":
                    return "h";
                case "DECA":
                    return "da";
                case "DECI":
                    return "d";
                case "CENTI":
                    return "c";
                case "MILLI":
                    return "m";
                case "MICRO":
                    return "µ";
                case "NANO":
                    return "n";
                case "PICO":
                    return "p";
                case "FEMTO":
                    return "f";
                case "ATTO":
                    return "a";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Answers attribute queries by entity class name. For each query, the name is searched in
        /// the objects container, then the properties container, then the relations container, and
        /// the first that yields any nodes is used. Only nodes with a GlobalId are answered, and a
        /// query without Properties adds nothing. A GlobalId that parses as a Guid narrows the
        /// result to that object; an unparsable one is ignored and all matches are returned.
        /// </summary>
        public static IfcRootQuery[] GetIfcObjects(IfcNode rootNode, IfcRootQuery[] rootQuery)
        {
            var fileObjects = GetIfcNodes<IfcFileObjects>(rootNode, true).FirstOrDefault();
            var fileProperties = GetIfcNodes<IfcFileProperties>(rootNode, true).FirstOrDefault();
            var fileRelations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();

            var objectList = new List<IfcRootQuery>();

            foreach (var query in rootQuery)
            {
                var items = GetIfcNodes(fileObjects, query.Entity);

                if (items.Length == 0)
                {
                    items = GetIfcNodes(fileProperties, query.Entity);
                    if (items.Length == 0)
                        items = GetIfcNodes(fileRelations, query.Entity);
                }

                var globalIdNode = items.OfType<IIfcGlobalID>().ToArray();

                if (query.Properties != null && globalIdNode.Length != 0)
                {
                    Guid id;
                    if (query.GlobalId != null && Guid.TryParse(query.GlobalId, out id))
                        objectList.AddRange(GetIfcObjects(query, globalIdNode.Where(o => o.GlobalId == id).ToArray()));
                    else
                        objectList.AddRange(GetIfcObjects(query, globalIdNode));
                }
            }

            return objectList.ToArray();
        }

        /// <summary>
        /// Builds one IfcRootQuery per node with the requested properties. A plain name reads that
        /// property directly; a null value is listed as an empty array, and a property the entity
        /// lacks is omitted. A dotted name walks property by property through node values, so
        /// "OwnerHistory.OwningApplication.ApplicationFullName" reads three levels. The walk stops
        /// at the first value that is not a node, and the property is omitted when nothing was
        /// read.
        /// </summary>
        public static IfcRootQuery[] GetIfcObjects(IfcRootQuery query, IIfcGlobalID[] nodes)
        {
            var ifcobjects = new List<IfcRootQuery>();
            foreach (var node in nodes)
            {
                var ifcobject = new IfcRootQuery()
                {
                    GlobalId = node.GlobalId.ToString(),
                    Entity = query.Entity,
                };

                var properties = new List<IfcRootProperty>();
                var nodeProperties = ((IfcNode)node).GetEntityProperties();
                foreach (var prop in query.Properties)
                {
                    var property = new IfcRootProperty() { Name = prop.Name };
                    if (prop.Name.Contains('.'))
                    {
                        IfcNode entity = (IfcNode)node;

                        object data = null;
                        foreach (var subProperty in prop.Name.Split('.'))
                        {
                            var subProp = entity.GetEntityProperties()
                                .Where(i => i.Name == subProperty).FirstOrDefault();
                            // An unknown segment is skipped and the walk continues from the same
                            // entity, so "A.Unknown.B" reads B on A's value.
                            if (subProp != null)
                            {
                                data = subProp.GetValue(entity, null);
                                if (data is IfcNode)
                                    entity = data as IfcNode;
                                else
                                    break;
                            }
                        }

                        if (data != null)
                        {
                            // The last value read is normalised, so a path ending on a node
                            // returns that node's GlobalId text when it has one, or its ToString
                            // text otherwise.
                            object value = GetPropertyValue(data);
                            property.Value = GetPropertyObjectArray(value);
                                
                            properties.Add(property);
                        }
                    }
                    else
                    {
                        var propInfo = nodeProperties.Where(i => i.Name == prop.Name).FirstOrDefault();
                            
                        if (propInfo != null)
                        {
                            var value = propInfo.GetValue(node, null);
                            if (value != null)
                                property.Value = GetPropertyObjectArray(GetPropertyValue(value));
                            else
                                property.Value = new object[0];
                                
                            properties.Add(property);
                        }
                    }
                        
                }

                ifcobject.Properties = properties.ToArray();
                ifcobjects.Add(ifcobject);
            }

            return ifcobjects.ToArray();
        }

        /// <summary>
        /// Arrays pass through unchanged; any other value is wrapped in a one-element array, so
        /// callers always receive an array.
        /// </summary>
        private static object[] GetPropertyObjectArray(object value)
        {
            if (value is object[])
                return (object[])value;

            return new object[] { value };
        }

        /// <summary>
        /// Normalises a value for output. IFC text and plain strings are decoded; IFC reals give
        /// their reduced-precision value; IFC integers and booleans give their plain value; a
        /// select gives its wrapped value. Entities with a GlobalId give that GlobalId as text,
        /// singly or as an array. Plain int, byte and float pass through, and anything else, such
        /// as a double, becomes its ToString text.
        /// </summary>
        private static object GetPropertyValue(object value)
        {
            switch (value)
            {
                case IfcText text:
                    return IfcStringConverter.Decode(text.Text);
                case IfcReal real:
                    return real.ReducedPrecisionValue;
                case IfcInteger integer:
                    return integer.Value;
                case IfcBoolean boolean:
                    return boolean.Value;
                // A select with a null value is not unwrapped and falls through to the later
                // cases.
                case IfcSelect select when select.Value != null:
                    return GetPropertyValue(select.Value);
                case IIfcGlobalID ifcObject:
                    return ifcObject.GlobalId.ToString();
                case IIfcGlobalID[] ifcObjects:
                    return ifcObjects.Select(v => v.GlobalId.ToString()).Cast<object>().ToArray();

                case string str:
                    return IfcStringConverter.Decode(str);
                case int integer:
                    return integer;
                case byte byt:
                    return byt;
                case float single:
                    return single;
            }

            return value.ToString();
        }

        /// <summary>
        /// Converts every property set definition the search finds in the properties container and
        /// orders the results by name. With includeProducts, the set-to-product map is built first,
        /// so each set lists its products, including those reached through type objects; otherwise
        /// Products is an empty array.
        /// </summary>
        public static PropertySet[] GetAllPropertySets(IfcNode rootNode, bool includeProducts = false)
        {
            var fileProperties = GetIfcNodes<IfcFileProperties>(rootNode, true).FirstOrDefault();
            var ifcItems = GetIfcNodes<IIfcPropertySetDefinition>(fileProperties);
            var propSetList = new List<PropertySet>();

            FillPropertySetList(rootNode, ifcItems, propSetList, includeProducts);

            return propSetList.OrderBy(p => p.Name).ToArray();
        }

        /// <summary>
        /// Lists, per object GlobalId, the GlobalIds of the property definitions attached by
        /// IfcRelDefinesByProperties. A relating definition is used only when it implements
        /// IIfcGlobalID as read, without select unwrapping. Rows come in dictionary enumeration
        /// order, and a definition linked twice to an object is listed twice.
        /// </summary>
        public static Relationship[] GetObjectPropertySetRelationship(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();

            var relationships = new Dictionary<Guid, List<Guid>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(relations, "IfcRelDefinesByProperties"))
            {
                var relatingPropertyDefinition = GetPropertyNode(rel, IfcProperty.RelatingPropertyDefinition) as IIfcGlobalID;
                if (relatingPropertyDefinition != null)
                {
                    foreach (var relatedObject in GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IIfcGlobalID>())
                    {
                        if (relationships.ContainsKey(relatedObject.GlobalId))
                            relationships[relatedObject.GlobalId].Add(relatingPropertyDefinition.GlobalId);
                        else
                            relationships.Add(relatedObject.GlobalId, new List<Guid>(new[] { relatingPropertyDefinition.GlobalId }));
                    }
                }
            }

            var retValue = new List<Relationship>();
            foreach (var kvp in relationships)
                retValue.Add(new Relationship { ID = kvp.Key.ToString(), RelationID = kvp.Value.Select(id => id.ToString()).ToArray() });
            
            return retValue.ToArray();
        }

        /// <summary>
        /// Maps each object GlobalId to property definition nodes. It starts with the definitions
        /// linked directly by IfcRelDefinesByProperties, unwrapped from selects, then adds the
        /// HasPropertySets of every type object that defines the object. A type-level set already
        /// in an object's list is not added again.
        /// </summary>
        public static Dictionary<Guid, List<IfcNode>> GetObjectPropertySetDictionary(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode).FirstOrDefault();

            var relationships = new Dictionary<Guid, List<IfcNode>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(relations, "IfcRelDefinesByProperties"))
            {
                var relatingPropertyDefinition = GetPropertyNode(rel, IfcProperty.RelatingPropertyDefinition);
                if (relatingPropertyDefinition != null)
                {
                    var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IIfcGlobalID>();

                    if (relatingPropertyDefinition is IfcSelect)
                        relatingPropertyDefinition = ((IfcSelect)relatingPropertyDefinition).Value;

                    if (relatingPropertyDefinition is IIfcGlobalID)
                    {
                        foreach (var relatedObject in relatedObjects)
                        {
                            if (relationships.ContainsKey(relatedObject.GlobalId))
                                relationships[relatedObject.GlobalId].Add(relatingPropertyDefinition);
                            else
                                relationships.Add(relatedObject.GlobalId, new List<IfcNode>(new IfcNode[] { relatingPropertyDefinition }));
                        }
                    }
                }
            }

            // Type objects live in a separate IfcFileTypes container; the type step is skipped
            // when that container is missing or empty.
            var ifcTypes = GetIfcNodes<IfcFileTypes>(rootNode).FirstOrDefault();
            if (ifcTypes?.Nodes?.Length > 0)
            {
                var typeToProducts = GetTypeToProductsDictionary(relations);
                foreach (var type in GetIfcNodes<IIfcType>(ifcTypes).OfType<IIfcGlobalID>())
                {
                    var propertySets = GetPropertyNodeArray(((IfcNode)type), IfcProperty.HasPropertySets);
                    if (propertySets != null)
                    {
                        foreach (var set in propertySets)
                        {
                            if (typeToProducts.TryGetValue(type.GlobalId, out var products))
                            {
                                foreach (var product in products.OfType<IIfcGlobalID>())
                                {
                                    if (relationships.ContainsKey(product.GlobalId))
                                    {
                                        if (!relationships[product.GlobalId].Contains(set))
                                            relationships[product.GlobalId].Add(set);
                                    }
                                    else
                                        relationships.Add(product.GlobalId, new List<IfcNode>(new IfcNode[] { set }));
                                }
                            }
                        }
                    }
                }
            }
            
            return relationships;
        }

        /// <summary>
        /// Maps each property set GlobalId to the GlobalIds of the objects it applies to. Direct
        /// links are appended as found; for type-level sets, objects already listed are skipped.
        /// For example, if type T has set S and defines P1 and P2, and S already maps to [P1] from
        /// a direct link, the result is [P1, P2].
        /// </summary>
        public static Dictionary<Guid, List<Guid>> GetPropertySetProductsDictionary(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode).FirstOrDefault();
            var relationships = new Dictionary<Guid, List<Guid>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(relations, "IfcRelDefinesByProperties"))
            {
                var relatingPropertyDefinition = GetPropertyNode(rel, IfcProperty.RelatingPropertyDefinition);
                if (relatingPropertyDefinition != null)
                {
                    var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true)
                        .OfType<IIfcGlobalID>();

                    if (relatingPropertyDefinition is IfcSelect)
                        relatingPropertyDefinition = ((IfcSelect)relatingPropertyDefinition).Value;

                    if (relatingPropertyDefinition is IIfcGlobalID)
                    {
                        foreach (var relatedObject in relatedObjects)
                        {
                            if (relationships.ContainsKey(((IIfcGlobalID)relatingPropertyDefinition).GlobalId))
                                relationships[((IIfcGlobalID)relatingPropertyDefinition).GlobalId].Add(relatedObject.GlobalId);
                            else
                                relationships.Add(((IIfcGlobalID)relatingPropertyDefinition).GlobalId, new List<Guid>(new[] { relatedObject.GlobalId }));
                        }
                    }
                }
            }

            var ifcTypes = GetIfcNodes<IfcFileTypes>(rootNode).FirstOrDefault();
            if (ifcTypes?.Nodes?.Length > 0)
            {
                var typeToProducts = GetTypeToProductsDictionary(relations);
                foreach (var type in GetIfcNodes<IIfcType>(ifcTypes).OfType<IIfcGlobalID>())
                {
                    var propertySets = GetPropertyNodeArray(((IfcNode)type), IfcProperty.HasPropertySets);
                    if (propertySets != null)
                    {
                        foreach (var set in propertySets.OfType<IIfcGlobalID>())
                        {
                            if (typeToProducts.TryGetValue(type.GlobalId, out var products))
                            {
                                var products2 = products.OfType<IIfcGlobalID>().Select(p => p.GlobalId);
                                // The Contains check reads the target list itself, so objects
                                // already recorded for the set, from either source, are not added
                                // again.
                                if (relationships.ContainsKey(set.GlobalId))
                                    relationships[set.GlobalId].AddRange(products2.Where(p => !relationships[set.GlobalId].Contains(p)));
                                else
                                    relationships.Add(set.GlobalId, new List<Guid>(products2));
                            }
                        }
                    }
                }
            }
            
            return relationships;
        }

        /// <summary>
        /// Keys on the GlobalId of each IfcRelDefinesByProperties relationship itself, not of its
        /// property set, and lists the GlobalIds of its related objects. A relationship without a
        /// relating definition is left out; Add throws if two kept relationships share a GlobalId.
        /// </summary>
        public static Dictionary<Guid, List<Guid>> GetPropertySetDictionary(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();

            var relationships = new Dictionary<Guid, List<Guid>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(relations, "IfcRelDefinesByProperties").OfType<IIfcGlobalID>())
            {
                var relatedObjects = GetPropertyNodeArray((IfcNode)rel, IfcProperty.RelatedObjects, true)
                    .OfType<IIfcGlobalID>();

                if (GetPropertyNode((IfcNode)rel, IfcProperty.RelatingPropertyDefinition) != null)
                {
                    relationships.Add(rel.GlobalId, new List<Guid>());
                    foreach (var relatedObject in relatedObjects)
                    {
                        relationships[rel.GlobalId].Add(relatedObject.GlobalId);
                    }
                }
            }

            return relationships;
        }

        /// <summary>
        /// Maps each process to the relating products of every IfcRelAssignsToProduct that lists
        /// it. Related objects are unwrapped and kept only when they are processes. The relating
        /// product is stored as read, so it may still be a select wrapper, which FillTaskList
        /// unwraps.
        /// </summary>
        public static Dictionary<IfcNode, List<IfcNode>> GetObjectProcesses(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();
            var taskProducts = new Dictionary<IfcNode, List<IfcNode>>();

            foreach (var rel in GetIfcNodes(relations, "IfcRelAssignsToProduct"))
            {
                var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IIfcProcess>();
                var relatingProduct = GetPropertyNode(rel, IfcProperty.RelatingProduct);

                if (relatingProduct != null)
                {
                    foreach (var process in relatedObjects.OfType<IfcNode>())
                    {
                        if (taskProducts.ContainsKey(process))
                            taskProducts[process].Add(relatingProduct);
                        else
                            taskProducts.Add(process, new List<IfcNode>(new[] { relatingProduct }));
                    }
                }
            }

            return taskProducts;
        }

        /// <summary>
        /// Maps a product GlobalId to the IfcRelAssignsToProduct relationships that name it. The
        /// relating product must be a select wrapping an entity with a GlobalId, because both casts
        /// are unchecked and throw InvalidCastException otherwise.
        /// </summary>
        public static Dictionary<Guid, List<IfcNode>> GetRelAssignsToProduct(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();
            var relAssignsToProducts = new Dictionary<Guid, List<IfcNode>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(relations, "IfcRelAssignsToProduct"))
            {
                var relatingProduct = GetPropertyNode(rel, IfcProperty.RelatingProduct);
                if (relatingProduct != null)
                {
                    var guid = ((IIfcGlobalID)((IfcSelect)relatingProduct).Value).GlobalId;
                    if (relAssignsToProducts.ContainsKey(guid))
                        relAssignsToProducts[guid].Add(rel);
                    else
                        relAssignsToProducts.Add(guid, new List<IfcNode>(new[] { rel }));
                }
            }

            return relAssignsToProducts;
        }

        /// <summary>
        /// Maps each cost schedule to the controls assigned to it by IfcRelAssignsToControl. The
        /// schedule is recognised by a class-name suffix, so the test does not depend on the schema
        /// namespace. Several relations for one schedule are merged into one list.
        /// </summary>
        public static Dictionary<IfcNode, List<IfcNode>> GetCostScheduleItems(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();
            var schedules = new Dictionary<IfcNode, List<IfcNode>>();

            foreach (var rel in GetIfcNodes(relations, "IfcRelAssignsToControl"))
            {
                var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IIfcControl>();
                var relatingControl = GetPropertyNode(rel, IfcProperty.RelatingControl);

                if (relatingControl != null && relatingControl.GetType().Name.EndsWith("IfcCostSchedule"))
                {
                    if (schedules.ContainsKey(relatingControl))
                        schedules[relatingControl].AddRange(relatedObjects.Cast<IfcNode>());
                    else
                        schedules.Add(relatingControl, new List<IfcNode>(relatedObjects.Cast<IfcNode>().ToArray()));
                }
            }

            return schedules;
        }

        /// <summary>
        /// Maps each cost item to the products assigned to it. Relations that assign no products
        /// are ignored, so only items with at least one product get a key.
        /// </summary>
        public static Dictionary<IfcNode, List<IfcNode>> GetCostItemProducts(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();
            var relationships = new Dictionary<IfcNode, List<IfcNode>>();
            foreach (var rel in GetIfcNodes(relations, "IfcRelAssignsToControl"))
            {
                var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IIfcProduct>();
                var relatingControl = GetPropertyNode(rel, IfcProperty.RelatingControl);

                if (relatedObjects.Count() != 0 && relatingControl != null && relatingControl.GetType().Name.EndsWith("IfcCostItem"))
                {
                    if (relationships.ContainsKey(relatingControl))
                        relationships[relatingControl].AddRange(relatedObjects.Cast<IfcNode>());
                    else
                        relationships.Add(relatingControl, new List<IfcNode>(relatedObjects.Cast<IfcNode>().ToArray()));
                }
            }

            return relationships;
        }

        /// <summary>
        /// Maps each parent cost item to the cost items nested under it by IfcRelNests.
        /// FillCostItemList and CreateCostItem use this map both to keep nested items off the top
        /// level and to build the nesting.
        /// </summary>
        public static Dictionary<IfcNode, List<IfcNode>> GetNestedCostItems(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();
            var nestedItems = new Dictionary<IfcNode, List<IfcNode>>();
            foreach (var rel in GetIfcNodes(relations, "IfcRelNests"))
            {
                var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IfcCostItem>();
                var relatingObject = GetPropertyNode(rel, IfcProperty.RelatingObject);

                if (relatedObjects.Count() != 0 && relatingObject != null && relatingObject.GetType().Name.EndsWith("IfcCostItem"))
                {
                    if (nestedItems.ContainsKey(relatingObject))
                        nestedItems[relatingObject].AddRange(relatedObjects);
                    else
                        nestedItems.Add(relatingObject, new List<IfcNode>(relatedObjects.ToArray()));
                }
            }

            return nestedItems;
        }

        /// <summary>
        /// Maps each cost item to the tasks assigned to it through IfcRelAssignsToControl, ignoring
        /// relations that assign no tasks.
        /// </summary>
        public static Dictionary<IfcNode, List<IfcNode>> GetCostItemTasks(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();
            var relationships = new Dictionary<IfcNode, List<IfcNode>>();
            foreach (var rel in GetIfcNodes(relations, "IfcRelAssignsToControl"))
            {
                var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IfcTask>();
                var relatingControl = GetPropertyNode(rel, IfcProperty.RelatingControl);

                if (relatedObjects.Count() != 0 && relatingControl != null && relatingControl.GetType().Name.EndsWith("IfcCostItem"))
                {
                    if (relationships.ContainsKey(relatingControl))
                        relationships[relatingControl].AddRange(relatedObjects);
                    else
                        relationships.Add(relatingControl, new List<IfcNode>(relatedObjects.ToArray()));
                }
            }

            return relationships;
        }

        /// <summary>
        /// Returns the property sets linked to one object directly by IfcRelDefinesByProperties,
        /// converted and ordered by name; sets that come only from a type object are not included.
        /// </summary>
        public static PropertySet[] GetObjectPropertySets(IfcNode rootNode, string objectID)
        {
            var id = new Guid(objectID);
            var sets = new List<PropertySet>();
            FillPropertySetList(rootNode, GetObjectPropertySets(rootNode, id).ToArray(), sets);

            return sets.OrderBy(p => p.Name).ToArray();
        }

        /// <summary>
        /// Converts a mix of plain property set definitions and IfcPropertySetDefinitionSelect
        /// wrappers, unwrapping the latter; other nodes are ignored. This suits the node lists of
        /// GetObjectPropertySetDictionary, which can hold either form.
        /// </summary>
        public static PropertySet[] GetObjectPropertySets(IfcNode rootNode, IfcNode[] sets)
        {
            var propSetList = new List<PropertySet>();
            var propertySets = sets.OfType<IIfcPropertySetDefinition>().ToArray();
            var filePropertySets = sets
                .OfType<IfcPropertySetDefinitionSelect>()
                .Select(s => s.Value)
                .OfType<IIfcPropertySetDefinition>()
                .ToArray();

            propertySets = propertySets.Concat(filePropertySets).ToArray();
            FillPropertySetList(rootNode, propertySets, propSetList);

            return propSetList.OrderBy(p => p.Name).ToArray();
        }

        /// <summary>
        /// Finds the object by GlobalId in the objects container and lists all its reflected
        /// properties under the object's class name. An unknown ID returns an empty PropertySet
        /// with null Name and Properties.
        /// </summary>
        public static PropertySet GetObjectProperties(IfcNode rootNode, string objectID)
        {
            var id = new Guid(objectID);
            var fileObjects = GetIfcNodes<IfcFileObjects>(rootNode, true).FirstOrDefault();
            var products = new List<Product>();

            var node = GetIfcNodes<IIfcGlobalID>(fileObjects).Where(o => o.GlobalId == id).FirstOrDefault();

            var propSet = new PropertySet();

            if (node != null)
            {
                propSet.Name = node.GetType().Name;
                propSet.Properties = GetEntityProperties((IfcNode)node);
            }

            return propSet;
        }

        /// <summary>
        /// Lists the reflected properties of one node, unwrapping a select that holds a value; a
        /// select with a null value is described as the select itself. With includeSubProperties
        /// false, node-valued properties are dropped at this level only.
        /// </summary>
        public static PropertySet GetObjectProperties(IfcNode node, bool includeSubProperties = true)
        {
            var createIfcNode = node;
            if (node is IfcSelect)
            {
                var select = ((IfcSelect)node).Value;
                if(select != null)
                    createIfcNode = ((IfcSelect)node).Value;
            }

            var set = new PropertySet();
            set.Name = createIfcNode.GetType().Name;
            set.Properties = GetEntityProperties(createIfcNode, false, null, includeSubProperties);

            return set;
        }

        public static PropertySet[] GetObjectProperties(IfcNode[] node, bool includeSubProperties = true)
        {
            return node.Select(n => GetObjectProperties(n, includeSubProperties)).ToArray();
        }

        /// <summary>
        /// Collects the relating definitions of every IfcRelDefinesByProperties relation that lists
        /// the object. A relating value that does not implement IIfcPropertySetDefinition as read
        /// is skipped.
        /// </summary>
        private static List<IIfcPropertySetDefinition> GetObjectPropertySets(IfcNode rootNode, Guid id)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();

            var sets = new List<IIfcPropertySetDefinition>();

            foreach (var rel in GetIfcNodes(relations, "IfcRelDefinesByProperties"))
            {
                var rObject = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true)
                    .OfType<IIfcGlobalID>()
                    .Where(o => o.GlobalId == id)
                    .FirstOrDefault();

                if (rObject != null)
                {
                    var set = GetPropertyNode(rel, IfcProperty.RelatingPropertyDefinition);
                    if (set is IIfcPropertySetDefinition)
                    {
                        sets.Add((IIfcPropertySetDefinition)set);
                    }
                }
            }

            return sets;
        }

        /// <summary>
        /// Converts each definition with a GlobalId into a PropertySet. The project unit assignment
        /// is read once and passed to every set, so quantities and measures without their own unit
        /// get the project default. A missing or empty Name falls back to the class name.
        /// </summary>
        private static void FillPropertySetList(IfcNode rootNode, IIfcPropertySetDefinition[] ifcItems, List<PropertySet> list, bool includeProducts = false)
        {
            var products = includeProducts ? GetPropertySetProductsDictionary(rootNode) : null;
            var unitAssigment = GetUnitAssignment(rootNode);

            foreach (var set in ifcItems.OfType<IIfcGlobalID>())
            {
                List<Guid> items = null;
                var productIds = new string[0];
                if (products?.TryGetValue(set.GlobalId, out items) == true)
                    productIds = items.Select(p => p.ToString()).ToArray();

                string name = GetPropertyString((IfcNode)set, IfcProperty.Name);
                if (string.IsNullOrEmpty(name))
                    name = set.GetType().Name;

                var props = GetProperties((IfcNode)set, unitAssigment);
                var propSet = new PropertySet
                {
                    ID = set.GlobalId.ToString(),
                    Name = name,
                    Properties = props,
                    Products = productIds,
                };

                list.Add(propSet);
            }
        }

        /// <summary>
        /// Dispatches by class name so both schemas are handled. A property set converts each
        /// HasProperties entry, and an element quantity converts each Quantities entry. Any other
        /// definition lists its reflected attributes, with units taken from IfcUnit attributes.
        /// Results are ordered by name.
        /// </summary>
        public static PropertyValue[] GetProperties(IfcNode node, Unit[] unitAssigment = null)
        {
            var list = new List<PropertyValue>();
            var nodeType = node.GetType();

            if (nodeType.Name == "IfcPropertySet")
            {
                var props = GetPropertyNodeArray(node, IfcProperty.HasProperties);
                if (props != null)
                {
                    foreach (var prop in props)
                        list.Add(CreateIfcPropertyStruct(prop, unitAssigment));
                }
            }
            else if (nodeType.Name == "IfcElementQuantity")
            {
                var quantities = GetPropertyNodeArray(node, IfcProperty.Quantities);
                if (quantities != null)
                {
                    foreach (var quantity in quantities)
                        list.Add(CreateIfcQuantityStruct(quantity, unitAssigment));
                }
            }
            else
            {
                list.AddRange(GetEntityProperties(node, false, unitAssigment));
            }

            return list.OrderBy(p => p.Name).ToArray();
        }

        /// <summary>
        /// Reads the name, description, explicit unit and the value that matches the quantity
        /// class. When the quantity names no unit, the project default for its kind is used; for
        /// example, an IfcQuantityArea without Unit takes the AREAUNIT entry of the assignment.
        /// Counts get no default unit, and an unknown quantity class leaves Value null.
        /// </summary>
        private static PropertyValue CreateIfcQuantityStruct(IfcNode property, Unit[] unitAssigment = null)
        {
            var prop = new PropertyValue()
            {
                Name = GetPropertyString(property, IfcProperty.Name),
                Description = GetPropertyString(property, IfcProperty.Description),
                Unit = GetPropertyUnit(property, IfcProperty.Unit),
            };

            switch (property.GetType().Name)
            {
                case "IfcQuantityLength":
                    prop.Value = GetPropertyValue(property, IfcProperty.LengthValue);
                    // Without an explicit unit, GetPropertyUnit returns a Unit whose Name is null,
                    // and this test detects that case.
                    if (prop.Unit.Name == null)
                       prop.Unit = GetUnitAssignment("LENGTHUNIT", unitAssigment);
                    break;
                case "IfcQuantityArea":
                    prop.Value = GetPropertyValue(property, IfcProperty.AreaValue);
                    if (prop.Unit.Name == null)
                        prop.Unit = GetUnitAssignment("AREAUNIT", unitAssigment);
                    break;
                case "IfcQuantityCount":
                    prop.Value = GetPropertyValue(property, IfcProperty.CountValue);
                    break;
                case "IfcQuantityTime":
                    prop.Value = GetPropertyValue(property, IfcProperty.TimeValue);
                    if (prop.Unit.Name == null)
                        prop.Unit = GetUnitAssignment("TIMEUNIT", unitAssigment);
                    break;
                case "IfcQuantityWeight":
                    prop.Value = GetPropertyValue(property, IfcProperty.WeightValue);
                    if (prop.Unit.Name == null)
                        prop.Unit = GetUnitAssignment("MASSUNIT", unitAssigment);
                    break;
                case "IfcQuantityVolume":
                    prop.Value = GetPropertyValue(property, IfcProperty.VolumeValue);
                    if (prop.Unit.Name == null)
                        prop.Unit = GetUnitAssignment("VOLUMEUNIT", unitAssigment);
                    break;
            }
            return prop;
        }

        /// <summary>
        /// Returns the assigned unit whose Type equals the requested type, ignoring case. When none
        /// matches, or no assignment was given, it returns a Unit with only Type set. The null-Type
        /// test works because FirstOrDefault returns the default struct when nothing matches.
        /// </summary>
        private static Unit GetUnitAssignment(string type, Unit[] unitAssigment)
        {
            if(unitAssigment != null)
            {
                var unit = unitAssigment.Where(u => type.Equals(u.Type, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                if (unit.Type != null)
                    return unit;
            }

            return new Unit() { Type = type };
        }

        /// <summary>
        /// A single-value property gets its nominal value converted by GetValue. Its unit comes
        /// from its own Unit or, failing that, from the measure class of the value, so an
        /// IfcLengthMeasure picks the project LENGTHUNIT. Every other property kind is described by
        /// its reflected attributes, minus Name and Description, which are already set.
        /// </summary>
        private static PropertyValue CreateIfcPropertyStruct(IfcNode property, Unit[] unitAssignment = null)
        {
            var newProperty = new PropertyValue()
            {
                Name = GetPropertyString(property, IfcProperty.Name),
                Description = GetPropertyString(property, IfcProperty.Description),
            };

            if (property.GetType().Name == "IfcPropertySingleValue")
            {
                var nominalValue = GetPropertyNode(property, IfcProperty.NominalValue);
                newProperty.Value = GetValue(nominalValue);

                var valueType = nominalValue is IfcSelect ? ((IfcSelect)nominalValue).Value : nominalValue;

                newProperty.Unit = GetPropertyUnit(property, IfcProperty.Unit, valueType, unitAssignment);
            }
            else
            {
                // Passing true drops Name and Description from the sub-properties, because they
                // already appear on the property itself.
                newProperty.SubProperties = GetEntityProperties(property, true);
            }

            return newProperty;
        }

        /// <summary>
        /// Reflects over the entity's IFC properties and converts each value. Text and strings are
        /// decoded, reals reduced, and integers and booleans unwrapped; nodes, selects and node
        /// arrays are expanded into SubProperties; other values are kept as they are. Units come
        /// from IfcUnit attributes on the properties. Recursion into child nodes uses the defaults,
        /// so includeSubProperties and the unit assignment apply only at the top level. A null
        /// entity returns null.
        /// </summary>
        private static PropertyValue[] GetEntityProperties(IfcNode entity, bool excludeNameAndDescription = false, Unit[] unitAssigment = null, bool includeSubProperties = true)
        {
            if (entity == null)
                return null;

            var propList = new List<PropertyValue>();

            foreach (var prop in entity.GetEntityProperties())
            {
                try
                {
                    if (excludeNameAndDescription)
                    {
                        if (prop.Name == IfcProperty.Name || prop.Name == IfcProperty.Description)
                            continue;
                    }

                    var dataProp = new PropertyValue { Name = prop.Name };
                    var value = prop.GetValue(entity, null);
                    switch (value)
                    {
                        case IfcText textValue:
                            dataProp.Value = IfcStringConverter.Decode(textValue.Text);
                            break;
                        case IfcReal realValue:
                            dataProp.Value = realValue.ReducedPrecisionValue;
                            break;
                        case IfcInteger integerValue:
                            dataProp.Value = integerValue.Value;
                            break;
                        case IfcBoolean booleanValue:
                            dataProp.Value = booleanValue.Value;
                            break;
                        case IfcSelect selectValue when selectValue.Value != null:
                            // continue skips the whole property, so with includeSubProperties
                            // false, node-valued properties are left out rather than listed empty.
                            if (!includeSubProperties)
                                continue;
                            dataProp.SubProperties = GetEntityProperties(selectValue.Value, false);
                            break;
                        case IfcNode idNode:
                            if (!includeSubProperties)
                                continue;
                            dataProp.SubProperties = GetEntityProperties(idNode, false);
                            break;
                        case IfcNode[] idNodeArray:
                            if (!includeSubProperties)
                                continue;
                            var subPropList = new List<PropertyValue>();
                            foreach (var ifc in idNodeArray)
                            {
                                // Each array element is named after its class, so several elements
                                // of the same class share one name.
                                var subProp = new PropertyValue { Name = ifc.GetType().Name };
                                subProp.SubProperties = GetEntityProperties(ifc, false);
                                subPropList.Add(subProp);
                            }
                            dataProp.SubProperties = subPropList.ToArray();
                            break;
                        case string str:
                            dataProp.Value = IfcStringConverter.Decode(str);
                            break;
                        default:
                            dataProp.Value = value;
                            break;
                    }
                        
                    // Units come from the reflected property's IfcUnit attribute, not from the
                    // value, so properties without that attribute get an empty Unit.
                    dataProp.Unit = GetPropertyUnit(prop, unitAssigment);
                    propList.Add(dataProp);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }

            return propList.OrderBy(p => p.Name).ToArray();
        }

        /// <summary>
        /// Builds an index from property set name to property name to value to object GlobalIds, so
        /// FindObjects can find objects by value. Sets that share a name are merged. For example,
        /// two sets named "Common" with IsExternal true on objects A and B give
        /// ["Common"]["IsExternal"][true] = [A, B]. Sets applied to no object are skipped, and no
        /// unit assignment is passed.
        /// </summary>
        public static Dictionary<string, Dictionary<string, Dictionary<object, List<Guid>>>> GetPropertySetToObjectDictionary(IfcNode rootNode)
        {
            //PropertySetName<PropertyName<Value, ObjectGlobalID>>
            var dictionary = new Dictionary<string, Dictionary<string, Dictionary<object, List<Guid>>>>();

            var props = GetPropertySetProductsDictionary(rootNode);
            var fileProperties = GetIfcNodes<IfcFileProperties>(rootNode, true).FirstOrDefault();
            var ifcItems = GetIfcNodes<IIfcPropertySetDefinition>(fileProperties);

            foreach (var globalNode in ifcItems.OfType<IIfcGlobalID>())
            {
                string name = GetPropertyString((IfcNode)globalNode, IfcProperty.Name);
                if (string.IsNullOrEmpty(name))
                    name = globalNode.GetType().Name;

                Guid[] objectIds = null;
                if (props.ContainsKey(globalNode.GlobalId))
                    objectIds = props[globalNode.GlobalId].ToArray();

                if (objectIds != null && objectIds.Length != 0)
                {
                    var properties = GetProperties((IfcNode)globalNode);

                    if (dictionary.ContainsKey(name))
                        dictionary[name] = GetPropertyValueDictionary(properties, objectIds, dictionary[name]);
                    else
                        dictionary.Add(name, GetPropertyValueDictionary(properties, objectIds));
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Merges the properties of one set into the existing name-to-values map, creating the map
        /// when none is passed, and appends the set's object IDs under each property value.
        /// </summary>
        private static Dictionary<string, Dictionary<object, List<Guid>>> GetPropertyValueDictionary(PropertyValue[] propertyValues, 
            Guid[] objectIds, Dictionary<string, Dictionary<object, List<Guid>>> propertyValueDictionary = null)
        {
            if (propertyValueDictionary == null)
                propertyValueDictionary = new Dictionary<string, Dictionary<object, List<Guid>>>();

            foreach (var prop in propertyValues)
            {
                if (propertyValueDictionary.ContainsKey(prop.Name))
                    propertyValueDictionary[prop.Name] = GetPropertyValueToProductDictionary(prop, objectIds, propertyValueDictionary[prop.Name]);
                else
                    propertyValueDictionary.Add(prop.Name, GetPropertyValueToProductDictionary(prop, objectIds));
            }

            return propertyValueDictionary;
        }

        /// <summary>
        /// Adds newObjectIds under the property's value. A property with no name or a null value
        /// adds nothing here, though GetPropertyValueDictionary still records its name with an
        /// empty value map. Value keys compare with object.Equals on the boxed value, so a float 2
        /// and a double 2 are separate keys.
        /// </summary>
        private static Dictionary<object, List<Guid>> GetPropertyValueToProductDictionary(PropertyValue propertyValue, 
            Guid[] newObjectIds, Dictionary<object, List<Guid>> valuesToObject = null)
        {
            if (string.IsNullOrEmpty(propertyValue.Name) || propertyValue.Value == null)
            {
                if (valuesToObject != null)
                    return valuesToObject;

                return new Dictionary<object, List<Guid>>();
            }

            if (valuesToObject == null)
                valuesToObject = new Dictionary<object, List<Guid>>();

            // Object IDs are appended without a duplicate check, so an object reached through two
            // sets with the same value is listed twice.
            if (valuesToObject.ContainsKey(propertyValue.Value))
                valuesToObject[propertyValue.Value].AddRange(newObjectIds);
            else
                valuesToObject.Add(propertyValue.Value, new List<Guid>(newObjectIds));

            return valuesToObject;
        }

        /// <summary>
        /// Looks up objects by set name, property name and value, each by exact key. The value must
        /// have the same runtime type as the stored one, because boxed values compare with Equals.
        /// A missing level returns an empty array; a hit returns a new array of GlobalIds, which
        /// can contain repeats.
        /// </summary>
        public static Guid[] FindObjects(Dictionary<string, Dictionary<string, Dictionary<object, List<Guid>>>> propertySetToObjectDictionary,
            string propertySet, string propertyName, object value)
        {
            var product = new Guid[] { };
            if (propertySetToObjectDictionary.ContainsKey(propertySet))
            {
                if (propertySetToObjectDictionary[propertySet].ContainsKey(propertyName))
                {
                    if (propertySetToObjectDictionary[propertySet][propertyName].ContainsKey(value))
                        return propertySetToObjectDictionary[propertySet][propertyName][value].ToArray();
                }
            }

            return product;
        }

        /// <summary>
        /// Returns the distinct values recorded for one property of a set, or an empty array when
        /// either name is missing.
        /// </summary>
        public static object[] GetPropertyValues(Dictionary<string, Dictionary<string, Dictionary<object, List<Guid>>>> propertySetToObjectDictionary,
            string propertySet, string propertyName)
        {
            var value = new object[] { };
            if (propertySetToObjectDictionary.ContainsKey(propertySet))
            {
                if (propertySetToObjectDictionary[propertySet].ContainsKey(propertyName))
                    return propertySetToObjectDictionary[propertySet][propertyName].Keys.ToArray();
            }

            return value;
        }

        /// <summary>
        /// Returns one "Material" PropertySet per IfcRelAssociatesMaterial relation that lists the
        /// object, built from the reflected properties of the relating material node. Every entry
        /// has the same name and OrderBy is stable, so relation order is kept.
        /// </summary>
        public static PropertySet[] GetObjectMaterial(IfcNode rootNode, string objectID)
        {
            var id = new Guid(objectID);
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();
            var propSetList = new List<PropertySet>();

            foreach (var rel in GetIfcNodes(relations, "IfcRelAssociatesMaterial"))
            {
                var rObject = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true)
                    .OfType<IIfcGlobalID>()
                    .Where(o => o.GlobalId == id)
                    .FirstOrDefault();

                if (rObject != null)
                {
                    var mat = GetPropertyNode(rel, IfcProperty.RelatingMaterial);
                    if (mat != null)
                    {
                        propSetList.Add(new PropertySet()
                        {
                            Name = "Material",
                            Properties = GetEntityProperties(mat),
                        });
                    }
                }
            }
            return propSetList.OrderBy(p => p.Name).ToArray();
        }

        /// <summary>
        /// Lists, per object GlobalId, the GlobalIds of associated materials. Associations whose
        /// relating material, as read, has no GlobalId are skipped.
        /// </summary>
        public static Relationship[] GetObjectMaterialRelationship(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();

            var relationships = new Dictionary<Guid, List<Guid>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(relations, "IfcRelAssociatesMaterial"))
            {
                var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true)
                   .OfType<IIfcGlobalID>();

                var relatingMaterial = GetPropertyNode(rel, IfcProperty.RelatingMaterial) as IIfcGlobalID;
                if (relatingMaterial != null)
                {
                    foreach (var relatedObject in relatedObjects)
                    {
                        if (relationships.ContainsKey(relatedObject.GlobalId))
                            relationships[relatedObject.GlobalId].Add(relatingMaterial.GlobalId);
                        else
                            relationships.Add(relatedObject.GlobalId, new List<Guid>(new[] { relatingMaterial.GlobalId }));
                    }
                }
            }

            var retValue = new List<Relationship>();
            foreach (var kvp in relationships)
                retValue.Add(new Relationship { ID = kvp.Key.ToString(), RelationID = kvp.Value.Select(id => id.ToString()).ToArray() });

            return retValue.ToArray();
        }

        /// <summary>
        /// Finds the first relations container and delegates.
        /// </summary>
        public static Dictionary<int, List<IfcNode>> GetObjectMaterialIntDictionary(IfcNode rootNode)
        {
            return GetObjectMaterialIntDictionary(GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault());
        }

        /// <summary>
        /// Maps an object's IDNumber to the relating materials of every material association that
        /// lists it, stored as read; GetMaterialString casts each to IfcSelect. Because it is keyed
        /// by IDNumber, objects without a GlobalId are included.
        /// </summary>
        public static Dictionary<int, List<IfcNode>> GetObjectMaterialIntDictionary(IfcFileRelations fileRelations)
        {
            var materialList = new Dictionary<int, List<IfcNode>>();

            foreach (var rel in GetIfcNodes(fileRelations, "IfcRelAssociatesMaterial"))
            {
                var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true)
                   .OfType<IfcNode>();

                var relatingMaterial = GetPropertyNode(rel, IfcProperty.RelatingMaterial);
                if (relatingMaterial != null)
                {
                    foreach (var relatedObject in relatedObjects)
                    {
                        if (materialList.ContainsKey(relatedObject.IDNumber))
                            materialList[relatedObject.IDNumber].Add(relatingMaterial);
                        else
                            materialList.Add(relatedObject.IDNumber, new List<IfcNode>(new[] { relatingMaterial }));
                    }
                }
            }

            return materialList;
        }

        /// <summary>
        /// Finds the first relations container and delegates.
        /// </summary>
        public static Dictionary<Guid, List<IfcNode>> GetObjectMaterialDictionary(IfcNode rootNode)
        {
            return GetObjectMaterialDictionary(GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault());
        }

        /// <summary>
        /// Same as the IDNumber variant, but keyed by the object's GlobalId, so only related
        /// objects that implement IIfcGlobalID are included.
        /// </summary>
        public static Dictionary<Guid, List<IfcNode>> GetObjectMaterialDictionary(IfcFileRelations fileRelations)
        {
            var materialList = new Dictionary<Guid, List<IfcNode>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(fileRelations, "IfcRelAssociatesMaterial"))
            {
                var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true)
                   .OfType<IIfcGlobalID>();

                var relatingMaterial = GetPropertyNode(rel, IfcProperty.RelatingMaterial);
                if (relatingMaterial != null)
                {
                    foreach (var relatedObject in relatedObjects)
                    {
                        if (materialList.ContainsKey(relatedObject.GlobalId))
                            materialList[relatedObject.GlobalId].Add(relatingMaterial);
                        else
                            materialList.Add(relatedObject.GlobalId, new List<IfcNode>(new[] { relatingMaterial }));
                    }
                }
            }

            return materialList;
        }

        /// <summary>
        /// Returns one "Type" PropertySet per IfcRelDefinesByType that lists the object, built from
        /// the type object's reflected properties.
        /// </summary>
        public static PropertySet[] GetObjectType(IfcNode rootNode, string objectID)
        {
            var id = new Guid(objectID);
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();
            var propSetList = new List<PropertySet>();

            foreach (var rel in GetIfcNodes(relations, "IfcRelDefinesByType"))
            {
                var rObject = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true)
                    .OfType<IIfcGlobalID>()
                    .Where(o => o.GlobalId == id)
                    .FirstOrDefault();

                if (rObject != null)
                {
                    var type = GetPropertyNode(rel, IfcProperty.RelatingType);
                    if (type != null)
                    {
                        propSetList.Add(new PropertySet()
                        {
                            Name = "Type",
                            Properties = GetEntityProperties(type),
                        });
                    }
                }
            }
            return propSetList.OrderBy(p => p.Name).ToArray();
        }

        /// <summary>
        /// Lists, per object GlobalId, the GlobalIds of its defining type objects. Relations whose
        /// type has no GlobalId as read are skipped.
        /// </summary>
        public static Relationship[] GetObjectTypeRelationship(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();

            var relationships = new Dictionary<Guid, List<Guid>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(relations, "IfcRelDefinesByType"))
            {
                var relatingType = GetPropertyNode(rel, IfcProperty.RelatingType) as IIfcGlobalID;
                if (relatingType != null)
                {
                    foreach (var relatedObject in GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IIfcGlobalID>())
                    {
                        if (relationships.ContainsKey(relatedObject.GlobalId))
                            relationships[relatedObject.GlobalId].Add(relatingType.GlobalId);
                        else
                            relationships.Add(relatedObject.GlobalId, new List<Guid>(new[] { relatingType.GlobalId }));
                    }
                }
            }

            var retValue = new List<Relationship>();
            foreach (var kvp in relationships)
                retValue.Add(new Relationship { ID = kvp.Key.ToString(), RelationID = kvp.Value.Select(id => id.ToString()).ToArray() });
            
            return retValue.ToArray();
        }

        /// <summary>
        /// Maps an object's IDNumber to the relating type objects of every IfcRelDefinesByType that
        /// lists it.
        /// </summary>
        public static Dictionary<int, List<IfcNode>> GetObjectTypeIntDictionary(IfcFileRelations fileRelations)
        {
            var typeList = new Dictionary<int, List<IfcNode>>();

            foreach (var rel in GetIfcNodes(fileRelations, "IfcRelDefinesByType"))
            {
                var relatingType = GetPropertyNode(rel, IfcProperty.RelatingType);
                if (relatingType != null)
                {
                    foreach (var relatedObject in GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IfcNode>())
                    {
                        if (typeList.ContainsKey(relatedObject.IDNumber))
                            typeList[relatedObject.IDNumber].Add(relatingType);
                        else
                            typeList.Add(relatedObject.IDNumber, new List<IfcNode>(new[] { relatingType }));
                    }
                }
            }

            return typeList;
        }

        /// <summary>
        /// Maps an object's GlobalId to its relating type objects, stored as read. FillProductList
        /// uses the class name of the first entry as IfcType, and GetDomain checks every entry.
        /// </summary>
        public static Dictionary<Guid, List<IfcNode>> GetObjectTypeDictionary(IfcFileRelations fileRelations)
        {
            var typeList = new Dictionary<Guid, List<IfcNode>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(fileRelations, "IfcRelDefinesByType"))
            {
                var relatingType = GetPropertyNode(rel, IfcProperty.RelatingType);
                if (relatingType != null)
                {
                    foreach (var relatedObject in GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IIfcGlobalID>())
                    {
                        if (typeList.ContainsKey(relatedObject.GlobalId))
                            typeList[relatedObject.GlobalId].Add(relatingType);
                        else
                            typeList.Add(relatedObject.GlobalId, new List<IfcNode>(new[] { relatingType }));
                    }
                }
            }

            return typeList;
        }

        /// <summary>
        /// Maps a type GlobalId to all its related objects, with selects unwrapped; several
        /// relations for one type are merged. Used to spread type-level property sets to the
        /// objects the type defines.
        /// </summary>
        public static Dictionary<Guid, List<IfcNode>> GetTypeToProductsDictionary(IfcFileRelations fileRelations)
        {
            var typeList = new Dictionary<Guid, List<IfcNode>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(fileRelations, "IfcRelDefinesByType"))
            {
                var relatingType = GetPropertyNode(rel, IfcProperty.RelatingType) as IIfcGlobalID;
                if (relatingType != null)
                {
                    var relatedObjects = GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true);

                    if (typeList.ContainsKey(relatingType.GlobalId))
                        typeList[relatingType.GlobalId].AddRange(relatedObjects);
                    else
                        typeList.Add(relatingType.GlobalId, new List<IfcNode>(relatedObjects));
                }
            }

            return typeList;
        }

        /// <summary>
        /// Maps an object GlobalId to its relating classifications, stored as read, select wrappers
        /// included.
        /// </summary>
        public static Dictionary<Guid, List<IfcNode>> GetObjectClassificationDictionary(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();

            var classificationList = new Dictionary<Guid, List<IfcNode>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(relations, "IfcRelAssociatesClassification"))
            {
                var classification = GetPropertyNode(rel, IfcProperty.RelatingClassification);
                if (classification != null)
                {
                    foreach (var relatedObject in GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IIfcGlobalID>())
                    {
                        if (classificationList.ContainsKey(relatedObject.GlobalId))
                            classificationList[relatedObject.GlobalId].Add(classification);
                        else
                            classificationList.Add(relatedObject.GlobalId, new List<IfcNode>(new[] { classification }));
                    }
                }
            }

            return classificationList;
        }

        /// <summary>
        /// Maps an object GlobalId to its relating documents, stored as read, select wrappers
        /// included.
        /// </summary>
        public static Dictionary<Guid, List<IfcNode>> GetObjectDocumentDictionary(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();

            var documentList = new Dictionary<Guid, List<IfcNode>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(relations, "IfcRelAssociatesDocument"))
            {
                var document = GetPropertyNode(rel, IfcProperty.RelatingDocument);
                if (document != null)
                {
                    foreach (var relatedObject in GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IIfcGlobalID>())
                    {
                        if (documentList.ContainsKey(relatedObject.GlobalId))
                            documentList[relatedObject.GlobalId].Add(document);
                        else
                            documentList.Add(relatedObject.GlobalId, new List<IfcNode>(new[] { document }));
                    }
                }
            }

            return documentList;
        }

        /// <summary>
        /// Maps an object GlobalId to its relating constraints, stored as read.
        /// </summary>
        public static Dictionary<Guid, List<IfcNode>> GetObjectConstraintDictionary(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();
            var constraintList = new Dictionary<Guid, List<IfcNode>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(relations, "IfcRelAssociatesConstraint"))
            {
                var constraint = GetPropertyNode(rel, IfcProperty.RelatingConstraint);
                if (constraint != null)
                {
                    foreach (var relatedObject in GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IIfcGlobalID>())
                    {
                        if (constraintList.ContainsKey(relatedObject.GlobalId))
                            constraintList[relatedObject.GlobalId].Add(constraint);
                        else
                            constraintList.Add(relatedObject.GlobalId, new List<IfcNode>(new[] { constraint }));
                    }
                }
            }

            return constraintList;
        }

        /// <summary>
        /// Maps an object GlobalId to its relating libraries, stored as read, select wrappers
        /// included.
        /// </summary>
        public static Dictionary<Guid, List<IfcNode>> GetObjectLibraryDictionary(IfcNode rootNode)
        {
            var relations = GetIfcNodes<IfcFileRelations>(rootNode, true).FirstOrDefault();

            var libraryList = new Dictionary<Guid, List<IfcNode>>(GuidHasher.Instance);

            foreach (var rel in GetIfcNodes(relations, "IfcRelAssociatesLibrary"))
            {
                var library = GetPropertyNode(rel, IfcProperty.RelatingLibrary);
                if (library != null)
                {
                    foreach (var relatedObject in GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IIfcGlobalID>())
                    {
                        if (libraryList.ContainsKey(relatedObject.GlobalId))
                            libraryList[relatedObject.GlobalId].Add(library);
                        else
                            libraryList.Add(relatedObject.GlobalId, new List<IfcNode>(new[] { library }));
                    }
                }
            }

            return libraryList;
        }

        /// <summary>
        /// Maps a child's IDNumber to its aggregating parents, stored as read; the initial capacity
        /// is a hint based on the number of relations. FillProductList reads the last product
        /// parent from each list.
        /// </summary>
        public static Dictionary<int, List<IfcNode>> GetAggregateIntDictionary(IfcFileRelations fileRelations)
        {
            var aggregates = GetIfcNodes(fileRelations, "IfcRelAggregates");
            var aggregateList = new Dictionary<int, List<IfcNode>>(aggregates.Length);

            foreach (var rel in aggregates)
            {
                var relatingObject = GetPropertyNode(rel, IfcProperty.RelatingObject);
                if (relatingObject != null)
                {
                    foreach (var relatedObject in GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IfcNode>())
                    {
                        if (aggregateList.ContainsKey(relatedObject.IDNumber))
                            aggregateList[relatedObject.IDNumber].Add(relatingObject);
                        else
                            aggregateList.Add(relatedObject.IDNumber, new List<IfcNode>(new[] { relatingObject }));
                    }
                }
            }

            return aggregateList;
        }

        /// <summary>
        /// Same as the IDNumber variant, keyed by child GlobalId with the GuidHasher comparer.
        /// </summary>
        public static Dictionary<Guid, List<IfcNode>> GetAggregateDictionary(IfcFileRelations fileRelations)
        {
            var aggregates = GetIfcNodes(fileRelations, "IfcRelAggregates");
            var aggregateList = new Dictionary<Guid, List<IfcNode>>(aggregates.Length, GuidHasher.Instance);

            foreach (var rel in aggregates)
            {
                var relatingObject = GetPropertyNode(rel, IfcProperty.RelatingObject);
                if (relatingObject != null)
                {
                    foreach (var relatedObject in GetPropertyNodeArray(rel, IfcProperty.RelatedObjects, true).OfType<IIfcGlobalID>())
                    {
                        if (aggregateList.ContainsKey(relatedObject.GlobalId))
                            aggregateList[relatedObject.GlobalId].Add(relatingObject);
                        else
                            aggregateList.Add(relatedObject.GlobalId, new List<IfcNode>(new[] { relatingObject }));
                    }
                }
            }

            return aggregateList;
        }

        /// <summary>
        /// Caches the result per runtime type for every caller. Entries, Other included, are added
        /// on the first lookup of a type and not removed.
        /// </summary>
        private static Dictionary<System.Type, Domain> typeToDomain = new Dictionary<Type, Domain>();

        /// <summary>
        /// Classifies a type by the first domain marker interface it implements, checked in the
        /// order below. A type implementing both IElectricalDomain and IHVACDomain is therefore
        /// Electrical. Types with no marker are Other.
        /// </summary>
        public static Domain GetDomainFromType(Type type)
        {
            Domain domain;
            if (typeToDomain.TryGetValue(type, out domain))
                return domain;

            if (typeof(IBuildingElementsDomain).IsAssignableFrom(type))
                domain = Domain.BuildingElements;
            else if (typeof(IBuildingComponentsDomain).IsAssignableFrom(type))
                domain = Domain.BuildingComponents;
            else if (typeof(IElectricalDomain).IsAssignableFrom(type))
                domain = Domain.Electrical;
            else if (typeof(IHVACDomain).IsAssignableFrom(type))
                domain = Domain.HVAC;
            else if (typeof(IPlumbingFireProtectionDomain).IsAssignableFrom(type))
                domain = Domain.PlumbingFireProtection;
            else if (typeof(IFacilitiesDomain).IsAssignableFrom(type))
                domain = Domain.Facilities;
            else if (typeof(IBuildingControlsDomain).IsAssignableFrom(type))
                domain = Domain.BuildingControls;
            else if (typeof(IStructuralAnalysisDomain).IsAssignableFrom(type))
                domain = Domain.StructuralAnalysis;
            else if (typeof(IStructuralElementsDomain).IsAssignableFrom(type))
                domain = Domain.StructuralElements;
            else if (typeof(IArchitectureDomain).IsAssignableFrom(type))
                domain = Domain.Architecture;
            else if (typeof(IConstructionManagementDomain).IsAssignableFrom(type))
                domain = Domain.ConstructionManagement;
            else if (typeof(IPortsAndWaterwaysDomain).IsAssignableFrom(type))
                domain = Domain.PortsAndWaterways;
            else if (typeof(IRailDomain).IsAssignableFrom(type))
                domain = Domain.Rail;
            else if (typeof(IRoadDomain).IsAssignableFrom(type))
                domain = Domain.Road;
            else
                domain = Domain.Other;
            
            typeToDomain[type] = domain;

            return domain;
        }

        /// <summary>
        /// A stub is classified by its RepresentedType rather than by the stub class. When that
        /// gives Other and a type map is passed, each type object of the product is tried and the
        /// first non-Other domain wins; for example, a product of class Other whose type object
        /// implements IHVACDomain becomes HVAC. The recursive call passes no type map, so the
        /// fallback goes only one level deep.
        /// </summary>
        public static Domain GetDomain(IfcNode node, Dictionary<Guid, List<IfcNode>> objectTypes = null)
        {
            IfcStub stub = node as IfcStub;
            Domain domain = GetDomainFromType(stub == null ? node.GetType() : stub.RepresentedType);

            if (domain != Domain.Other)
                return domain;

            if (objectTypes == null)
                return domain;

            var product = node as IIfcGlobalID;
            if (product == null)
                return Domain.Other;

            if (objectTypes.ContainsKey(product.GlobalId))
            {
                foreach (var attribute in objectTypes[product.GlobalId])
                {
                    var d = GetDomain(attribute);
                    if (d != Domain.Other)
                        return d;
                }
            }

            return Domain.Other;
        }

        /// <summary>
        /// Accepts numbers or names. A numeric string is cast directly, so "3" is HVAC and an
        /// undefined number such as "99" is still added. A name is parsed ignoring case, so "hvac"
        /// works, while an unknown name makes Enum.Parse throw ArgumentException. Duplicates
        /// collapse in the set.
        /// </summary>
        public static HashSet<Domain> DomainNamesToDomains(IEnumerable<string> domainNames)
        {
            var domains = new HashSet<Domain>();
            foreach (var name in domainNames)
            {
                object domain;
                int i;
                if (int.TryParse(name, out i))
                    domain = (Domain)i;
                else
                    domain = Enum.Parse(typeof(Domain), name, true);

                if (domain != null)
                    domains.Add((Domain)domain);
            }

            return domains;
        }

        /// <summary>
        /// Reads the owning application and its developer from the node's owner history. The IFC2x3
        /// branch decodes the strings and uses the developer's Id; the IFC4 branch assigns them as
        /// read and uses Identification. A node that is neither schema's IfcRoot, or that has no
        /// owning application, gives an empty Application.
        /// </summary>
        public static Application GetApplication(IfcNode node)
        {
            var application = new Application();

            if (node is MiviVan.IFC2x3.IfcRoot)
            {
                var owner = ((MiviVan.IFC2x3.IfcRoot)node).OwnerHistory;
                if (owner != null && owner.OwningApplication != null)
                {
                    application.Name = IfcStringConverter.Decode(owner.OwningApplication.ApplicationFullName);
                    application.Identifier = IfcStringConverter.Decode(owner.OwningApplication.ApplicationIdentifier);
                    application.Version = IfcStringConverter.Decode(owner.OwningApplication.Version);

                    if (owner.OwningApplication.ApplicationDeveloper != null)
                    {
                        application.Organization = IfcStringConverter.Decode(owner.OwningApplication.ApplicationDeveloper.Name);
                        application.OrganizationIdentifier = IfcStringConverter.Decode(owner.OwningApplication.ApplicationDeveloper.Id);

                        // The homepage comes from the first telecom address among the developer's
                        // child nodes, when there is one.
                        var telecom = owner.OwningApplication.ApplicationDeveloper.Nodes
                            .OfType<MiviVan.IFC2x3.IfcTelecomAddress>()
                            .FirstOrDefault();

                        if (telecom != null)
                            application.WWWHomePageURL = telecom.WWWHomePageURL;
                    }
                }
            }
            else if (node is MiviVan.IFC4.IfcRoot)
            {
                var owner = ((MiviVan.IFC4.IfcRoot)node).OwnerHistory;
                if (owner != null && owner.OwningApplication != null)
                {
                    application.Name = owner.OwningApplication.ApplicationFullName;
                    application.Identifier = owner.OwningApplication.ApplicationIdentifier;
                    application.Version = owner.OwningApplication.Version;

                    if (owner.OwningApplication.ApplicationDeveloper != null)
                    {
                        application.Organization = owner.OwningApplication.ApplicationDeveloper.Name;
                        application.OrganizationIdentifier = owner.OwningApplication.ApplicationDeveloper.Identification;

                        var telecom = owner.OwningApplication.ApplicationDeveloper.Nodes
                            .OfType<MiviVan.IFC4.IfcTelecomAddress>()
                            .FirstOrDefault();

                        if (telecom != null)
                            application.WWWHomePageURL = telecom.WWWHomePageURL;
                    }
                }
            }

            return application;
        }

        /// <summary>
        /// Builds at most one PropertyValue from a single-value property. Reals and integers are
        /// rendered as text, while booleans keep their value. A property with an empty name gives
        /// an empty array.
        /// </summary>
        private static PropertyValue[] GetSingleValueProperties(IfcNode propertyValue)
        {
            var valueList = new List<PropertyValue>();

            string name = GetPropertyString(propertyValue, IfcProperty.Name);
            if (name.Length > 0)
            {
                var val = new PropertyValue()
                {
                    Name = name,
                    Description = GetPropertyString(propertyValue, IfcProperty.Description),
                };

                // Value
                var nominalValue = propertyValue.GetType().GetProperty(IfcProperty.NominalValue).GetValue(propertyValue, null);
                var value = nominalValue.GetType().GetProperty(IfcProperty.Value).GetValue(nominalValue, null);
                
                switch (value)
                {
                    case IfcText text:
                        val.Value = IfcStringConverter.Decode(text.Text);
                        break;
                    case IfcReal real:
                        val.Value = real.ReducedPrecisionValue.ToString();
                        break;
                    case IfcInteger integer:
                        val.Value = integer.Value.ToString();
                        break;
                    case IfcBoolean boolean:
                        val.Value = boolean.Value;
                        break;
                    default:
                        if(value != null)
                            val.Value = value.ToString();
                        break;
                }

                valueList.Add(val);
            }

            return valueList.OrderBy(p => p.Name).ToArray();
        }

        /// <summary>
        /// Returns the decoded Name, treating a Name equal to the short class name as unset; for
        /// example, an IfcWall named "IfcWall" gives "". Returns "" rather than null, because
        /// GetPropertyString returns "" for a missing or null Name.
        /// </summary>
        public static string GetIfcName(IfcNode node)
        {
            var name = GetPropertyString(node, IfcProperty.Name);
            if (name != node.GetType().Name)
                return name.ToString();

            return "";
        }

        /// <summary>
        /// Reads the property raw through IFCPropertyFromType. Returns null both when the property
        /// is absent and when its value is null.
        /// </summary>
        public static object GetPropertyValue(IfcNode node, string propertyName,
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public | 
            System.Reflection.BindingFlags.Instance)
        {
            var propertyInfo = node.IFCPropertyFromType(propertyName, flags);
            if (propertyInfo != null)
                return propertyInfo.GetValue(node, null);

            return null;
        }

        /// <summary>
        /// Returns the decoded text of a property's value. An absent property or null value gives
        /// "", so callers can test the result with string.IsNullOrEmpty.
        /// </summary>
        public static string GetPropertyString(IfcNode node, string propertyName,
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.Instance)
        {
            var propertyInfo = node.IFCPropertyFromType(propertyName, flags);
            if (propertyInfo != null)
            {
                var val = propertyInfo.GetValue(node, null);
                if (val != null)
                    return IfcStringConverter.Decode(val.ToString());
                return "";
            }
            return "";
        }

        /// <summary>
        /// Returns the value only when it is a boxed int; a long, an IFC integer wrapper or an
        /// absent property gives defaultValue.
        /// </summary>
        public static int GetPropertyInt(IfcNode node, string propertyName, int defaultValue = 0, 
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.Instance)
        {
            var propertyInfo = node.IFCPropertyFromType(propertyName, flags);
            if (propertyInfo != null)
            {
                var val = propertyInfo.GetValue(node, null);
                if (val is int)
                    return (int)val;
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns the value only when it is a boxed float; a double, an IFC real wrapper or an
        /// absent property gives null.
        /// </summary>
        public static float? GetPropertyNullFloat(IfcNode node, string propertyName, 
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.Instance)
        {
            var propertyInfo = node.IFCPropertyFromType(propertyName, flags);
            if (propertyInfo != null)
            {
                var val = propertyInfo.GetValue(node, null);
                if (val is float)
                    return (float)val;
            }
            return null;
        }

        /// <summary>
        /// Unwraps a select-valued property; a property that is absent or is not a select gives
        /// null.
        /// </summary>
        private static IfcNode GetSelectValue(IfcNode node, string propertyName,
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.Instance)
        {
            var propertyInfo = node.IFCPropertyFromType(propertyName, flags);
            if (propertyInfo != null)
            {
                var val = propertyInfo.GetValue(node, null);
                if (val is IfcSelect)
                {
                    return ((IfcSelect)val).Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a node-valued property as read, select wrappers included; null when the property
        /// is absent or its value is not a node.
        /// </summary>
        public static IfcNode GetPropertyNode(IfcNode node, string propertyName,
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.Instance)
        {
            var propertyInfo = node.IFCPropertyFromType(propertyName, flags);
            if (propertyInfo != null)
            {
                var val = propertyInfo.GetValue(node, null);
                if (val is IfcNode)
                    return (IfcNode)val;
            }
            return null;
        }

        /// <summary>
        /// Reads a node array. With searchSelects, a select array becomes the array of wrapped
        /// values, where a select with no value gives a null entry, and a single select becomes a
        /// one-element array. In every other case the value is returned as IfcNode[], or null when
        /// it is not one.
        /// </summary>
        public static IfcNode[] GetPropertyNodeArray(IfcNode node, string propertyName, bool searchSelects = false, 
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.Instance)
        {
            var propertyInfo = node.IFCPropertyFromType(propertyName, flags);
            if (propertyInfo != null)
            {
                var val = propertyInfo.GetValue(node, null);
                if (searchSelects)
                {
                    if (val is IfcSelect[])
                        return ((IfcSelect[])val).Select(s => s.Value).ToArray();
                    
                    if (val is IfcSelect)
                        return new IfcNode[] { ((IfcSelect)val).Value };
                }

                return val as IfcNode[];
            }
            return null;
        }

        /// <summary>
        /// Returns the first IfcUnitAttribute declared on the property, ignoring inherited
        /// attributes, or null when there is none.
        /// </summary>
        private static IfcUnitAttribute.UnitType? GetUnitType(System.Reflection.PropertyInfo p)
        {
            object[] attributes = p.GetCustomAttributes(typeof(IfcUnitAttribute), false);

            if (attributes.Length != 0)
                return ((IfcUnitAttribute)attributes[0]).Type;
            
            return null;
        }

        /// <summary>
        /// Translates the attribute's unit kind into the project default for that kind. Kinds
        /// without a mapping, and properties without the attribute, get an empty Unit.
        /// </summary>
        private static Unit GetPropertyUnit(System.Reflection.PropertyInfo p, Unit[] unitAssigment)
        {
            var type = GetUnitType(p);

            if (type != null)
            {
                switch (type)
                {
                    case IfcUnitAttribute.UnitType.Length:
                        return GetUnitAssignment("LENGTHUNIT", unitAssigment);
                    case IfcUnitAttribute.UnitType.Area:
                        return GetUnitAssignment("AREAUNIT", unitAssigment);
                    case IfcUnitAttribute.UnitType.Time:
                        return GetUnitAssignment("TIMEUNIT", unitAssigment);
                    case IfcUnitAttribute.UnitType.Volume:
                        return GetUnitAssignment("VOLUMEUNIT", unitAssigment);
                    case IfcUnitAttribute.UnitType.Weight:
                        return GetUnitAssignment("MASSUNIT", unitAssigment);
                }
            }

            return new Unit();
        }

        /// <summary>
        /// An explicit Unit select on the node wins; otherwise the unit is deduced from the measure
        /// class of the value.
        /// </summary>
        private static Unit GetPropertyUnit(IfcNode node, string propertyName, IfcNode valueType = null, Unit[] unitAssigment = null)
        {
            var unit = GetSelectValue(node, IfcProperty.Unit);

            if (unit != null)
            {
                return CreateUnitStruct(unit);
            }
            else
            {
                return GetUnitFromType(valueType, unitAssigment);
            }
        }

        /// <summary>
        /// Maps a measure class to the unit type string used in the assignment, such as
        /// IfcPressureMeasure to PRESSUREUNIT, and returns the project unit of that type. Classes
        /// are tested in the order below; an unmapped class or null gives an empty Unit.
        /// </summary>
        private static Unit GetUnitFromType(IfcNode valueType, Unit[] unitAssigment = null)
        {
            if (valueType != null)
            {
                if (valueType is MiviVan.IfcLengthMeasure ||
                    valueType is MiviVan.IfcNonNegativeLengthMeasure ||
                    valueType is MiviVan.IfcPositiveLengthMeasure)
                {
                    return GetUnitAssignment("LENGTHUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcAreaMeasure)
                {
                    return GetUnitAssignment("AREAUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcTimeMeasure)
                {
                    return GetUnitAssignment("TIMEUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcVolumeMeasure)
                {
                    return GetUnitAssignment("VOLUMEUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcMassMeasure)
                {
                    return GetUnitAssignment("MASSUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcElectricCapacitanceMeasure)
                {
                    return GetUnitAssignment("ELECTRICCAPACITANCEUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcElectricChargeMeasure)
                {
                    return GetUnitAssignment("ELECTRICCHARGEUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcElectricConductanceMeasure)
                {
                    return GetUnitAssignment("ELECTRICCONDUCTANCEUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcElectricCurrentMeasure)
                {
                    return GetUnitAssignment("ELECTRICCURRENTUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcElectricResistanceMeasure)
                {
                    return GetUnitAssignment("ELECTRICRESISTANCEUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcElectricVoltageMeasure)
                {
                    return GetUnitAssignment("ELECTRICVOLTAGEUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcEnergyMeasure)
                {
                    return GetUnitAssignment("ENERGYUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcForceMeasure)
                {
                    return GetUnitAssignment("FORCEUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcFrequencyMeasure)
                {
                    return GetUnitAssignment("FREQUENCYUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcIlluminanceMeasure)
                {
                    return GetUnitAssignment("ILLUMINANCEUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcInductanceMeasure)
                {
                    return GetUnitAssignment("INDUCTANCEUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcLuminousFluxMeasure)
                {
                    return GetUnitAssignment("LUMINOUSFLUXUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcLuminousIntensityMeasure)
                {
                    return GetUnitAssignment("LUMINOUSINTENSITYUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcMagneticFluxDensityMeasure)
                {
                    return GetUnitAssignment("MAGNETICFLUXDENSITYUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcMagneticFluxMeasure)
                {
                    return GetUnitAssignment("MAGNETICFLUXUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcPlaneAngleMeasure || valueType is MiviVan.IfcPositivePlaneAngleMeasure)
                {
                    return GetUnitAssignment("PLANEANGLEUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcPowerMeasure)
                {
                    return GetUnitAssignment("POWERUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcPressureMeasure)
                {
                    return GetUnitAssignment("PRESSUREUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcRadioActivityMeasure)
                {
                    return GetUnitAssignment("RADIOACTIVITYUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcSolidAngleMeasure)
                {
                    return GetUnitAssignment("SOLIDANGLEUNIT", unitAssigment);
                }
                else if (valueType is MiviVan.IfcThermodynamicTemperatureMeasure)
                {
                    return GetUnitAssignment("THERMODYNAMICTEMPERATUREUNIT", unitAssigment);
                }
            }

            return new Unit();
        }

        /// <summary>
        /// Unwraps selects recursively and converts IFC text, real, integer and boolean wrappers.
        /// Any other node becomes its decoded ToString text, and null stays null.
        /// </summary>
        private static object GetValue(IfcNode value)
        {
            switch (value)
            {
                case IfcSelect select:
                    return GetValue(select.Value);
                case IfcText text:
                    return IfcStringConverter.Decode(text.Text);
                case IfcReal real:
                    return real.ReducedPrecisionValue;
                case IfcInteger integer:
                    return integer.Value;
                case IfcBoolean boolean:
                    return boolean.Value;
            }

            if (value != null)
                return IfcStringConverter.Decode(value.ToString());

            return null;
        }

        // Element Filter
        public static T[] GetIfcNodes<T>(Apex.Node node, bool firstOrDefault = false, T[] nodes = null) where T : class
        {
            // When nodes is given, its entries are copied into a new list that seeds the result,
            // so the caller's array is not changed. In firstOrDefault mode, a non-empty seed makes
            // the search return after the first level.
            if (nodes == null)
                return GetIfcNodes<T>(node, new List<T>(), firstOrDefault).ToArray();

            return GetIfcNodes<T>(node, nodes.ToList(), firstOrDefault).ToArray();
        }

        /// <summary>
        /// Adds node itself when it is a T, then its direct children that are T. The search
        /// descends only when this level added no children, so it stops at the shallowest level of
        /// each branch that holds a match; with root children [A: T, B: not T], B's subtree is
        /// never searched. In firstOrDefault mode it returns as soon as the list is non-empty,
        /// counting seeded entries. Only IfcNode children are descended into.
        /// </summary>
        public static List<T> GetIfcNodes<T>(Apex.Node node, List<T> nodes, bool firstOrDefault = false) where T : class
        {
            if (node is T)
                nodes.Add(node as T);

            if (node != null && node.Nodes != null)
            {
                var childCount = nodes.Count;
                // The counts before and after this step tell whether any direct child matched,
                // which decides below whether to descend.
                nodes.AddRange(node.Nodes.OfType<T>());
                var childCountNew = nodes.Count;

                if (firstOrDefault && nodes.Count > 0)
                    return nodes;
                else if (childCount == childCountNew)
                {
                    foreach (var n in node.Nodes.OfType<IfcNode>())
                    {
                        nodes = GetIfcNodes<T>(n, nodes, firstOrDefault);
                        if (firstOrDefault && nodes.Count > 0)
                            return nodes;
                    }
                }
            }

            return nodes;
        }

        /// <summary>
        /// Searches by short class name, ignoring case. It descends only when no child matched at
        /// this level and skips grouping nodes that declare a different ContainsType. In
        /// firstOrDefault mode, it also returns a matching referenced node as soon as it meets an
        /// IfcReference that points to one.
        /// </summary>
        public static IfcNode[] GetIfcNodes(IfcNode root, string typeName, bool firstOrDefault = false, IfcNode[] nodes = null)
        {
            if (nodes == null)
                nodes = new IfcNode[] { };

            if (root != null && root.Nodes != null)
            {
                var childNodes = root.Nodes.OfType<IfcNode>().Where(n => n.GetType().Name.Equals(typeName, StringComparison.OrdinalIgnoreCase)).ToArray();
                nodes = nodes.Concat(childNodes).ToArray();

                if (firstOrDefault && nodes.Length > 0)
                    return nodes;
                else if (childNodes.Length == 0)
                {
                    foreach (var n in root.Nodes.OfType<IfcNode>())
                    {
                        // Skip very large class schema
                        if (n is IfcFileGroupingByClass grp && grp.ContainsType != null && grp.ContainsType.Name != typeName)
                            continue;

                        // Check if reference points to correct type
                        if (firstOrDefault && n is IfcReference rf && rf.Ref != null && rf.Ref.GetType().Name.Equals(typeName, StringComparison.OrdinalIgnoreCase))
                            return nodes.Concat(new IfcNode[] { rf.Ref }).ToArray();

                        // Grouping nodes were compared with ContainsType by exact name, unlike the
                        // case-insensitive class match, before this descent.
                        nodes = GetIfcNodes(n, typeName, firstOrDefault, nodes);
                        if (firstOrDefault && nodes.Length > 0)
                            return nodes;
                    }
                }
            }

            return nodes;
        }

        /// <summary>
        /// Adds the children of node whose class name passes the filters: in includeFilter, not in
        /// excludeFilter, or both, compared ignoring case. It then descends into the children in
        /// order and returns once the accumulated array is non-empty after a descent. If this level
        /// already matched, only the first child's subtree is added. At least one filter must be
        /// non-null.
        /// </summary>
        private static IfcNode[] GetIfcNodes(IfcNode node, string[] includeFilter, string[] excludeFilter, IfcNode[] nodes = null)
        {
            if (nodes == null)
                nodes = new IfcNode[] { };

            if (node != null && node.Nodes != null)
            {
                IfcNode[] childNodes = null;
                if (includeFilter != null)
                    childNodes = node.Nodes.Where(p => includeFilter.Contains(p.GetType().Name, StringComparer.OrdinalIgnoreCase)).Cast<IfcNode>().ToArray();

                // When both filters are given, exclusion is applied to the already included
                // children, so a name in both lists is left out.
                if (excludeFilter != null && childNodes != null)
                    childNodes = childNodes.Where(p => !excludeFilter.Contains(p.GetType().Name, StringComparer.OrdinalIgnoreCase)).Cast<IfcNode>().ToArray();
                else if (excludeFilter != null)
                    childNodes = node.Nodes.Where(p => !excludeFilter.Contains(p.GetType().Name, StringComparer.OrdinalIgnoreCase)).Cast<IfcNode>().ToArray();

                nodes = nodes.Concat(childNodes).ToArray();

                foreach (var n in node.Nodes.OfType<IfcNode>())
                {
                    nodes = GetIfcNodes(n, includeFilter, excludeFilter, nodes);
                    if (nodes.Length > 0)
                        return nodes;
                }
            }

            return nodes;
        }

        /// <summary>
        /// Maps an element's IDNumber to the GlobalId of its spatial parent. Containment relations
        /// are read first, then aggregations whose parent and children are both spatial structures;
        /// the first entry for an ID wins, so containment takes precedence over aggregation. For
        /// example, a wall contained in storey S maps to S, and that storey, aggregated by building
        /// B, maps to B.
        /// </summary>
        private static Dictionary<int, Guid> GetSpatialStructureIntDictionary(IfcFileRelations relations)
        {
            var containment = GetIfcNodes(relations, "IfcRelContainedInSpatialStructure");
            var spatialStructure = new Dictionary<int, Guid>(containment.Length);

            foreach (var rel in containment)
            {
                // Properties are read by name, so either schema's relation class works;
                // RelatedElements must hold an IIfcProduct array for the cast.
                var products = (IIfcProduct[])rel.GetType().GetProperty(IfcProperty.RelatedElements).GetValue(rel, null);
                var relatingStructure = rel.GetType().GetProperty(IfcProperty.RelatingStructure).GetValue(rel, null);

                if (relatingStructure is IIfcGlobalID)
                {
                    foreach (var product in products.OfType<IfcNode>())
                    {
                        if (!spatialStructure.ContainsKey(product.IDNumber))
                            spatialStructure.Add(product.IDNumber, ((IIfcGlobalID)relatingStructure).GlobalId);
                    }
                }
            }

            foreach (var rel in GetIfcNodes(relations, "IfcRelAggregates"))
            {
                var relatingStructure = rel.GetType().GetProperty(IfcProperty.RelatingObject).GetValue(rel, null);

                if (relatingStructure is IIfcSpatialStructure)
                {
                    var products = ((IfcNode[])rel.GetType().GetProperty(IfcProperty.RelatedObjects).GetValue(rel, null)).OfType<IIfcSpatialStructure>();

                    foreach (var product in products)
                    {
                        if (product is IfcNode)
                        {
                            int i = ((IfcNode)product).IDNumber;
                            if (!spatialStructure.ContainsKey(i))
                                spatialStructure.Add(i, ((IIfcGlobalID)relatingStructure).GlobalId);
                        }
                    }
                }
            }

            return spatialStructure;
        }

        /// <summary>
        /// Same as the IDNumber variant, keyed by element GlobalId, so only elements with a
        /// GlobalId are included.
        /// </summary>
        private static Dictionary<Guid, Guid> GetSpatialStructureDictionary(IfcFileRelations relations)
        {
            var containment = GetIfcNodes(relations, "IfcRelContainedInSpatialStructure");
            var spatialStructure = new Dictionary<Guid, Guid>(containment.Length, GuidHasher.Instance);

            foreach (var rel in containment)
            {
                var products = (IIfcProduct[])rel.GetType().GetProperty(IfcProperty.RelatedElements).GetValue(rel, null);
                var relatingStructure = rel.GetType().GetProperty(IfcProperty.RelatingStructure).GetValue(rel, null);

                if (relatingStructure is IIfcGlobalID)
                {
                    foreach (var product in products.OfType<IIfcGlobalID>())
                    {
                        if (!spatialStructure.ContainsKey(product.GlobalId))
                            spatialStructure.Add(product.GlobalId, ((IIfcGlobalID)relatingStructure).GlobalId);
                    }
                }
            }

            foreach (var rel in GetIfcNodes(relations, "IfcRelAggregates"))
            {
                var relatingStructure = rel.GetType().GetProperty(IfcProperty.RelatingObject).GetValue(rel, null);

                if (relatingStructure is IIfcSpatialStructure)
                {
                    var products = ((IfcNode[])rel.GetType().GetProperty(IfcProperty.RelatedObjects).GetValue(rel, null)).OfType<IIfcSpatialStructure>();

                    foreach (var product in products)
                    {
                        if (product is IIfcGlobalID)
                        {
                            var guid = ((IIfcGlobalID)product).GlobalId;
                            if (!spatialStructure.ContainsKey(guid))
                                spatialStructure.Add(guid, ((IIfcGlobalID)relatingStructure).GlobalId);
                        }
                    }
                }
            }

            return spatialStructure;
        }

        /// <summary>
        /// Returns the distinct related objects of every IfcRelAggregates whose RelatingObject is
        /// the given node. Nodes are compared by reference, so a child listed in two relations
        /// appears once.
        /// </summary>
        private static IfcNode[] GetAggregates(IfcFileRelations relations, IfcNode relatingObject)
        {
            var nodes = new List<IfcNode>();
            foreach (var rel in GetIfcNodes(relations, "IfcRelAggregates"))
            {
                var relatingStructure = rel.GetType().GetProperty(IfcProperty.RelatingObject).GetValue(rel, null);
                if (relatingObject == relatingStructure)
                {
                    var childNodes = ((IfcNode[])rel.GetType().GetProperty(IfcProperty.RelatedObjects).GetValue(rel, null))
                        .Where(o => !nodes.Contains(o))
                        .ToArray();
                    
                    nodes.AddRange(childNodes);
                }
            }

            return nodes.ToArray();
        }

        /// <summary>
        /// FillProductList stores these values as a byte in Product.Domain, and
        /// DomainNamesToDomains accepts them as numbers, so renumbering changes the values callers
        /// see.
        /// </summary>
        public enum Domain : int
        {
            Other = 0,
            BuildingElements = 1,
            Electrical = 2,
            HVAC = 3,
            PlumbingFireProtection = 4,
            Facilities = 5,
            BuildingComponents = 6,
            BuildingControls = 7,
            StructuralElements = 8,
            StructuralAnalysis = 9,
            Architecture = 10,
            ConstructionManagement = 11,
            PortsAndWaterways = 12,
            Rail = 13,
            Road = 14,
        }
    }
}

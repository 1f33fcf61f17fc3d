/*
 * Caches relationships between object definitions after a file is loaded, then uses those caches
 * to list an object's display children. CacheRelationships walks the file data's root for each
 * relationship type and writes the results onto the objects involved: aggregates, spatial
 * containment, positioning, openings, fills and nests. CacheMaterials links material
 * representations and assigns materials to related objects. AggregateChildren, SpatialChildren and
 * DisplayChildren read these caches and leave out opening elements, so the cache methods must run
 * before them.
 */
namespace MiviVan.IFC4
{
    using System.Collections.Generic;
    using System.Linq;

    using Apex;

    public abstract class IfcObjectDefinition : IfcRoot
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }

        // optimization helpers
        private object relAggregates;

        /// <summary>
        /// relAggregates holds null, a single IfcRelAggregates, or a List of them once a second one
        /// is added; this enumerates whichever form is stored and yields nothing for null.
        /// </summary>
        private IEnumerable<IfcRelAggregates> Aggregates
        {
            get
            {
                switch (this.relAggregates)
                {
                    case null:
                        yield break;
                    case IfcRelAggregates agg:
                        yield return agg;
                        yield break;
                    case List<IfcRelAggregates> aggs:
                        foreach (var agg in aggs)
                        {
                            yield return agg;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Stores the first relationship directly and creates a list only when a second arrives:
        /// adding A, then B, then C moves the field from null to A, then [A, B], then [A, B, C].
        /// Nothing checks for duplicates.
        /// </summary>
        private void AddAggregatesList(IfcRelAggregates add)
        {
            if (this.relAggregates == null)
            {
                this.relAggregates = add;
                return;
            }

            if (this.relAggregates is List<IfcRelAggregates> list)
            {
                list.Add(add);
            }
            else
            {
                this.relAggregates = new List<IfcRelAggregates> { this.relAggregates as IfcRelAggregates, add };
            }
        }

        /// <summary>
        /// Set by CacheRelationships from IfcRelNests; stays null until some nesting relationship
        /// names this object.
        /// </summary>
        public IfcObjectDefinition[] Nests { get; private set; }
        public IfcMaterial Material { get; set; }

        /// <summary>
        /// Each relationship type is optional: if the file data has no root for a type, that block
        /// is skipped.
        /// </summary>
        public static void CacheRelationships(IfcFileData fileData, IfcFileProducts productRoot)
        {
            var rootByRelation = fileData.RootForRelationship(typeof(IfcRelAggregates));
            if (rootByRelation != null)
            {
                foreach (var relAggregates in rootByRelation.GetOptionalChilds<IfcRelAggregates>())
                {
                    // Registers the relationship on its relating object so Aggregates and
                    // AggregateChildren can find the children later.
                    relAggregates.RelatingObject.AddAggregatesList(relAggregates);
                }
            }

            rootByRelation = fileData.RootForRelationship(typeof(IfcRelContainedInSpatialStructure));
            if (rootByRelation != null)
            {
                foreach (var rel in rootByRelation.GetOptionalChilds<IfcRelContainedInSpatialStructure>())
                {
                    var structure = rel.RelatingStructure;
                    // The structure records the relationship, and each contained product gets a
                    // back reference to it; a product listed by several relationships keeps the
                    // last one processed.
                    structure.AddSpatialRelation(rel);
                    foreach (var product in rel.RelatedElements)
                    {
                        product.SpatiallyContainedBy = structure;
                    }
                }
            }

            rootByRelation = fileData.RootForRelationship(typeof(IfcRelPositions));
            if (rootByRelation != null)
            {
                foreach (var rel in rootByRelation.GetOptionalChilds<IfcRelPositions>())
                {
                    foreach (var product in rel.RelatedProducts)
                    {
                        product.PositionedRelativeTo = rel.RelatingPositioningElement;
                    }
                }
            }
            
            rootByRelation = fileData.RootForRelationship(typeof(IfcRelVoidsElement));
            if (rootByRelation != null)
            {
                foreach (var rel in rootByRelation.GetOptionalChilds<IfcRelVoidsElement>())
                {
                    var relatingBuildingElement = rel.RelatingBuildingElement;
                    // Relationships without a building element are skipped, and the openings list
                    // is created on the first opening.
                    if (relatingBuildingElement != null)
                    {
                        if (relatingBuildingElement.openings == null)
                        {
                            relatingBuildingElement.openings = new List<IfcFeatureElementSubtraction>();
                        }

                        relatingBuildingElement.openings.Add(rel.RelatedOpeningElement);
                    }
                }
            }

            rootByRelation = fileData.RootForRelationship(typeof(IfcRelFillsElement));
            if (rootByRelation != null)
            {
                foreach (var rel in rootByRelation.GetOptionalChilds<IfcRelFillsElement>())
                {
                    productRoot.fillRelationships.Add(rel.RelatingOpeningElement, rel);
                }
            }

            rootByRelation = fileData.RootForRelationship(typeof(IfcRelNests));
            if (rootByRelation != null)
            {
                foreach (var relNests in rootByRelation.GetOptionalChilds<IfcRelNests>())
                {
                    var obj = relNests.RelatingObject;
                    if (obj != null)
                    {
                        // Several nesting relationships on one object are merged. A first with 2
                        // objects and a second with 3 give Nests 5 entries, the first
                        // relationship's objects first.
                        if (obj.Nests == null)
                        {
                            obj.Nests = relNests.RelatedObjects;
                        }
                        else
                        {
                            obj.Nests = obj.Nests.Concat(relNests.RelatedObjects).ToArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attaches representations to their materials first, then gives each related object the
        /// material made by its relationship's provider.
        /// </summary>
        public static void CacheMaterials(IfcFileData fileData)
        {
            // First throws when the file data has no IfcFileShared node, so one is required.
            var shared = fileData.Nodes.OfType<IfcFileShared>().First();

            // Takes the first class grouping whose contained type is, or derives from,
            // IfcMaterialDefinitionRepresentation; the loop below casts every node of it to that
            // type.
            var root = shared.Nodes.OfType<IfcFileGroupingByClass>().Where(group => typeof(IfcMaterialDefinitionRepresentation).IsAssignableFrom(group.ContainsType)).FirstOrDefault();

            if (root != null)
            {
                foreach (IfcMaterialDefinitionRepresentation repr in root.Nodes)
                {
                    repr.RepresentedMaterial.HasRepresentation = repr.Representations;
                }
            }

            var rootByRelation = fileData.RootForRelationship(typeof(IfcRelAssociatesMaterial));
            if (rootByRelation != null)
            {
                foreach (var rel in rootByRelation.GetOptionalChilds<IfcRelAssociatesMaterial>())
                {
                    // Relating materials that do not implement IIfcMaterialProvider are skipped.
                    // One material is produced per relationship and shared by all of its related
                    // objects.
                    if (rel.RelatingMaterial.Value is IIfcMaterialProvider materialProvider)
                    {
                        var mat = materialProvider.ProvideMaterial();
                        foreach (var obj in rel.RelatedObjects)
                        {
                            // The cast throws if a related value is not an object definition; a
                            // null value passes the cast and is skipped.
                            var ifcObject = (IfcObjectDefinition)obj.Value;
                            if (ifcObject != null)
                            {
                                ifcObject.Material = mat;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flattens the related objects of every cached aggregation, in the order the relationships
        /// were added, leaving out opening elements.
        /// </summary>
        internal IfcNode[] AggregateChildren(RenderContext context)
        {
            return this.Aggregates.SelectMany(a => a.RelatedObjects.Where(prod => !(prod is IfcOpeningElement))).ToArray();
        }

        /// <summary>
        /// Yields lazily, and only for spatial structure elements; for any other object it yields
        /// nothing.
        /// </summary>
        internal IEnumerable<IfcNode> SpatialChildren()
        {
            if (this is IfcSpatialStructureElement spatial)
            {
                foreach (var rel in spatial.relContainedInSpatialStructureWhereRelating)
                {
                    foreach (var prod in rel.RelatedElements.Where(prod => !(prod is IfcOpeningElement)))
                    {
                        yield return prod;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a list with aggregate children first, then spatially contained elements, both
        /// without openings. An element found through both paths is listed twice.
        /// </summary>
        internal IEnumerable<IfcNode> DisplayChildren(RenderContext context)
        {
            var productRoot = context.ProductRoot;
            var children = new List<IfcNode>();

            if (this.relAggregates != null)
            {
                children.AddRange(this.AggregateChildren(context));
            }

            if (this is IfcSpatialStructureElement spatial)
            {
                foreach (var rel in spatial.relContainedInSpatialStructureWhereRelating)
                {
                    children.AddRange(rel.RelatedElements.Where(prod => !(prod is IfcOpeningElement)));
                }
            }

            return children;
        }

        internal override Bucket Bucket => Bucket.Others;
    }
}

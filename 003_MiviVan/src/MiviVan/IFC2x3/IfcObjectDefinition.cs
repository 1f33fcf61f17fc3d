/*
 * Defines the IFC2x3 classes for objects, types, elements, spatial structures and the project. It
 * also builds the in-memory relationship links that rendering walks. CacheRelationships and
 * CacheMaterials go through the relationship entities and write their results into lookups on
 * IfcFileProducts or onto fields of the related objects. DisplayChildren, AggregateChildren and
 * SpatialChildren read only those caches, so they return nothing until CacheRelationships has run.
 * Rendering starts at IfcProject.Render, which sets unit factors on the RenderContext and renders
 * each display child. IfcElement.RenderParts then keeps a stack of openings on the context so that
 * geometry rendered beneath an element can be cut by that element's voids.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Apex;

namespace MiviVan.IFC2x3 {
    /// <summary>
    /// Base for both occurrences and types. Aggregate and Material are not parsed attributes: they
    /// are filled in afterwards by the static caching passes below.
    /// </summary>
    public abstract class IfcObjectDefinition : IfcRoot
    {
        /// <summary>
        /// Back-pointer to the aggregating object, set by CacheRelationships. If an object appears
        /// in several IfcRelAggregates, the last one processed wins.
        /// </summary>
        public IfcObjectDefinition Aggregate { get; set; }
        /// <summary>
        /// Set by CacheMaterials only when the associated material implements IIfcMaterialProvider.
        /// Otherwise it stays at its default.
        /// </summary>
        public IfcMaterial Material { get; set; }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }

        /// <summary>
        /// This caches aggregate nesting, spatial containment, openings, fills and Psets.
        /// </summary>
        internal static void CacheRelationships(IfcFileData fileData, IfcFileProducts productRoot)
        {
            // Each relationship kind is looked up on its own. A null root means the file holds no
            // entity of that kind, and that section is skipped. Aggregation is recorded twice: as
            // parent-to-child entries in the product root's map, which AggregateChildren queries
            // with RelatedTo, and as the child's Aggregate back-pointer.
            var relAggr = fileData.RootForRelationship(typeof(IfcRelAggregates));
            if (relAggr != null) {
                foreach (IfcRelAggregates rel in relAggr.GetOptionalChilds<IfcRelAggregates>()) {
                    foreach (IfcObjectDefinition relObj in rel.RelatedObjects) {
                        productRoot.aggregateRelationships.Add(rel.RelatingObject, relObj);
                        relObj.Aggregate = rel.RelatingObject;
                    }
                }
            }

            var spatialContainment = fileData.RootForRelationship(typeof(IfcRelContainedInSpatialStructure));
            if (spatialContainment != null) {
                foreach (IfcRelContainedInSpatialStructure rel in spatialContainment.GetOptionalChilds<IfcRelContainedInSpatialStructure>()) {
                    // AddSpatialRelation appends the relationship to the structure's array, which
                    // SpatialChildren and DisplayChildren enumerate. Each contained product also
                    // gets a SpatiallyContainedBy pointer, and the last relationship processed
                    // wins.
                    IfcSpatialStructureElement pSpatial = rel.RelatingStructure;
                    pSpatial.AddSpatialRelation(rel);
                    foreach (IfcProduct product in rel.RelatedElements)
                        product.SpatiallyContainedBy = pSpatial;
                }
            }

            // openings
            var voidsRelation = fileData.RootForRelationship(typeof(IfcRelVoidsElement));
            if (voidsRelation != null)
            {
                foreach (IfcRelVoidsElement rel in voidsRelation.GetOptionalChilds<IfcRelVoidsElement>())
                {
                    // The list is created only when the first void arrives, so an element with no
                    // openings keeps null. Voids then returns null, which RenderParts handles with
                    // "?? 0".
                    if (rel.RelatingBuildingElement.openings == null) rel.RelatingBuildingElement.openings = new List<IfcFeatureElementSubtraction>();
                    rel.RelatingBuildingElement.openings.Add(rel.RelatedOpeningElement);
                }
            }

            // there is no inverse link for fills, so we'll build one
            var fillsRelation = fileData.RootForRelationship(typeof(IfcRelFillsElement));
            if (fillsRelation != null)
            {
                foreach (IfcRelFillsElement rel in fillsRelation.GetOptionalChilds<IfcRelFillsElement>())
                {
                    IfcElement filledElement = rel.RelatedBuildingElement;
                    IfcOpeningElement openingElement = rel.RelatingOpeningElement;
                    IfcOpeningElement hack = openingElement;
                    // Fills is likewise created on first use. It gives each opening a forward list
                    // of the elements placed in it.
                    hack.Fills = hack.Fills ?? new List<IfcElement>();
                    openingElement.Fills.Add(filledElement);
                }
            }

            // deal with the properties
            var propDefinition = fileData.RootForRelationship(typeof(IfcRelDefinesByProperties));
            if (propDefinition != null)
            {
                foreach (IfcRelDefinesByProperties rel in propDefinition.GetOptionalChilds<IfcRelDefinesByProperties>())
                {
                    IfcPropertySetDefinition pSetDef = rel.RelatingPropertyDefinition;
                    // related objects can be a list of anything
                    foreach (IfcNode relObj in from x in rel.RelatedObjects.OfType<IfcNode>() select x)
                    {
                        // property to list of psets
                        productRoot.definesByPropertiesRelationships.Add(relObj, pSetDef);
                    }
                }
            }
        }

        internal static void CacheMaterials(IfcFileData fileData)
        {
            // First() needs the file to hold an IfcFileShared node; otherwise LINQ throws
            // InvalidOperationException. The grouping chosen is the first whose ContainsType is
            // IfcMaterialDefinitionRepresentation or a type derived from it.
            var materialDefinitions = (fileData.Nodes.OfType<IfcFileShared>().First()
                .Nodes.OfType<IfcFileGroupingByClass>().Where(group => typeof(IfcMaterialDefinitionRepresentation).IsAssignableFrom(group.ContainsType))
                .FirstOrDefault());

            if (materialDefinitions != null)
            {
                foreach (IfcMaterialDefinitionRepresentation imdr in materialDefinitions.Nodes)
                {
                    // Copies the representations onto the material they describe. If several
                    // representations point at one material, the last one overwrites the rest.
                    imdr.RepresentedMaterial.HasRepresentation = imdr.Representations;
                }
            }

            var materialRelations = fileData.RootForRelationship(typeof(IfcRelAssociatesMaterial));
            if (materialRelations != null)
            {
                foreach (IfcRelAssociatesMaterial rel in materialRelations.GetOptionalChilds<IfcRelAssociatesMaterial>())
                {
                    // Materials that are not IIfcMaterialProvider are skipped. ProvideMaterial
                    // runs once per relationship, and that one result is assigned to every
                    // non-null related object.
                    IIfcMaterialProvider indirect = rel.RelatingMaterial.Value as IIfcMaterialProvider;
                    if (indirect != null)
                    {
                        IfcMaterial materialRep = indirect.ProvideMaterial();
                        foreach (IfcObjectDefinition relObj in rel.RelatedObjects)
                        {
                            if (relObj != null)
                                relObj.Material = materialRep;
                        }
                    }

                }
            }
        }

        internal IEnumerable<IfcNode> AggregateChildren(RenderContext context)
        {
            // context.ProductRoot is expected to be the IfcFileProducts that CacheRelationships
            // filled. Openings are left out because RenderParts renders them through the host
            // element's Voids list.
            return from prod in (context.ProductRoot as IfcFileProducts).aggregateRelationships.RelatedTo(this)
                   where !(prod is IfcOpeningElement)
                   select prod;
        }

        /// <summary>
        /// Runs lazily as an iterator. It yields nothing for objects that are not spatial
        /// structures, and it skips openings for the same reason as AggregateChildren.
        /// </summary>
        internal IEnumerable<IfcNode> SpatialChildren()
        {
            {
                IfcSpatialStructureElement pSpatial = this as IfcSpatialStructureElement;
                if (pSpatial != null)
                    foreach (IfcRelContainedInSpatialStructure containmentRel in pSpatial.relContainedInSpatialStructureWhereRelating)
                        foreach (IfcProduct product in containmentRel.RelatedElements)
                            if (!(product is IfcOpeningElement))
                                yield return product;
            }
        }

        /// <summary>
        /// Builds a concrete list with aggregate children first, then spatially contained products
        /// in relationship order, without openings. IfcProject.Render uses it to find what to
        /// render.
        /// </summary>
        internal IEnumerable<IfcNode> DisplayChildren(RenderContext context)
        {
            var productRoot = context.ProductRoot;
            var children = new List<IfcNode>();
            children.AddRange(AggregateChildren(context));
            {
                IfcSpatialStructureElement pSpatial = this as IfcSpatialStructureElement;
                if (pSpatial != null)
                    foreach (IfcRelContainedInSpatialStructure containmentRel in pSpatial.relContainedInSpatialStructureWhereRelating)
                        children.AddRange(from product in containmentRel.RelatedElements where !(product is IfcOpeningElement) select product);
            }
            return children;
        }

        /// <summary>
        /// Default sorting bucket. Types and property definitions override it with their own
        /// buckets.
        /// </summary>
        internal override Bucket Bucket { get { return Bucket.Others; } }
    }

    [ApexResource(ClassID.IfcTypeObject)]
    public class IfcTypeObject : IfcObjectDefinition, IIfcType
    {
        public const string TypeName = "IFCTYPEOBJECT";
        /// <summary>
        /// Filled from attribute index 4, with "" passed as the fallback. Serialize persists it
        /// after the base fields.
        /// </summary>
        private string applicableOccurrence = null;

        [ApexResource(310)]
        public string ApplicableOccurrence { get { return applicableOccurrence; } }

        [ApexResource(311)]
        public IfcPropertySetDefinition[] HasPropertySets
        {
            get
            {
                // Read from the optional child nodes each time the property is accessed, not
                // cached.
                return GetOptionalChilds<IfcPropertySetDefinition>(this);
            }
        }
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            applicableOccurrence = GetOptionalValue(this, 4, "");
            // Sub-node compression happens here only when the caller asks for it, unlike the
            // element classes below, which always compress.
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.applicableOccurrence);
        }
        internal override Bucket Bucket { get { return Bucket.Types; } }
    }

    [ApexResource(ClassID.IfcOpeningElement)]
    public class IfcOpeningElement : IfcFeatureElementSubtraction, IIfcDefaultToHidden
    {
        public const string TypeName = "IFCOPENINGELEMENT";

        /// <summary>
        /// Filled by CacheRelationships from IfcRelFillsElement. It stays null for openings that
        /// nothing fills.
        /// </summary>
        [ApexResource(507)]
        public List<IfcElement> Fills { get; set;}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Compresses sub-nodes whatever the compress flag says.
            CompressSubNodes(this);
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }

    public abstract class IfcFeatureElementSubtraction : IfcFeatureElement, MiviVan.IFC4.IIfcFeatureElementSubtraction
    {
    }

    public abstract class IfcFeatureElement : IfcElement
    {
    }

    [ApexResource(ClassID.IfcWall)]
    public class IfcWall : IfcBuildingElement, IBuildingElementsDomain
    {
        public const string TypeName = "IFCWALL";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Compresses sub-nodes whatever the compress flag says.
            CompressSubNodes(this);
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }

    [ApexResource(ClassID.IfcWindow)]
    public class IfcWindow : IfcBuildingElement, IIfcUsedToDefaultToTransparent, IBuildingElementsDomain
    {
        public const string TypeName = "IFCWINDOW";

        [ApexResource(340)]
        public double? OverallHeight { get { return overallHeight; } }

        [ApexResource(341)]
        public double? OverallWidth { get { return overallWidth; } }

        #region Backing Members
        private double? overallHeight;
        private double? overallWidth;
        #endregion

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Overall height and width are read from attribute indices 8 and 9 and stay null when
            // absent.
            this.overallHeight = GetOptionalDouble(this, 8);
            this.overallWidth = GetOptionalDouble(this, 9);
            CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Nullable doubles are written in the same order as they are assigned: height, then
            // width.
            ar.SerializeExFloat(ref this.overallHeight);
            ar.SerializeExFloat(ref this.overallWidth);
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }

    public abstract class IfcBuildingElement : IfcElement
    {
    }

    public abstract class IfcElement : IfcProduct
    {
        #region Attributes
        [ApexResource(330)]
        public string Tag { get { return tag; } }
        #endregion

        #region Backing Members
        private string tag = null;
        #endregion

        /// <summary>
        /// Filled by CacheRelationships from IfcRelVoidsElement and left out of serialization, so
        /// it exists only after the caching pass. It is null when the element has no voids.
        /// </summary>
        [DontSerializeTest]
        internal List<IfcFeatureElementSubtraction>  openings;


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // The tag comes from attribute index 7, with "" as the fallback.
            this.tag = GetOptionalValue(this, 7, "");
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.tag);
        }

        /// <summary>
        /// Exposes the same list as openings, so callers must allow for null.
        /// </summary>
        public List<IfcFeatureElementSubtraction> Voids { get { return openings; }}

        /// <summary>
        /// A process-wide switch that starts false. While it is false, GetVoids returns null, so no
        /// opening is subtracted during rendering.
        /// </summary>
        public static bool CSGEnabled { get; set; } = false;

        [ApexResource(215)]
        public IfcElementQuantity ElementQuantity
        {
            get
            {
                // Takes the nearest ancestral IfcFileProducts, uses its Parent as the products
                // root, and returns the first IfcElementQuantity among this element's property
                // definitions. It returns null if there is none.
                IfcFileProducts fileProducts = GetAncestral<IfcFileProducts>().Parent as IfcFileProducts;
                return fileProducts.definesByPropertiesRelationships.RelatedTo(this).OfType<IfcElementQuantity>().FirstOrDefault();
            }
        }

        #region Relative Offset

        /// <summary>
        /// Expresses b relative to relativeTo by multiplying b by the inverse of relativeTo. For
        /// example, a translation by 12 in X relative to a translation by 10 in X gives a
        /// translation by 2.
        /// </summary>
        private Matrix44 RelativeMatrix(in Matrix44 relativeTo, in Matrix44 b) => (Matrix44)((Matrix)b * (Matrix)relativeTo.Inverted);

        protected override void RenderParts(RenderContext context, in WideMatrix43 mainTransform, 
            IfcProductRepresentation prodRep, bool renderSelf)
        {
            var ddc = context.DDC;
            var kids = AggregateChildren(context).ToArray();
            var spatiallyContained = SpatialChildren().ToArray();
            int voidsCount = Voids?.Count ?? 0;
            // Counts the parts to draw. With renderSelf and nothing else the count is 1, so there
            // is no embedding. With renderSelf plus one void it is 2, so the parts are grouped
            // under an Embed/Unembed pair.
            bool needEmbed = kids.Length + spatiallyContained.Length + voidsCount + (
                renderSelf ? 1 : 0) > 1;
            if (needEmbed)
                context.Embed(ddc);
            // The stack is created when first needed. This also happens after a spatial parent has
            // set it to null.
            if (context.Voids == null)
                context.Voids = new Stack<List<MiviVan.IFC4.IIfcFeatureElementSubtraction>>();
            // The push comes before rendering self and aggregate kids, so GetVoids during those
            // calls sees this element's openings on top of the stack.
            if (voidsCount > 0)
                context.Voids.Push(Voids.Cast<MiviVan.IFC4.IIfcFeatureElementSubtraction>().ToList());

            if (renderSelf)
                RenderIt(context, prodRep, mainTransform);
            if (kids.Length > 0)
                Node.RenderNodes(context, kids);
            // Spatially contained products are rendered with no void stack, so the host's openings
            // cannot cut them. The saved stack is restored afterwards.
            if (spatiallyContained.Length > 0) {
                var voidCurrentness = context.Voids;
                context.Voids = null;
                Node.RenderNodes(context, spatiallyContained);
                context.Voids = voidCurrentness;
            }
            // The openings are popped before they are rendered as nodes themselves, so they are
            // not cut by their own list.
            if (voidsCount > 0) {
                context.Voids.Pop();
                Node.RenderNodes(context, Voids);
            }
            if (needEmbed)
                context.Unembed();
        }

        protected override MiviVan.IFC4.IIfcFeatureElementSubtraction[] GetVoids(RenderContext context)
        {
            // Relies on RenderParts having created the stack. Peek returns only the innermost
            // element's openings, copied into a new array.
            if ((context.Voids.Count > 0) && CSGEnabled)
                return context.Voids.Peek().ToArray();
            return null;
        }

        #endregion RelativeOffset

    }

    [ApexResource(ClassID.IfcSite)]
    public class IfcSite : IfcSpatialStructureElement
    {
        public const string TypeName = "IFCSITE";
        private Double? refElevation;
        private int[] refLatitude;
        private int[] refLongitude;
        private string landTitleNumber = null;

        public Nullable<WideVector3> Origin { get; set; }

        #region Attributes 

        [ApexResource(340)]
        public int[] RefLatitude { get { return this.refLatitude; } }

        [ApexResource(341)]
        public int[] RefLongitude { get { return this.refLongitude; } }

        [ApexResource(342)]
        public double? RefElevation { get { return this.refElevation; } }

        [ApexResource(343)]
        public string LandTitleNumber { get { return landTitleNumber; } }

        [ApexResource(344)]
        public IfcPostalAddress SiteAddress
        {
            get
            {
                // Read from the optional child on each access.
                return GetOptionalChild<IfcPostalAddress>(this);
            }
        }
        #endregion

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Latitude and longitude are read as integer lists from indices 9 and 10, elevation
            // from 11, and the land title number from 12.
            this.refLatitude = GetOptionalIntList(this, 9);
            this.refLongitude = GetOptionalIntList(this, 10);
            this.refElevation = GetOptionalDouble(this, 11);
            this.landTitleNumber = GetOptionalValue(this, 12, "");
            CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.refLatitude);
            ar.Serialize(ref this.refLongitude);
            ar.SerializeExFloat(ref this.refElevation);
            ar.Serialize(ref this.landTitleNumber);
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);

        }
    }

    [ApexResource(ClassID.IfcProject)]
    public class IfcProject : IfcObject, IIfcProject
    {
        public const string TypeName = "IFCPROJECT";
        private string longName = null;
        private string phase = null;

        #region Attributes 

        [ApexResource(320)]
        public string LongName { get { return this.longName; } }

        [ApexResource(321)]
        public string Phase { get { return this.phase; } }

        [ApexResource(322)]  // RepresentationContext
        public IfcRepresentationContext[] RepresentationContexts { get { return GetChilds<IfcRepresentationContext>(); } }

        [ApexResource(323)]  // UnitAssignment
        public IfcUnitAssignment UnitsInContext { get { return GetChild<IfcUnitAssignment>(); } }
        #endregion

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            this.longName = GetOptionalValue(this, 5, "");
            this.phase = GetOptionalValue(this, 6, "");
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.longName);
            ar.Serialize(ref this.phase);
        }

        protected override void Render(RenderContext context)
        {
            // Unit factors are set on the context before any child renders, so every descendant
            // converts with this project's units. Each factor is 1 when no matching unit is
            // assigned.
            context.AngleUnitInRadians = this.GetAngleUnitInRadians();
            context.LengthUnitInMetres = this.GetUnitSizeFor(IfcUnitEnum.LENGTHUNIT);
            context.AreaUnitInM2 = this.GetUnitSizeFor(IfcUnitEnum.AREAUNIT);
            context.VolumeUnitInM3 = this.GetUnitSizeFor(IfcUnitEnum.VOLUMEUNIT);

            double scale = context.LengthUnitInMetres;
            // The project's lookup entry is replaced on each render, with the length factor
            // narrowed to float.
            Plan.ProjectsLookup[this] = new Apex.Plan.ProjectData() { Scale = (float)scale };
            // These flags are cleared so that, after the loop, they reflect only what this
            // project's children set.
            context.AnyProjectMeshes = false;
            context.ExampleSolarPosSet = false;

            // A static value, so the scale of the last project rendered applies to every BSP
            // operation that follows.
            Apex.BSPTree.BspUnits.ModelScale = scale;

            // The buildings are children, either directly or indirectly via the sites
            IfcNode[] kids = DisplayChildren(context).ToArray();

            // When there are no aggregate or spatial children, every node two levels below the
            // first IfcFileProducts sibling is rendered instead, except negative-space nodes.
            if (!kids.Any())
            {
                // nothing on our products? Then go from the file directly...
                var shared = Parent.Nodes.FirstOrDefault(node => node is IfcFileProducts);
                if (shared != null)
                {
                    kids = shared.Nodes.SelectMany(node => node.Nodes).Cast<IfcNode>().Where(node => !node.IsNegativeSpace).ToArray();
                }
            }
            // In a millimetre file the length factor is 0.001, so 5000 units become 5 metres. The
            // scale is uniform, so its order with the quarter turn about X does not change the
            // result.
            var scaleMatrix = WideMatrix43.Scaled(scale).RotateX(Math.PI / 2);
            context.RootTransform = scaleMatrix;
            foreach (IfcNode kid in kids)
            {
                // Each kid gets its own push/pop with the project transform reset. This stops one
                // kid's transform from carrying into the next.
                var dc = context.DDC.dc;
                dc.PushTransform(TransformGravity.Project);
                dc.Transform = new Matrix44(scaleMatrix);
                RenderAsSubNodes(context, new IfcNode[] { kid });
                dc.PopTransform(TransformGravity.Project);
            }
            // When no descendant placed a mesh, a tiny cone is placed so the project still has
            // some display content.
            if (!context.AnyProjectMeshes)
            {
                PlaceSomethingDegenerate(context);
            }
            if (context.ExampleSolarPosSet)
            {
                // Copied only when some descendant supplied an example solar position during this
                // render.
                Plan.ProjectsLookup[this].SolarPosition = context.ProjectExampleSolarPos;
            }
            return;
        }

        public static void PlaceSomethingDegenerate(RenderContext context)
        {
            var ddc = context.DDC;
            // Containment is brought up to date for the ancestral draw nodes before the cone is
            // placed. The cone is drawn at a scale of 0.0001 inside a Content-gravity push/pop.
            ddc.DisplayList.CatchUpContainment(context.ancestralDrawNodes);
            ddc.dc.PushTransform(TransformGravity.Content);
            ddc.dc.Transform = Matrix.IdScale(0.0001f);
            ddc.DisplayList.PlaceMesh(context.PlanView.ConeMesh);
            ddc.dc.PopTransform(TransformGravity.Content);
        }

        /// <summary>
        /// With no unit assignment, or no unit of the requested type, the factor is 1. One match
        /// gives its scale. With several matches a conversion-based unit is preferred: a metre and
        /// a conversion-based foot both tagged LENGTHUNIT yield the foot's scale. Null entries are
        /// filtered out first.
        /// </summary>
        private double GetUnitSizeFor(IfcUnitEnum measurementType)
        {
            var units = this.UnitsInContext;
            if (units == null) return 1;
            IfcNamedUnit[] selected = units.Units.Where(named => (named != null) && (named.UnitType == measurementType)).ToArray();

            switch (selected.Length)
            {
                case 0:
                    return 1;
                case 1:
                    return selected[0].CalculateScale();
                default:
                    return (selected.FirstOrDefault(unit => unit is IfcConversionBasedUnit) ?? selected[0]).CalculateScale();
            }
        }

        private double GetAngleUnitInRadians()
        {
            // Uses the plane angle unit's scale factor, falling back to 1 when none is assigned.
            return GetUnitSizeFor(IfcUnitEnum.PLANEANGLEUNIT);
        }

        private double CalculateScale()
        {
            return GetUnitSizeFor(IfcUnitEnum.LENGTHUNIT);
        }
    }

    [ApexResource(ClassID.IfcBuildingStorey)]
    public class IfcBuildingStorey : IfcSpatialStructureElement, IIfcBuildingStorey
    {
        public const string TypeName = "IFCBUILDINGSTOREY";
        private Double? elevation;
        #region Attributes 
        [ApexResource(340)]
        public double? Elevation { get { return this.elevation; } }
        #endregion
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // The elevation is read from attribute index 9 and stays null when absent.
            this.elevation = GetOptionalDouble(this, 9);
            CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.elevation);
        }
        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }

    public abstract class IfcSpatialStructureElement : IfcProduct, IIfcSpatialStructure
    {
        #region Backing Members
        private string longName = null;
        private sbyte compositionType;
        #endregion

        [DontSerializeTest]
        internal IfcRelContainedInSpatialStructure[] relContainedInSpatialStructureWhereRelating = new IfcRelContainedInSpatialStructure[] {};

        internal void AddSpatialRelation(IfcRelContainedInSpatialStructure add)
        {
            // Each call allocates a new array one longer than before, keeping the relationships in
            // the order they were added.
            this.relContainedInSpatialStructureWhereRelating =
                 this.relContainedInSpatialStructureWhereRelating.Concat(new[] { add }).ToArray();
        }

        #region Attributes 

        [ApexResource(330)]
        public string LongName { get { return this.longName; } }

        [ApexResource(331)]  // Informal enum attribute. (IfcElementCompositionEnum)
        public IfcElementCompositionEnum CompositionType { get { return (IfcElementCompositionEnum)this.compositionType; } }
        #endregion
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            this.longName = GetOptionalValue(this, 7, "");
            // The composition enum is stored as sbyte. It is serialized in that form and cast back
            // in CompositionType.
            this.compositionType = GetEnum<IfcElementCompositionEnum>(this, 8);
        }
        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.longName);
            ar.Serialize(ref this.compositionType);
        }

        /// <summary>
        /// If the base text is just the type name, the long name alone is returned. "Storey A" with
        /// long name "Level 1" gives "Storey A (Level 1)", and with an empty long name gives
        /// "Storey A".
        /// </summary>
        public override string ToString()
        {
            if (base.ToString() == GetType().Name)
                return this.longName;
            if (string.IsNullOrEmpty(this.longName))
                return base.ToString();
            return base.ToString() + " (" + this.longName + ")";
        }
    }

    [ApexResource(ClassID.IfcBuilding)]
    public class IfcBuilding : IfcSpatialStructureElement, IIfcBuilding
    {
        public const string TypeName = "IFCBUILDING";
        private double? elevationOfRefHeight;
        private double? elevationOfTerrain;

        #region Attributes 
        [ApexResource(340)]
        public double? ElevationOfRefHeight { get { return this.elevationOfRefHeight; } }

        [ApexResource(341)]
        public double? ElevationOfTerrain { get { return this.elevationOfTerrain; } }

        [ApexResource(342)]
        public IfcPostalAddress BuildingAddress
        {
            get
            {
                return GetOptionalChild<IfcPostalAddress>(this);
            }
        }
        #endregion
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Reads the reference-height and terrain elevations from attribute indices 9 and 10.
            this.elevationOfRefHeight = GetOptionalDouble(this, 9);
            this.elevationOfTerrain = GetOptionalDouble(this, 10);
            CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.elevationOfRefHeight);
            ar.SerializeExFloat(ref this.elevationOfTerrain);
        }
    }

    public abstract class IfcPropertyDefinition : IfcRoot, IIfcPropertyDefinition
    {
        internal override Bucket Bucket { get { return Bucket.Properties; } }
    }

    public abstract class IfcRoot : IfcEntity, IIfcGlobalID, IIfcHideable
    {
        #region Backing Members
        private Guid globalId;
        private string description = null;
        #endregion

        #region Attributes 
        [ApexResource(298)]
        public string EncodedGlobalId { get { return EncodeGuid(globalId); } }

        [ApexResource(299)]
        public Guid GlobalId
        {
            get
            {
                return this.globalId;
            }
            set
            {
                globalId = value;
            }
        }

        [ApexResource(302)]
        public virtual IfcOwnerHistory OwnerHistory
        {
            get
            {
                // Owner history is read from the child node on each access, not stored in a field.
                return GetChild<IfcOwnerHistory>(this);
            }
        }

        [ApexResource(303)]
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

        [ApexResource(304)]
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                description = value;
            }
        }

        [ApexResource(840)]
        public bool IsHidden { get { return (flags & 0x100) > 0; } }

        public void SetHidden(bool wantHidden, DisplayLists dLists)
        {
            // The early return makes the XOR below act as a set or clear. For example, flags 0x300
            // with wantHidden false becomes 0x200.
            if (IsHidden == wantHidden) return;

            flags ^= 0x100;
        }

        [ApexResource(841)]
        public bool IsTransparent { get { return (flags & 0x200) > 0; } }

        public void SetTransparent(bool wantTransparent, DisplayLists dLists)
        {
            // The same guard-then-XOR pattern as SetHidden, applied to bit 0x200.
            if (IsTransparent == wantTransparent) return;

            flags ^= 0x200;
        }
        #endregion

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Does not call the base AssignAttributes. It reads GlobalId from index 0, Name from
            // index 2 and Description from index 3.
            this.globalId = GetGuid(this, 0);
            Name = GetOptionalValue(this, 2, "");
            this.description = GetOptionalValue(this, 3, "");
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The base fields are written first, then the Guid, then the description.
            ar.Serialize(ref this.globalId);
            ar.Serialize(ref this.description);
        }

        /// <summary>
        /// Null when no combined quick loads exist or when the Guid has no matching product.
        /// </summary>
        public IfcNode StubNode => Plan.CombinedQuickLoads?.GuidToProduct(in globalId, Meshness.Yes);

        public override int Invoke(MSG cmd, object ip, object pp)
        {
            // For this one tree command, ip must be a boxed int or the cast throws. When a stub
            // exists, only the stub is selected, in its portal, with the tree expanded. Every
            // command still goes on to the base Invoke.
            if (cmd == MSG.TreeCommand && (int)ip == 6309)
            {
                var stub = StubNode;
                if (stub != null)
                    AppRootForm.InvokeCommand(PlanView, Command.SelectThisObjectOnlyExpandingTree, 
                        new SelectTheseObjectsOnlyExpandTree_Data()
                        {
                            Selection = new Node[] { stub },
                            Portal = stub.Portal,
                        });
            }
            return base.Invoke(cmd, ip, pp);
        }
    }

}

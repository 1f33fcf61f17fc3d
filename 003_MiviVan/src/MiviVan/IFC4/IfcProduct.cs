using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.ComponentModel;
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcProduct is a tangible (separate, identifiable) item that has a certain position and that may be included within a spatial structure.
    /// </summary>
    public abstract partial class IfcProduct : IfcObject, IIfcProduct, IIfcColoured, IHasStats
    {
        /// <summary>
        /// Root of object placements defining the co-ordinate systems in which the product's containing objects live.
        /// </summary>
        [ApexResource(330)]
        public IfcObjectPlacement ObjectPlacement
        {
            // Optional, so this can be null when the file gives the product no placement.
            get
            {
                return this.GetOptionalChild<IfcObjectPlacement>();
            }
        }

        /// <summary>
        /// If known, reference to one or more product shape definitions.
        /// </summary>
        [ApexResource(331)]
        public IfcProductRepresentation Representation
        {
            get
            {
                return this.GetOptionalChild<IfcProductRepresentation>();
            }
        }

        /// <summary>
        /// The compress flag is dropped here and base is always called with false, so a product's
        /// sub-nodes are never compressed from this level.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }

        /// <summary>
        /// Will round trip all serializable fields when a debug flag is defined in Apex.serialize.cs.
        /// Derived classes must override this to serialize their own data fields and pass this implicit call to itself on to this base class.
        /// The derived class will also need to implement Node::Clone(), which will assume that the archive is in store mode.
        /// Other overrides of Serialize() will generally just have 'base.Serialize(archive)' as their only code, apart from Version() calls.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            // Base fields go first so the archive reads and writes them in the same order.
            base.Serialize(ar);
            // The override colour is only in archives of version 9 and up; older archives keep the
            // all-white default set in the constructor.
            if (ar.Version >= 9)
            {
                // Only the first slot is archived, the one GroundDiffuse indexes; the second slot
                // keeps its default on load.
                for (int f = 0; f < 1; ++f)
                {
                    ar.Serialize(ref this.colourAndAlphaOverride[f]);
                }
                // On load, the product is marked transparent when the stored alpha is below 255,
                // so a colour like 0x80FF0000 gives alpha 128 and a transparent product.
                if (!ar.Storing)
                {
                    this.SetTransparent((this.colourAndAlphaOverride[0] >> 24) < 255u, null);
                }
            }
        }

        public override bool MeshyNode
        {
            // A product counts as meshy only once a mesh has been built for it or set by SetMesh.
            get { return this.mesh != null; }
        }

        /// <summary>
        /// Products that can have openings override this; null means there are no voids to
        /// subtract.
        /// </summary>
        protected virtual IIfcFeatureElementSubtraction[] GetVoids(RenderContext context)
        {
            return null;
        }

        /// <summary>
        /// Whether to set CSG critical toggles according to product properties
        /// </summary>
        public static bool CSGEnabled { get; set; }

        public IIfcRepresentationMap ReusableRepMap { get; set; }

        /// <summary>
        /// All IfcProduct Instances that are spatially linked to a storey, space or site will also be linked from the inverse by IfcRelContainedInSpatialStructure.
        /// This attribute is not persistent, but mirrors the value of the inverse attribute for easy traversing.
        /// </summary>
        [DontSerializeTest]
        public IfcSpatialElement SpatiallyContainedBy { get; set; }

        /// <summary>
        /// All IfcProduct Instances that are spatially linked to a storey, space or site will also be linked from the inverse by IfcRelContainedInSpatialStructure.
        /// This attribute is not persistent, but mirrors the value of the inverse attribute for easy traversing.
        /// </summary>
        public IIfcProduct SpatialContainer
        {
            get { return SpatiallyContainedBy; }
        }

        /// <summary>
        /// In case an IfcProduct is placed with IfcPositioningElement, it is not hierarchically spatially linked, but positionally depends from the positioning element.
        /// This attribute is not persistent, but mirrors the value of the inverse attribute for easy traversing.
        /// </summary>
        [DontSerializeTest]
        public IfcPositioningElement PositionedRelativeTo { get; set; }

        /// <summary>
        /// Returns zero when no mesh or device context exists. Otherwise it is the mesh volume
        /// under the given transform, so units follow that transform's scale.
        /// </summary>
        public double VolumeRepresentation(in WideMatrix43 transform)
        {
            double volume = 0;

            if (mesh?.dc != null)
            {
                var mat44 = new Matrix44(transform);
                volume += mesh.dc.GetMeshVolume(mesh.ptr, mat44);
            }
            return volume;
        }

        /// <summary>
        /// Returns the first representation item that carries an internal rotation, taking
        /// representations and their items in order, or null if none has one.
        /// </summary>
        public IIfcInternalRotation GetInternalRotation()
        {
            if (Representation is IfcProductRepresentation rep)
            {
                foreach (var repItem in rep.Representations)
                {
                    foreach (var item in repItem.Items)
                    {
                        if (item is IIfcInternalRotation internalRot)
                        {
                            return internalRot;
                        }
                    }
                }
            }
            return null;
        }

        public IfcProduct()
        {
            InitColourAndAlphaOverride();
        }

        protected TextureLookupManager TextureManager
        {
            get
            {
                // Texture and colour lookups go through the plan view's shared manager rather than
                // through fields on the product.
                var context = PlanView;
                return context.TexAndColourManager;
            }
        }

        [ApexResource(228)]
        public string Texture
        {
            get
            {
                return TextureManager.GetTextureFileName(this, TextureType.Diffuse);
            }
            set
            {
                // Two resource ids are signalled because each texture setting drives two displayed
                // properties.
                TextureManager.SetTextureFileName(this, value, TextureType.Diffuse);
                Transact(this, 228, Inval.Properties);
                Transact(this, 229, Inval.Properties);
            }
        }

        [ApexResource(230)]
        public string NormalMap
        {
            get
            {
                return TextureManager.GetTextureFileName(this, TextureType.NormalMap);
            }
            set
            {
                TextureManager.SetTextureFileName(this, value, TextureType.NormalMap);
                Transact(this, 230, Inval.Properties);
                Transact(this, 231, Inval.Properties);
            }
        }

        [ApexResource(232)]
        [TypeConverter(typeof(ColorConverter))]
        public uint ColourAndAlpha
        {
            get { return GetColourAndAlpha(ColourUse.GroundDiffuse); }
            set { SetColourAndAlpha(value, ColourUse.GroundDiffuse); }
        }

        public uint GetColourAndAlpha(ColourUse use)
        {
            return TextureManager.GetMaterialARGB(use, this);
        }

        public void SetColourAndAlpha(uint argb, ColourUse use)
        {
            TextureManager.SetMaterialARGB(use, this, argb);
        }

        uint[] colourAndAlphaOverride;

        void InitColourAndAlphaOverride()
        {
            colourAndAlphaOverride = new uint[] { System.Drawing.Color.White.ARGB(), System.Drawing.Color.White.ARGB() };
        }

        [ApexResource(233)]
        [TypeConverter(typeof(ColorConverter))]
        public uint ColourAndAlphaOverride
        {
            get { return GetColourAndAlphaOverride(ColourUse.GroundDiffuse); }
            set { SetColourAndAlphaOverride(value, ColourUse.GroundDiffuse); }
        }

        public uint GetColourAndAlphaOverride(ColourUse use)
        {
            // The use value indexes the two-entry override array, so only ColourUse values 0 and 1
            // are in range.
            return colourAndAlphaOverride[(int)use];
        }

        public void SetColourAndAlphaOverride(uint argb, ColourUse use)
        {
            // UpdateColourProps runs only when the value actually changes.
            if (colourAndAlphaOverride[(int)use] != argb)
            {
                colourAndAlphaOverride[(int)use] = argb;
                UpdateColourProps();
            }
        }

        void UpdateColourProps()
        {
        }

        [ApexResource(534)]
        [TypeConverter(typeof(ColorConverter))]
        public uint ColourOnlyOverride
        {
            get { return GetColourOnlyOverride(ColourUse.GroundDiffuse); }
            set { SetColourOnlyOverride(value, ColourUse.GroundDiffuse); }
        }

        public uint GetColourOnlyOverride(ColourUse use)
        {
            // Clears the top byte, leaving only RGB: 0x80FF8000 gives 0x00FF8000.
            return colourAndAlphaOverride[(int)use] & 0xffffffu;
        }

        public void SetColourOnlyOverride(uint rgb, ColourUse use)
        {
            if ((colourAndAlphaOverride[(int)use] & 0xffffffu) != rgb)
            {
                // Keeps the existing alpha byte and replaces the low 24 bits; bits of rgb above 24
                // are ignored.
                colourAndAlphaOverride[(int)use] = colourAndAlphaOverride[(int)use] & 0xff000000 | rgb & 0xffffffu;
                UpdateColourProps();
            }
        }

        [ApexResource(533)]
        [TypeConverter(typeof(ColorConverter))]
        public uint AlphaOverride
        {
            get { return GetAlphaOverride(ColourUse.GroundDiffuse); }
            set { SetAlphaOverride(value, ColourUse.GroundDiffuse); }
        }

        public uint GetAlphaOverride(ColourUse use)
        {
            // Returns the alpha in the range 0 to 255, shifted down from the top byte.
            return colourAndAlphaOverride[(int)use] >> 24;
        }

        public void SetAlphaOverride(uint alpha, ColourUse use)
        {
            if (colourAndAlphaOverride[(int)use] >> 24 != alpha)
            {
                // The alpha is shifted back into the top byte, so a value above 255 would lose its
                // high bits.
                colourAndAlphaOverride[(int)use] = GetColourOnlyOverride(use) | alpha << 24;
                UpdateColourProps();
            }
        }

        internal bool suppressMeshConstruction = false;
        internal MeshWrapper mesh = null;
        internal WideMatrix43 meshO2W;

        /// <summary>
        /// The mesh is supplied from outside, so later construction is suppressed and this mesh is
        /// kept.
        /// </summary>
        public void SetMesh(MeshWrapper mesh, in WideMatrix43 o2w)
        {
            this.mesh = mesh;
            this.meshO2W = o2w;
            suppressMeshConstruction = true;
        }

        public const bool SeparateFacesDebugMode = false;

        public void AddFaceAsMesh(RenderContext context, Node face,
                                  Geometry geom, bool hasColours)
        {
        }

        public static void SetRendered(IfcNode node)
        {
        }

        /// <summary>
        /// Static and shared by every product, so a node that is in this set is skipped by Render.
        /// </summary>
        static HashSet<IfcNode> renderedAlready = new HashSet<IfcNode>();

        /// <summary>
        /// Debug filters by IDNumber. When onlyDisplay is set, only those ids render; ids in skip
        /// never render.
        /// </summary>
        internal static List<int> onlyDisplay = null, skip = null;

        protected override void Render(RenderContext context)
        {
            // Guards against drawing the same product twice when several parents list it.
            if (renderedAlready.Contains(this))
                return;
            // Falls back to the root transform when the product has no placement of its own.
            var fullTrans = SpecifiedTransform(context, true) ?? context.RootTransform;
            var dc = context.DDC.dc;
            // The world transform is pushed here and popped at the end, so children draw relative
            // to this product.
            dc.PushTransform((int)Matrix.Transforms.World);
            dc.Transform = fullTrans.Narrow;
            SetRendered(this);
            var prodRep = Representation;
            // A null filter list lets everything through: the null-conditional comparisons give
            // true for onlyDisplay and false for skip.
            bool doRep = prodRep != null && onlyDisplay?.Contains(this.IDNumber) != false
                                         && skip?.Contains(this.IDNumber) != true;
            RenderParts(context, fullTrans, prodRep, doRep);
            dc.PopTransform((int)Matrix.Transforms.World);
        }

        protected virtual void RenderParts(RenderContext context, in WideMatrix43 mainTransform,
                                           IfcProductRepresentation prodRep, bool renderSelf)
        {
            var nested = DisplayChildren(context).ToArray();
            var repNodes = prodRep?.Representations.SelectMany
                (rep => rep.Items.Where(item => item != null)).ToArray();
            var nests = Nests?.OfType<IfcProduct>().ToArray();
            var subNodes = (nests as IfcNode[]) ?? new IfcNode[0];
            // Embedding is needed only when more than one kind of output is drawn, counting the
            // product itself, representation items, nested products and display children.
            bool embed = (renderSelf ? 1 : 0) + (repNodes?.Length ?? 0) + subNodes.Length + nested.Length > 1;
            if (embed)
                context.Embed(context.DDC);
            if (renderSelf)
            {
                RenderIt(context, prodRep, in mainTransform);
            }
            if (repNodes?.Length > 0)
            {
                Node.RenderNodes(context, repNodes);
            }
            if (subNodes.Length > 0)
            {
                Node.RenderNodes(context, subNodes);
            }
            if (nested.Length > 0)
            {
                Node.RenderNodes(context, nested);
            }
            if (embed)
                context.Unembed();
        }

        private void ConstructMesh(RenderContext context, IfcProductRepresentation prodRep,
                                   in WideMatrix43 mainTransform, WideMatrix43 o2wRotAndReflect)
        {
            // Same id filters as Render, checked again because meshes can be built by other
            // callers.
            if (onlyDisplay?.Contains(this.IDNumber) == false || skip?.Contains(this.IDNumber) == true)
                return;
            var statsClassID = StatsID;
            var options = StatsOptions.For(statsClassID);
            context.CurrentRenderProduct = this;
            var w2o = o2wRotAndReflect.Inverted;
            IIfcFeatureElementSubtraction[] voids = GetVoids(context);
            bool hasVoids = voids?.Any() ?? false;
            var geom = new Geometry();
            bool useCachedMesh = ReusableRepMap?.Reuse.Untransformed != null;
            // With mesh building switched off in the stats options, a degenerate triangle is used
            // so the product still gets a mesh.
            bool geometryGenSkipped = !options.Generating(StatsArea.BuildMesh);
            var time = 1.0;
            MeshEmitter emitter;
            if (!geometryGenSkipped)
            {
                var sw = options.Time(StatsArea.BuildMesh, true);
                context.EdgesOfInfinityObjectSpace = new List<WideLine3>();
                // The scale is worked out before geometry generation so that tessellation can
                // follow it.
                time = Geometry.ScaleWillBe(in mainTransform, false);
                bool skip = !MiviVan.IFC2x3.IfcProduct.BuildGeometry
                    (this, time, context, geom, prodRep.VettedRepresentations, ReusableRepMap);
                sw.Stop();
                // Nothing is built when generation fails or gives no geometry.
                if (skip || !geom.Any())
                    return;
            }
            emitter = null;
            bool presetMesh = ReusableRepMap != null;
            if (geometryGenSkipped)
            {
                var degenerateTri = Geometry.LoopyFace.DegenerateTriangle();
                geom.Add(degenerateTri);
            }
            else
            {
                bool hasPreCSGEmitter = !useCachedMesh && presetMesh;
                var placementOffset = MiviVan.IFC2x3.IfcProduct.ConstructMeshMiddle(this, context, in mainTransform, in o2wRotAndReflect,
                                                          in w2o, geom, out emitter, presetMesh, hasPreCSGEmitter);
                // Gross figures are taken before the voids are cut, so they measure the solid
                // without openings.
                GeneratePreCSGTakeOffStats(context, geom, false, in o2wRotAndReflect, options, statsClassID);
                // When there are openings, the mesh comes from the BSP result and the plain mesh
                // path below is skipped.
                if (hasVoids)
                {
                    var bsp = ConvertToBSPAndRemoveVoids(
                        Diffuse(), time, context, in w2o, geom, in placementOffset, voids);
                    emitter = new MeshEmitter(geom.MultiColoured);
                    if (!bsp.Emit(emitter))
                    {
                        context.DDC.dc.ConsoleWriteLine("(Element construct) BSP generated no faces! " + this?.ToString());
                    }

                    mesh = emitter.BuildMeshPossiblySmooth
                        (context.ProductRoot.Meshes, PlanView, ToString(), false);
                    // Net figures are taken from the emitter after the cut, so they reflect the
                    // openings.
                    GeneratePostCSGTakeOffStats(emitter, context, in o2wRotAndReflect, options, statsClassID);
                    return;
                }
            }
            if (geom.Any())
            {
                if (presetMesh)
                {
                    // A shared map's mesh is reused, and the cache is cleared once every user has
                    // taken it.
                    mesh = ReusableRepMap.Reuse.Mesh;
                    if (ReusableRepMap.Reuse.FullyUsed)
                        ReusableRepMap.Reuse.ClearDown();
                }
                else
                    mesh = MeshEmitter.BuildMeshPossiblySmooth
                        (context.ProductRoot.Meshes, geom, PlanView, ToString(), out emitter, false, geom.MultiColoured);
                GeneratePostCSGTakeOffStats(emitter, context, in o2wRotAndReflect, options, statsClassID);
            }
        }

        /// <summary>
        /// The product's placement in the world: its object placement's cumulative transform,
        /// worked out again when forced; null when it has no placement.
        /// </summary>
        public WideMatrix43? SpecifiedTransform(RenderContext context, bool forced = false)
        {
            var placement = ObjectPlacement;
            if (placement == null)
                return null;
            return forced ? placement.UncachedCumulativeTransform(context) : placement.CumulativeTransform(context);
        }

        /// <summary>
        /// Draws the product: its mesh is built on the first draw (unless one was handed in with
        /// SetMesh) and placed in the current display list.
        /// </summary>
        protected void RenderIt(RenderContext context, IfcProductRepresentation prodRep, in WideMatrix43 mainTransform)
        {
            WideMatrix43 o2w = suppressMeshConstruction ? meshO2W : mainTransform;
            // Built again when its root's meshes were deleted (e.g. after the quick-load cache was written).
            if ((mesh == null || mesh.ptr == IntPtr.Zero) && !suppressMeshConstruction)
                ConstructMesh(context, prodRep, mainTransform, o2w);
            IFC2x3.IfcProduct.PlaceMesh(context, mesh, o2w, Diffuse());
        }

        /// <summary>
        /// The openings are united first and cut out of the product's BSP tree at once.
        /// </summary>
        BSPTree ConvertToBSPAndRemoveVoids(uint diffuse, double scale, RenderContext context, in WideMatrix43 w2o, Geometry geom, in WideVector3 objectSpace, IIfcFeatureElementSubtraction[] voids)
        {
            var positive = new BSPTree(geom, context.BSPRandom, context.DDC.dc);
            var voidGeometries = IFC2x3.IfcProduct.VoidGeometries(diffuse, scale, context, w2o, objectSpace, voids);
            if (voidGeometries.Count > 0)
                positive.InPlaceSubtract(RecursiveUnion(context, voidGeometries), context.BSPRandom, context.DDC.dc);
            return positive;
        }

        private BSPTree RecursiveUnion(RenderContext context, List<Geometry> voidGeometries)
        {
            // Divide-and-conquer union. For 5 voids the ranges 0-2 and 3-4 are split again down to
            // single trees, which keeps the merges balanced. An empty list would start at range 0
            // to -1.
            BSPTree recurse(int from, int to)
            {
                if (from == to)
                {
                    return new BSPTree(voidGeometries[from], context.BSPRandom, context.DDC.dc);
                }
                else
                {
                    int midpoint = (from + to) >> 1;
                    BSPTree leftBsp = recurse(from, midpoint),
                            rightBsp = recurse(midpoint + 1, to);
                    leftBsp.InPlaceUnion(rightBsp, context.BSPRandom, context.DDC.dc);
                    return leftBsp;
                }
            }
            return recurse(0, voidGeometries.Count - 1); // Recursion is so simple here that we don't need a stack and goto
        }

        /// <summary>
        /// A copy of the product under a new id, added to the plan's products. The copy keeps
        /// this product's representation; mesh is not used.
        /// </summary>
        public IIfcProduct Duplicate(DDC ddc, MeshWrapper mesh)
        {
            IfcProduct copy = IFC2x3.IfcProduct.CopyThroughArchive(this);
            var guid = Guid.NewGuid();
            ((IIfcGlobalID)copy).GlobalId = guid;
            IIfcProductRoot ap = Plan.CombinedQuickLoads;
            copy.IDNumber = IFC2x3.IfcProduct.FindUnusedIDNumber(ap);
            ap.Add(guid, copy);
            return copy;
        }

        public override object OnMouse(PickInfo pick, MouseChord chord)
        {
            return ReactToPick(pick, chord);
        }
        
        internal override Bucket Bucket
        {
            get { return MiviVan.Bucket.Products; }
        }
        
        public uint Diffuse()
        {
            // White is used when the product has no material.
            return Material?.Diffuse() ?? System.Drawing.Color.White.ARGB();
        }

        private IfcPreAndPostStats preAndPostStats;

        public ref IfcPreAndPostStats Stats => ref preAndPostStats;

        public void GeneratePreCSGTakeOffStats(RenderContext context, Geometry geom, bool fromRepresentation,
                                               in WideMatrix43 o2w, StatsOptions options, ClassID classID)
        {
            // Products outside the onlyDisplay filter get no gross figures.
            if (onlyDisplay != null && !onlyDisplay.Contains(this.IDNumber))
                return;
            if (options.GenerateGrossStats)
                preAndPostStats = IfcPreAndPostStats.GeneratePreCSGTakeOffStats
                    (this, geom, context, fromRepresentation, in o2w, options, classID);
        }

        public void GeneratePostCSGTakeOffStats(MeshEmitter emitter, RenderContext context,
                                                in WideMatrix43 o2w, StatsOptions options, ClassID classID)
        {
            // The filter test here has the opposite sense to the pre-CSG one: net figures are
            // skipped for ids listed in onlyDisplay.
            if (onlyDisplay?.Contains(this.IDNumber) == true)
                return;
            if (options.GenerateBoundingBoxStats || options.GenerateNetStats)
                preAndPostStats.GeneratePostCSGTakeOffStats(this, emitter, context, in o2w, options, classID);
        }
    }
}

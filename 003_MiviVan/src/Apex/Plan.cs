/*
 * Plan is the document-tree node behind a 3D view. It holds the render roots and the project
 * clusters shown in each projection mode, and it tracks whether each texture user is solid,
 * transparent or hidden. It also runs the plan's menu commands, collects debug text and keeps a
 * scene clock. Menu commands arrive through Invoke, which sends them to On… handlers. A non-null
 * test argument only asks whether a command is available; a null one makes the handler do the work
 * inside Plan.View.RunAccessingDC. Visibility changes go through SetDisplayLayerForProducts and
 * SetProductsState to HideProduct, TransparentProduct or SolidProduct, which update each
 * IIfcHideable and the displayLayer map keyed by TextureUser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using MiviVan;
using System.Runtime.CompilerServices;
using Apex.BIM;

namespace Apex
{
    //NODE-KIND-Plan Container for Views, Sheets, Camera-Controls, Lights.
    [ApexResource(ClassID.Plan)]
    public partial class Plan : Node
    {
        /// <summary>
        /// Each projection mode keeps its own cluster; CurrentCluster reads and writes whichever
        /// field matches PlanView.PerspectiveWanted.
        /// </summary>
        private ProjectCluster perspectiveCluster;
        private ProjectCluster orthoCluster;
        private ProjectCluster oldCurrentCluster;

        internal ProjectCluster CurrentCluster
        {
            get
            {
                // If the current mode's field is unset, the getter falls back to
                // Clusters.DefaultCluster and stores it through the setter, so later reads in that
                // mode return it. A null default is returned without being stored.
                ProjectCluster result = PlanView.PerspectiveWanted ? perspectiveCluster : orthoCluster;
                if (result == null)
                {
                    result = Clusters.DefaultCluster;
                    if (result != null)
                        CurrentCluster = result;
                }
                return result;
            }
            set
            {
                if (PlanView.PerspectiveWanted)
                    perspectiveCluster = value;
                else orthoCluster = value;
            }
        }

        /// <summary>
        /// Moves the current projection mode to the cluster after the current one. Returns false
        /// when NextCluster hands back the same instance, so the caller can tell that nothing
        /// changed. The other mode's cluster is left alone.
        /// </summary>
        public bool CycleClusters()
        {
            var cluster = CurrentCluster;
            var nextCluster = Clusters.NextCluster(cluster);
            if (ReferenceEquals(cluster, nextCluster))
                return false;
            CurrentCluster = nextCluster;
            return true;
        }

        public void OverlayClusters()
        {
            // Both modes get the same overlay cluster, so switching between perspective and ortho
            // keeps the overlay.
            perspectiveCluster = orthoCluster = Clusters.OverlayClusters(ProjectsLookup);
            PlanView.RequestRepaint();
        }

        public Node GetFirstProjectData(IfcQuickLoad quickLoad)
        {
            // Of the projects whose cluster contains quickLoad, returns the key that comes first
            // when ordered by SolarPosition. Returns null when no project's cluster holds it.
            return (from pair in ProjectsLookup
                    where pair.Value.Cluster.ProductRoots.Contains(quickLoad)
                    orderby pair.Value.SolarPosition
                    select pair.Key).FirstOrDefault();
        }

        /// <summary>
        /// Copies the current cluster's roots into a new array, or returns an empty array when no
        /// cluster is available.
        /// </summary>
        public IIfcProductRoot[] CurrentClusterRenderRoots { get => CurrentCluster?.ProductRoots.ToArray() ?? new IIfcProductRoot[0]; }

        public WideVector3 GetSolarNudgeFor(IfcStub projectStub)
        {
            // Throws when the stub is not a key of ProjectsLookup, so callers must only ask for
            // loaded projects.
            if (ProjectsLookup.TryGetValue(projectStub, out var projectData))
                return projectData.SolarNudge;
            throw new Exception("solar nudge when no project data");
        }

        public ProjectData FindProjectDataFor(IIfcProductRoot root)
        {
            // Returns the data of the first project whose key yields, through GetAncestral, the
            // very same root instance. Returns null when none matches.
            foreach (var pair in ProjectsLookup)
            {
                var productAndItsAncestors = pair.Key.GetAncestral<IIfcProductRoot>();
                if (ReferenceEquals(productAndItsAncestors, root))
                    return pair.Value;
            }
            return null;
        }

        public void ClearSolarOffsetsFor(IIfcProductRoot root)
        {
            // Unlike FindProjectDataFor this does not stop at the first match: every project that
            // resolves to root has its SolarPosition reset to zero.
            foreach (var pair in ProjectsLookup)
            {
                var productAndItsAncestors = pair.Key.GetAncestral<IIfcProductRoot>();
                if (ReferenceEquals(productAndItsAncestors, root))
                {
                    pair.Value.SolarPosition = new WideVector3(0, 0, 0);
                }
            }
        }

        public void TellProductRootCluster(IIfcProductRoot root)
        {
            // Gives root the cluster of the first project that resolves to it. If no project
            // matches, root.Cluster is left as it was.
            foreach (var pair in ProjectsLookup)
            {
                var productRoot = pair.Key.GetAncestral<IIfcProductRoot>();
                if (ReferenceEquals(root, productRoot))
                {
                    root.Cluster = pair.Value.Cluster;
                    return;
                }
            }
        }

        internal IEnumerable<IIfcProductRoot> ProductRootsForCluster(ProjectCluster cluster)
        {
            return cluster.ProductRoots;
        }

        /// <summary>
        /// Exposes the renderRoots container itself, the same object that AllRenderRoots reads and
        /// replaces.
        /// </summary>
        public IfcAllQuickLoads CombinedQuickLoads { get => renderRoots; }

        /// <summary>
        /// Files the stub under its GlobalId so that FindMergedAwayProduct can find it by guid
        /// later.
        /// </summary>
        public void AddMergedAwayProduct(IfcStub stub) { mergedAwayProducts.Add(stub.GlobalId, stub); }

        public void RemoveMergedAwayProduct(IfcStub stub) { mergedAwayProducts.RemoveGuid(stub.GlobalId, stub); }

        public IfcStub FindMergedAwayProduct(in Guid guid)
        {
            // The "as" cast gives null when the guid lookup returns something other than an
            // IfcStub.
            return mergedAwayProducts.GuidToProduct(guid, Meshness.Yes) as IfcStub;
        }

        /// <summary>
        /// get the renderable roots
        /// </summary>
        [ApexResource(ClassID.IfcProductRoot)]
        public IIfcProductRoot[] AllRenderRoots
        {
            // Every node in renderRoots must implement IIfcProductRoot, or Cast throws while
            // enumerating. The setter swaps in a whole new Nodes array rather than editing the old
            // one.
            get { return renderRoots.Nodes.Cast<IIfcProductRoot>().ToArray(); }
            set { renderRoots.Nodes = value.Cast<INode>().ToArray(); }
        }

        /// <summary>
        /// should be able to drop files (xml or .ifc or .shz) on the main window
        /// and end up with this merged in - with an IfcQuickLoad to hold it
        /// in the roster.
        /// </summary>
        public void AddRenderRoot(IIfcProductRoot root)
        {
            // The root is first attached under Parent, then appended by rebuilding the array
            // through the AllRenderRoots setter, and finally given its project's cluster.
            Parent.AddNodes(new[] { root as INode });
            AllRenderRoots = AllRenderRoots.ExtendedBy(root);
            TellProductRootCluster(root);
        }

        public IEnumerable<IfcQuickLoad> ShownRoots
        {
            get
            {
                // AllRenderRoots is copied when the property is read, but Show is tested lazily,
                // each time the result is enumerated.
                return AllRenderRoots.OfType<IfcQuickLoad>().Where(ql => ql.Show);
            }
        }

        [ApexResource(ClassID.Transparency)]
        [TypeConverter(typeof(YesNoConverter))]
        public bool Transparency
        {
            get => transparency;
            set => this.Transact(ref transparency, value, this, (int)ClassID.Transparency, Inval.Properties | Inval.Render);
        }

        [ApexResource(ClassID.TransparencyAlpha)]
        public float TransparencyAlpha
        {
            get => transparencyAlpha;
            set => this.Transact(ref transparencyAlpha, value, this, (int)ClassID.TransparencyAlpha, Inval.Properties | Inval.Render);
        }

        private string name;
        /// <summary>
        /// Plan-KIND-Name Name of the Node in the Document Tree
        /// </summary>
        [ApexResource(ClassID.Name)]
        public string Name
        {
            get
            {
                // Reading Name also sets ClassInfo.IsDefaultValue, flagging whether the value
                // returned is the class-name fallback.
                ClassInfo.IsDefaultValue = name == null;
                return name ?? ClassInfo.GetClassName(this);
            }
            set
            {
                // Transact runs before the field changes. A null or empty value stores null, so
                // Name reads back the class name again; setting "" therefore shows the default
                // name.
                Transact(this, (int)ClassID.Name, Inval.Names | Inval.Properties);
                if (string.IsNullOrEmpty(value))
                {
                    name = null;
                    return;
                }
                name = value;
            }
        }

        [DontSerializeTest]
        internal int debugIndent;
        [DontSerializeTest]
        public double previousSceneTick;
        [DontSerializeTest]
        private double dSceneTick;
        [DontSerializeTest]
        private float fSceneTick;

        [ApexResource(ClassID.PaperSize, BrowsableStrings = true)]
        [TypeConverter(typeof(LengthConverter))]
        public Vector2 PaperSize
        {
            get
            {
                return papersize;
            }
            // Plain field store with no Transact call and no invalidation flags, unlike the
            // transparency properties.
            set
            {
                papersize = value;
            }
        }

        public float PaperMagnificationPerspective
        {
            get { return paperMagnificationPerspective; }
        }

        [ApexResource(ClassID.PaperMagnification)]
        public float PaperMagnification
        {
            // Uses the perspective magnification only when a PlanView exists and wants
            // perspective; otherwise asks for the ortho value, which is 1.
            get { return GetPaperMagnification(PlanView?.PerspectiveWanted ?? false); }
        }

        public float GetPaperMagnification(bool perspective)
        {
            // Ortho mode has no paper magnification of its own and always reports 1.
            return perspective ? paperMagnificationPerspective : 1;
        }

        public double GetScaling(bool perspective, float orthoZoom)
        {
            // The ?? binds before ?:, so perspective gives the Portal's scaling, or 1 with no
            // Portal. Ortho multiplies the zoom by the view's videoOrthoScaling: zoom 2 with
            // scaling 0.5 gives 1. The ortho branch needs PlanView to be set.
            return perspective ? Portal?.GetScaling(perspective) ?? 1 : orthoZoom * PlanView.orthoState.videoOrthoScaling;
        }

        private const float defaultObjectLineWidth = 2f;
        [DontSerializeTest]
        private bool renderingForPicking;
        [DontSerializeTest]
        private bool renderHUDOnly;
        /// <summary>
        /// Raised by FinishDisplayListsChanges after it recalculates bounds.
        /// </summary>
        private bool boundingSpherePossiblyChanged;
        [DontSerializeTest]
        public bool rebuildWorldEachFrame;
        [DontSerializeTest]
        private MenuInfo menuInfo;
        [DontSerializeTest]
        internal float notches;

        [ApexResource(ClassID.RollOverPick)]
        public static bool RollOverPick { get => rollOverPick; set => rollOverPick = value; }

        /// <summary>
        /// Returns this Node's Selected Childern
        /// </summary>
        [ApexResource(ClassID.Selection)]
        public Node[] Selection { get => Nodes.OfType<Node>().Where(node => node.IsSelected).ToArray(); set { Transact(this, (int)ClassID.Selection, Inval.Selection | Inval.Render); Select(value); } }

        /// <summary>
        /// Returns true if the Node starts out hidden
        /// </summary>
        public static bool DefaultsToHidden(Node node)
        {
            // A stub is judged by the type its RepresentedClassID maps to, with the interface
            // looked up by name; any other node must implement IIfcDefaultToHidden itself.
            if (node is IfcStub stub)
                return stub.RepresentedClassID.ApexType().GetInterface("IIfcDefaultToHidden") != null;

            return node is IIfcDefaultToHidden;
        }

        /// <summary>
        /// Returns true if the Node starts out transparent
        /// </summary>
        public static bool UsedToDefaultToTransparent(Node node)
        {
            // Same test as DefaultsToHidden, against the transparent-by-default interface.
            if (node is IfcStub stub)
                return stub.RepresentedClassID.ApexType().GetInterface("IIfcUsedToDefaultToTransparent") != null;

            return node is IIfcUsedToDefaultToTransparent;
        }


        /// <summary>
        /// Certain objects have interfaces that mean they start in transparent or hidden
        /// </summary>
        public void InitDisplayLayers(IIfcProductRoot productsRoot, bool justHiddenness = false)
        {
            //we are also using this to init hiddenness - so don't blank the display list as we iterate
            var dLists = new DisplayLists();

            // A full init first makes every product under productsRoot solid, leaving
            // negative-space classes out, then applies the transparent defaults, then the hidden
            // ones. Hidden goes last, so a product that qualifies for both ends hidden. With
            // justHiddenness only the hidden step runs.
            if (!justHiddenness)
            {
                //make sure all displayLists are blanked
                SetDisplayLayerAll(DisplayLayer.Solid, false, productsRoot, dLists);
            }

            var pv = PlanView;
            // Everything below works on guids of the products under productsRoot, which are turned
            // back into nodes per filter.
            var allGuids = pv.GetAllProducts(productsRoot);

            if (!justHiddenness)
            {
                var transparentProducts = pv.FilterGuids(allGuids, UsedToDefaultToTransparent, productsRoot);
                var products = pv.GuidsToProducts(transparentProducts, productsRoot);
                SetDisplayLayerForProducts(DisplayLayer.Transparent, products, dLists);
                foreach (var product in products)
                {
                    // The product handlers write the map only for IfcStub instances, so this loop
                    // records the layer for every product's TextureUser.
                    displayLayer[new TextureLookupManager.TextureUser(product)] = DisplayLayer.Transparent;
                }
            }
            {
                // This block is not guarded and runs in both modes. The shared dLists keeps
                // SetProductsState from repainting at each step, so a single repaint follows.
                var hiddenProducts = pv.FilterGuids(allGuids, DefaultsToHidden, productsRoot);
                var products = pv.GuidsToProducts(hiddenProducts, productsRoot);
                SetDisplayLayerForProducts(DisplayLayer.None, products, dLists);
                foreach (var product in products)
                {
                    displayLayer[new TextureLookupManager.TextureUser(product)] = DisplayLayer.None;
                }
                pv.RequestRepaint();
            }
        }

        /// <summary>
        /// Rebuilds the map from what the products currently show. Each product ORs its state into
        /// its TextureUser entry, so mixed types end up with combined flags. For example, one
        /// hidden and one transparent product of the same type give None | Transparent, a value
        /// SetDisplayLayerForProducts then ignores.
        /// </summary>
        public void UpdateDisplayLayerSummaries()
        {
            var productsRoot = CombinedQuickLoads;
            displayLayer.Clear();

            var pv = PlanView;
            // A null root asks for the products of all loaded models, which are resolved against
            // CombinedQuickLoads.
            var allGuids = PlanView.GetAllProducts((IIfcProductRoot)null);
            var products = pv.GuidsToProducts(allGuids, productsRoot);
            foreach (var product in products)
            {
                var texUser = new TextureLookupManager.TextureUser(product);
                displayLayer.TryGetValue(texUser, out DisplayLayer layer);
                var hideable = product as IIfcHideable;
                // Every resolved product is treated as an IIfcHideable here.
                if (hideable.IsHidden)
                    layer |= DisplayLayer.None;
                else if (hideable.IsTransparent)
                    layer |= DisplayLayer.Transparent;
                else
                    layer |= DisplayLayer.Solid;
                displayLayer[texUser] = layer;
            }
        }

        /// <summary>
        /// Records the layer for texUser, then applies it to every product that passes
        /// TextureUserFilter for that type.
        /// </summary>
        private void SetClassArrayLayer(TextureLookupManager.TextureUser texUser, DisplayLayer layer)
        {
            PlanView.RequestRepaint();
            var doc = this.GetAncestral<Document>();
            var activeProjectData = CombinedQuickLoads;

            displayLayer[texUser] = layer;

            var pv = PlanView;
            var allGuids = pv.GetAllProducts((IIfcProductRoot)null);
            var selectedGuids = pv.FilterGuids(allGuids, Apex.Plan.View.TextureUserFilter(texUser));
            var products = pv.GuidsToProducts(selectedGuids, activeProjectData);
            SetDisplayLayerForProducts(layer, products);
        }

        private void SetDisplayLayerForProducts(DisplayLayer layer, IEnumerable<INode> products, DisplayLists dLists = null)
        {
            // Only the three single layers do anything. None | Transparent is listed explicitly as
            // a no-op, and any other combination also falls through unchanged.
            switch (layer)
            {
                case DisplayLayer.None:
                    SetProductsState(products, HideProduct, dLists);
                    break;
                case DisplayLayer.Transparent:
                    SetProductsState(products, TransparentProduct, dLists);
                    break;
                case DisplayLayer.Solid:
                    SetProductsState(products, SolidProduct, dLists);
                    break;
                case DisplayLayer.None | DisplayLayer.Transparent:
                    break;
            }
        }

        /// <summary>
        /// Setup the new visibility, also tweak existing overrides so they match the new visibility.
        /// </summary>
        public void SetDisplayLayerAll(DisplayLayer layer, bool includingNegativeSpace, IIfcProductRoot productRoot = null, DisplayLists dLists = null)
        {
            // Remembers the layer chosen for everything in allVisibilityLayer, then writes it into
            // the map and the product states.
            allVisibilityLayer = layer;

            var pv = PlanView;
            var allGuids = pv.GetAllProducts(productRoot);
            var products = pv.GuidsToProducts(allGuids, productRoot);
            if (!includingNegativeSpace)
            {
                // Negative-space classes keep their own layer unless includingNegativeSpace is
                // set; Project-level changes from SetClassLayer pass true.
                products = products.Where(node => !((ClassID)new TextureLookupManager.TextureUser(node).classID).IsNegativeSpace());
            }
            foreach (var product in products)
            {
                var texUser = new TextureLookupManager.TextureUser(product);
                displayLayer[texUser] = layer;
            }
            SetDisplayLayerForProducts(layer, products, dLists);
        }

        private int OnSetVisibilityAll(object test, DisplayLayer layer)
        {
            // A non-null test is the menu asking whether the command is available; returning 1
            // enables it and nothing changes.
            if (test != null)
            {
                return 1;
            }
            // Negative-space classes are left out of a Solid, Transparent or Hidden "all" change.
            Apex.Plan.View.RunAccessingDC(() => SetDisplayLayerAll(layer, false), true);
            return 1;
        }

        /// <summary>
        /// Adds a 3D viewport to the plan (the plan's Portal is its first one).
        /// </summary>
        private int OnNewViewPort(object test)
        {
            if (test != null)
            {
                return 1;
            }
            // Creates the viewport unconditionally; the repaint is skipped when no PlanView is
            // attached.
            AddNodes(new ViewPort3D());
            PlanView?.RequestRepaint();
            return 1;
        }

        private int OnSetTypeRGB(TextureLookupManager.TextureUser texUser, object test)
        {
            if (test != null)
            {
                return 1;
            }

            Apex.Plan.View.RunAccessingDC(() =>
            {
                // Holding Ctrl applies the colour to all typical draw styles rather than only the
                // main one.
                var use = Win32.Pressed(Keys.ControlKey) ? ColourUse.AllTypicalDrawstyles : ColourUse.Main;
                var oldArgb = PlanView.TexAndColourManager.GetMaterialARGB(use, texUser);

                // Keeps the old alpha byte and takes red, green and blue from the picker. For
                // example, old 0x80112233 with a picked 0x00445566 gives 0x80445566. The material
                // is written only when the value changed.
                uint newArgb = (oldArgb & 0xff000000) | ((uint)PickRGB((int)oldArgb) & 0x00ffffff);
                if (newArgb != oldArgb)
                {
                    PlanView.TexAndColourManager.SetMaterialARGB(use, texUser, newArgb);
                }
            }, true);
            return 1;
        }

        private int OnSetInstanceRGB(SetInstanceColourMenuItem menuItem, object test)
        {
            // With no instances the command reports 0 (unavailable), even in query mode.
            if (!menuItem.instances.Any()) return 0;

            if (test != null)
            {
                return 1;
            }
            var use = Win32.Pressed(Keys.ControlKey) ? ColourUse.AllTypicalDrawstyles : ColourUse.Main;
            // The starting colour shown in the picker comes from the first instance only; the new
            // colour is applied to every instance.
            var guid = new[] { menuItem.instances.First() }.ProductsToGuids().FirstOrDefault();
            var oldARGB = PlanView.TexAndColourManager.GetOverrideARGB(guid, use);

            // The picker runs before entering RunAccessingDC, unlike OnSetTypeRGB, which picks
            // inside it.
            var newRGB = (uint)PickRGB((int)oldARGB);

            Apex.Plan.View.RunAccessingDC(() =>
            {
                //save us ploughing through all the display lists if there's no change
                if ((newRGB & 0x00ffffff) != (oldARGB & 0x00ffffff))
                {
                    // Only the low 24 bits are compared above, so a change in alpha alone does not
                    // trigger an update.
                    PlanView.TexAndColourManager.SetOverrideRGB(menuItem.instances.ProductsToGuids().ToArray(), newRGB, use);
                }
            }, true);
            return 1;
        }

        /// <summary>
        /// Does nothing when no display list was touched. Otherwise, if bounds may have changed,
        /// each list's hierarchic bounds are recalculated through dc and
        /// BoundingSpherePossiblyChanged is raised, and then a repaint is requested.
        /// </summary>
        public void FinishDisplayListsChanges(DisplayLists dLists, IDC dc, bool boundingSphereChangePossible = true)
        {

            if (dLists.Any())
            {
                if (boundingSphereChangePossible)
                {
                    foreach (var displayList in dLists)
                        dc.CalculateHierarchicBounds(displayList);
                    BoundingSpherePossiblyChanged = true;
                }
                PlanView.RequestRepaint();
            }
        }

        private void SetProductsState(IEnumerable<INode> products, Func<IIfcHideable, DisplayLists, bool> _do, DisplayLists dLists = null)
        {
            // A caller-supplied dLists means the caller owns the repaint, as InitDisplayLayers
            // does; without one, a fresh set is used and this method repaints once at the end.
            var local = dLists != null;
            dLists = dLists ?? new DisplayLists();

            foreach (var node in products)
            {
                // Nodes that are not IIfcHideable are skipped, and the handler's changed/unchanged
                // result is not used here.
                if (node is IIfcHideable hideable)
                {
                    _do(hideable, dLists);
                }
            }
            if (!local)
            {
                PlanView.RequestRepaint();
            }
        }

        private bool HideProduct(IIfcHideable hideable, DisplayLists dLists = null)
        {
            // Already hidden means no change. Hiding a stub also deselects it and records None for
            // its type.
            if (hideable.IsHidden)
            {
                return false;
            }
            hideable.SetHidden(true, dLists);
            if (hideable is IfcStub stub)
            {
                stub.IsSelected = false;
                displayLayer[new TextureLookupManager.TextureUser(stub)] = DisplayLayer.None;
            }
            return true;
        }

        private bool TransparentProduct(IIfcHideable hideable, DisplayLists dLists = null)
        {
            // No change only when already transparent and visible; a hidden product is made
            // visible first and then transparent.
            if (hideable.IsTransparent && !hideable.IsHidden)
            {
                return false;
            }
            hideable.SetHidden(false, dLists);
            hideable.SetTransparent(true, dLists);
            if (hideable is IfcStub stub)
            {
                displayLayer[new TextureLookupManager.TextureUser(stub)] = DisplayLayer.Transparent;
            }
            return true;
        }

        private bool SolidProduct(IIfcHideable hideable, DisplayLists dLists = null)
        {
            // No change only when the product is neither transparent nor hidden; otherwise it is
            // shown and made opaque.
            if (!hideable.IsTransparent && !hideable.IsHidden)
            {
                return false;
            }
            hideable.SetHidden(false, dLists);
            hideable.SetTransparent(false, dLists);
            if (hideable is IfcStub stub)
            {
                displayLayer[new TextureLookupManager.TextureUser(stub)] = DisplayLayer.Solid;
            }
            return true;
        }

        private int OnHideInstance(HideInstanceMenuItem menuItem, object test)
        {
            // Returns 0 for an empty instance list so the menu entry is disabled; otherwise
            // follows the usual query/execute split.
            if (!menuItem.instances.Any()) return 0;

            if (test != null)
            {
                return 1;
            }
            Apex.Plan.View.RunAccessingDC(() => SetProductsState(menuItem.instances, HideProduct), true);
            return 1;
        }

        private int OnTransparentInstance(TransparentInstanceMenuItem menuItem, object test)
        {
            if (!menuItem.instances.Any()) return 0;
            if (test != null)
            {
                return 1;
            }
            Apex.Plan.View.RunAccessingDC(() => SetProductsState(menuItem.instances, TransparentProduct), true);
            return 1;
        }

        private int OnSolidInstance(SolidInstanceMenuItem menuItem, object test)
        {
            if (!menuItem.instances.Any()) return 0;

            if (test != null)
            {
                return 1;
            }
            Apex.Plan.View.RunAccessingDC(() => SetProductsState(menuItem.instances, SolidProduct), true);
            return 1;
        }

        private int OnSetVisibility(TextureLookupManager.TextureUser texUser, object test, DisplayLayer layer)
        {

            // In query mode a type reports 0 when it already has the requested layer, with a
            // missing entry counted as Solid. So "Solid" is disabled for a type that was never
            // changed.
            if (test != null)
            {
                if (texUser.classID == (int)ClassID.Project)
                {
                    return 1; /* never hide a project, go via allVisibility SetAll  */
                }

                DisplayLayer currentLayer;
                if (!displayLayer.TryGetValue(texUser, out currentLayer))
                {
                    currentLayer = DisplayLayer.Solid;
                }

                if (currentLayer == layer)
                {
                    return 0;
                }
                return 1;
            }

            Apex.Plan.View.RunAccessingDC(() => SetClassLayer(texUser, layer), true);
            return 1;
        }

        /// <summary>
        /// A Project entry stands for the whole model, so everything, negative space included, is
        /// set through SetDisplayLayerAll; any other type only updates its own map entry. In both
        /// cases the products matching TextureUserFilter are then given the layer.
        /// </summary>
        private void SetClassLayer(TextureLookupManager.TextureUser texUser, DisplayLayer layer)
        {
            var pv = PlanView;

            pv?.RequestRepaint();
            if (texUser.classID == (int)ClassID.Project)
            {
                SetDisplayLayerAll(layer, true);  // !! set all must be uptodate to do this (3.85)
            }
            else
            {
                displayLayer[texUser] = layer;
            }
            {
                var allGuids = pv.GetAllProducts((IIfcProductRoot)null);
                var selectedGuids = pv.FilterGuids(allGuids, Apex.Plan.View.TextureUserFilter(texUser));
                var products = pv.GuidsToProducts(selectedGuids, null);
                SetDisplayLayerForProducts(layer, products);
            }
        }

        /// <summary>
        /// Plan-KIND-NewViewPort Default-command to create new views
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "this one method is considered acceptable")]
        public override int Invoke(MSG cmd, object ip, object param)
        {
            // Dispatches menu and tree messages. For MSG.Command the menu item's commandParameters
            // carry the target, and param is the test argument passed on to each handler. Messages
            // and commands not matched here fall through to base.Invoke.
            DynaForm.MenuItem menuItem;
            List<IfcStub> guids;
            switch (cmd)
            {
                case MSG.ContextMenu:
                    return OnContextMenu(ip as Plan.View, param as IList);

                case MSG.EndContextMenu:
                    return OnEndContextMenu(param);

                case MSG.Command:
                    menuItem = (ip as DynaForm.MenuItem);
                    // Only the split commands use this list; it is null when commandParameters is
                    // not a List<IfcStub>.
                    guids = menuItem?.commandParameters as List<IfcStub>;
                    switch ((Command)DynaForm.CommandFromObject(ip))
                    {
                        case Command.NewViewPort:
                            return OnNewViewPort(param);

                        case Command.SetTypeColour:
                            return OnSetTypeRGB((TextureLookupManager.TextureUser)menuItem.commandParameters, param);

                        case Command.SetInstanceColour:
                            return OnSetInstanceRGB((SetInstanceColourMenuItem)menuItem.commandParameters, param);

                        case Command.HideInstance:
                            return OnHideInstance((HideInstanceMenuItem)menuItem.commandParameters, param);

                        case Command.TransparentInstance:
                            return OnTransparentInstance((TransparentInstanceMenuItem)menuItem.commandParameters, param);

                        case Command.SolidInstance:
                            return OnSolidInstance((SolidInstanceMenuItem)menuItem.commandParameters, param);


                        case Command.SolidLayer:
                            return OnSetVisibility((TextureLookupManager.TextureUser)menuItem.commandParameters, param, DisplayLayer.Solid);

                        case Command.TransparencyLayer:
                            return OnSetVisibility((TextureLookupManager.TextureUser)menuItem.commandParameters, param, DisplayLayer.Transparent);

                        case Command.HiddenLayer:
                            return OnSetVisibility((TextureLookupManager.TextureUser)menuItem.commandParameters, param, DisplayLayer.None);

                        case Command.SolidAll:
                            return OnSetVisibilityAll(param, DisplayLayer.Solid);

                        case Command.TransparentAll:
                            return OnSetVisibilityAll(param, DisplayLayer.Transparent);

                        case Command.HiddenAll:
                            return OnSetVisibilityAll(param, DisplayLayer.None);


                        case Command.ToggleDebugText:
                            return OnToggleDebugText(param);

                        case Command.TogglePerspective:
                            return OnTogglePerspective(param);

                        case Command.ShowBackFaces:
                            return OnShowBackFaces(param);


                        case Command.CancelSplit:
                            return OnCancelSplit(param);

                        case Command.SplitSelected:
                            return OnSplitSelected(guids, param);

                        case Command.GridSplitSelectedGlobal:
                            return OnGridSplitSelected(guids, param, false);

                        case Command.GridSplitSelectedLocal:
                            return OnGridSplitSelected(guids, param, true);

                        case Command.FreehandSplitSelected:
                            return OnFreeHandSplitSelected(guids, param, false);

                        case Command.SplitByObjectMiddles:
                            return OnByObjectSplitSelected(guids, param, ProductSplitDefinitionByObject.CutAdjustment.Middle);

                        case Command.SplitByObjectSides:
                            return OnByObjectSplitSelected(guids, param, ProductSplitDefinitionByObject.CutAdjustment.Pre);

                        case Command.MarkAsObjectSplitter:
                            return OnMarkAsObjectSplitter(guids, param);

                        case Command.UnsplitSelected:
                            return OnUnsplitSelected(guids, param);

                        case Command.MergeSplits:
                            return OnMergeSplits(guids, param);

                        case Command.UnmergeSplits:
                            return OnUnmergeSplits(guids, param);

                        case Command.ClearSplits:
                            return OnClearSplits(param);

                        case Command.SaveSplits:
                            return OnSaveSplits(param);

                        case Command.LoadSplits:
                            return OnLoadSplits(param);

                        case Command.SaveModelTransforms:
                            return OnSaveModelTransforms(param);

                        case Command.LoadModelTransforms:
                            return OnLoadModelTransforms(param);

                        case Command.AmbientShadingNone:
                            return OnAmbientShading(0, param);

                        case Command.AmbientShadingQuarter:
                            return OnAmbientShading(0.25f, param);

                        case Command.AmbientShadingHalf:
                            return OnAmbientShading(0.5f, param);

                        case Command.AmbientShadingFull:
                            return OnAmbientShading(1, param);

                        case Command.MultisamplingX1:
                            return OnMultisampling(1, param);

                        case Command.MultisamplingX2:
                            return OnMultisampling(2, param);

                        case Command.MultisamplingX4:
                            return OnMultisampling(4, param);

                        case Command.MultisamplingX8:
                            return OnMultisampling(8, param);


                        case Command.Background:
                            return OnSetBackgroundColour(param);


                        case Command.CompareIfcFiles:
                            return OnCompareIfcFiles(param);

                        case Command.TestSerialization:
                            return OnTestSerialization(param);

                        case Command.FileMerge:
                            // Result blocks the calling thread until the merge task completes.
                            return OnFileMerge(param).Result;

                        case Command.FileUnload:
                            return OnFileUnload(param);

                    }
                    break;

                case MSG.TreeCommand:

                    // Tree commands carry the Command value itself in ip rather than a menu item.
                    switch ((Command)ip)
                    {
                        case Command.ShowView:
                            return OnShowView(param);
                    }

                    break;
            }

            return base.Invoke(cmd, ip, param);
        }

        /// <summary>
        /// Plan-KIND-Serialize Binary in- and output for Serialization
        /// </summary>
        public override void Serialize(Archive ar)
        {
            // Reads and writes must keep this exact order: name, the base node, a stub-scale
            // float, the paper size, then the alpha. The stub-scale slot is always written as 1,
            // and the value read back is dropped.
            ar.Serialize(ref name);
            base.Serialize(ar);
            float stubScale = 1;
            ar.Serialize(ref stubScale);
            papersize.Serialize(ar);

            // Archives older than version 7 carry no alpha, so transparencyAlpha keeps its current
            // value when reading them.
            if (ar.Version >= 7)
            {
                ar.Serialize(ref transparencyAlpha);
            }
        }

        public void ResetDebugText()
        {
            // Restarts the buffer with a single newline and resets the nesting depth to zero.
            debugText.Clear();
            debugText.Append('\n');
            debugIndent = 0;
        }

        /// <summary>
        /// Add a line of debug statistics - will automatically indent to current nesting depth 
        /// </summary>
        public void AddDebugLine(string s)
        {
            var pv = PlanView;
            // Lines are dropped unless a PlanView exists with debug text switched on. An indent of
            // 3 prefixes 6 spaces.
            if (pv == null || !pv.DebugText)
                return;

            if (debugIndent > 0)
                debugText.Append(' ', debugIndent * 2);
            debugText.Append(s).Append('\n');
        }

        public void IndentDebug()
        {
            // Must be paired with OutdentDebug. If the depth drops below zero, AddDebugLine simply
            // stops indenting.
            debugIndent += 1;
        }

        public void OutdentDebug()
        {
            debugIndent -= 1;
        }

        public double DPreviousSceneTick { get { return previousSceneTick; } }

        public double DSceneTick { get { return dSceneTick; } private set { dSceneTick = value; } }

        public float FSceneTick { get { return fSceneTick; } private set { fSceneTick = value; } }

        public float Throb01(float secsPerCycle = 1.0f)
        {
            // Maps the cosine of elapsed seconds from -1..1 onto 0..1: it is 1 at the start of
            // each cycle and 0 halfway. With secsPerCycle 2 and a tick of 0.5 it gives 0.5.
            return (float)Math.Cos(FSceneTick * Math.PI * 2 / secsPerCycle) * 0.5f + 0.5f;
        }

        public uint Throb255(float secsPerCycle = 1.0f)
        {
            // Scales Throb01 to 0..255 with truncation, so 1.0 gives 255 and 0.999 gives 254.
            return (uint)(Throb01(secsPerCycle) * 255);
        }

        private void UpdateSceneTick()
        {
            // Keeps the previous tick before advancing, so callers can compute frame deltas.
            // Elapsed seconds are Stopwatch ticks since firstTimestamp divided by
            // Stopwatch.Frequency.
            previousSceneTick = DSceneTick;
            DSceneTick = (double)(System.Diagnostics.Stopwatch.GetTimestamp() - firstTimestamp) / System.Diagnostics.Stopwatch.Frequency;
            FSceneTick = (float)DSceneTick;
        }

        /// <summary>
        /// Both sizes come straight from PlanView, which must be attached.
        /// </summary>
        public Size RenderSize { get { return PlanView.RenderSize; } }

        public Size ClientSize { get { return PlanView.ClientSize; } }

        public bool RenderingForPicking
        {
            get { return renderingForPicking; }
            private set { renderingForPicking = value; }
        }

        public Matrix44? RenderingForPickingWorldToRay { get; set; }

        public bool RenderHUDOnly
        {
            get { return renderHUDOnly; }
            set { renderHUDOnly = value; }
        }

        public bool BoundingSpherePossiblyChanged
        {
            get { return boundingSpherePossiblyChanged; }
            set { boundingSpherePossiblyChanged = value; }
        }

        public bool RebuildWorld
        {
            set
            {
                // Only true has an effect: it flags mustBuildWorldNow and requests a repaint.
                // Setting false does not clear a pending rebuild.
                if (value)
                {
                    mustBuildWorldNow = true;
                    PlanView?.RequestRepaint();
                }
            }
        }

        private Vector2 papersize;

        /// <summary>
        /// Rotation is fixed at zero.
        /// </summary>
        public float PaperRotation { get { return 0; } }
    }
}

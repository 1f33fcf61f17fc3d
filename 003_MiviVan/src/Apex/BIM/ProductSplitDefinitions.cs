/*
 * Keeps the ordered list of product split definitions for a product root: splits, merges, grids,
 * freehand and by-object cuts. It serializes them and moves them to and from test-file or cloud
 * metadata. It also applies them in array order, unapplies them in reverse, and maps part guids
 * back to the definition that produced or consumed them. Every assignment to the definitions array
 * renumbers each element's Index to its position, and lookups and the debug graph index into
 * parallel arrays by that value. An owning plan view must be set through DefsPlanView before
 * storing, because serialization pushes that view to every definition and throws if there is none.
 */
using MiviVan;
using Newtonsoft.Json.Linq;
using static Apex.Plan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Apex.BIM
{
    [ApexResource(ClassID.ProductSplitDefinitions)]
    public class ProductSplitDefinitions : Node
    {
        public static readonly int Version = 10;

        /// <summary>
        /// Thresholds compared against a definition's DisplayVersion; ApplyAll treats definitions
        /// below PSDVersion_BrokenStackingKnownAbout as an older format.
        /// </summary>
        public const int PSDVersion_LastBidirectableInvestigatePoints = 7;
        public const int PSDVersion_SunnySideUpInvestigatePoints = 8;
        public const int PSDVersion_BrokenStackingKnownAbout = 9;
        public const int PSDVersion_PartsHaveFigureOverrideColourAndOverridePattern = 10;

        private ProductSplitDefinition[] defs;
        /// <summary>
        /// Every write goes through this setter so Index matches array position; assigning null
        /// throws at defs.Length.
        /// </summary>
        ProductSplitDefinition[] definitions
        {
            get { return defs; }
            set
            {
                defs = value;
                for (int i = 0; i < defs.Length; ++i)
                    defs[i].Index = i;
            }
        }
        Plan.View owningPlanView;

        /// <summary>
        /// Static counter of instances created; the first instance gets creationCount 1, the next
        /// 2, and so on.
        /// </summary>
        private static int createCount = 0;
        private int creationCount;

        /// <summary>
        /// Write-only property: assigning a view immediately propagates it to every definition, so
        /// assigning null throws from PropagateView.
        /// </summary>
        public Plan.View DefsPlanView { set { owningPlanView = value; PropagateView(); } }

        public override Plan.View PlanView { get { return owningPlanView; } }

        public int Count { get { return definitions.Length; } }

        public ProductSplitDefinitions()
        {
            creationCount = ++createCount;
            // Starts empty rather than null so Count, Any and the loops work before anything is
            // added or deserialized.
            definitions = new ProductSplitDefinition[] { };
        }

        public void Add(ProductSplitDefinition add)
        {
            // Builds a new array one element longer; the setter then gives the added definition
            // Index equal to the previous Count.
            definitions = definitions.ToList().Concat(new ProductSplitDefinition[] { add }).ToArray();
        }

        /* Use this to prepare a test file */
        public void SaveToMetaTest(Plan.View planView, IIfcProductRoot productRoot)
        {
            String testFileDirectory;
            // Loads the existing test metadata so its other nodes survive, and re-links parentage
            // before nodes similar to this set are swapped out.
            MetaData additionalData = MetaData.LoadTestFile(productRoot, out testFileDirectory);

            additionalData.ApplyParentageRecursive(additionalData);
            additionalData.ReplaceSimilarNodesWith(this);

            DefsPlanView = planView;    /* So the definitions get serialized with attachedness to the owning planView - and the privatised instances get stored in the metadata for persistence. */

            additionalData.SaveAsTestFile(productRoot, false, null);
        }

        public bool SaveToCloudMeta(String projectID, Plan.View planView)
        {
            // An empty project id fails at once, with no cloud load or save.
            if (String.IsNullOrEmpty(projectID))
                return false;

            // Loads the current cloud metadata first, so only nodes similar to this set are
            // replaced and the rest is saved back unchanged.
            MetaData additionalData = MetaData.LoadFromCloud(projectID);
            additionalData.ReplaceSimilarNodesWith(this);
            DefsPlanView = planView;    /* So the definitions get serialized with attachedness to the owning planView - and the privatised instances get stored in the metadata for persistence. */
            additionalData.SaveToCloud(projectID);
            return true;
        }

        /* Use this to unpack a test file */
        public bool LoadFromMetaTest(Plan.View planView, IIfcProductRoot productRoot)
        {
            String testFileDirectory;
            MetaData additionalData = MetaData.LoadTestFile(productRoot, out testFileDirectory);
            // The resave recommendation is discarded for test files.
            return ApplyMetaSplits(planView, additionalData, productRoot, out _);
        }

        public bool LoadFromCloudMeta(Plan.View planView, String projectId, out bool resaveRecommended)
        {
            // No unapplying happens when the id is empty; the current definitions stay applied.
            if (String.IsNullOrEmpty(projectId))
            {
                resaveRecommended = false;
                return false;
            }

            MetaData additionalData = MetaData.LoadFromCloud(projectId);
            // The product root that receives the loaded set is found by matching the project id
            // string among the plan's quick-loaded roots.
            IIfcProductRoot productRoot = planView.Plan.CombinedQuickLoads.FindProductRootFromString(projectId);
            return ApplyMetaSplits(planView, additionalData, productRoot, out resaveRecommended);
        }

        private bool ApplyMetaSplits(Plan.View planView, MetaData metaData, IIfcProductRoot productsRoot, out bool resaveRecommended)
        {
            // Unapplies and forgets this instance's definitions first; if any one refuses to
            // unapply, nothing is loaded and false is returned with no resave advice.
            if (!UnapplyAll(planView, true))
            {
                resaveRecommended = false;
                return false;
            }

            ProductSplitDefinitions splitDefs = metaData.GetDataNode<ProductSplitDefinitions>();
            // When the metadata holds no split node, an empty set is installed, so the product
            // root still gets a fresh set and its old definitions are still unapplied in ApplyAll.
            if (splitDefs == null)
                splitDefs = new ProductSplitDefinitions();

            splitDefs.DefsPlanView = planView;
            splitDefs.PropagateView();

            ProductSplitDefinitions oldSplitDefs = productsRoot.SplitDefinitions;
            // The new set is attached to the product root before applying, because ApplyAll names
            // its instrumentation run after the render root whose SplitDefinitions equals this
            // set.
            productsRoot.SplitDefinitions = splitDefs;

            resaveRecommended = splitDefs.ApplyAll(planView, oldSplitDefs);

            return true;
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Before storing, the owning view is pushed to every definition; with no view set this
            // throws and nothing is written.
            if (ar.Storing)
                PropagateView();
            ar.Serialize(ref defs);
            // Reassigning after load runs the setter, so loaded definitions get Index values
            // matching their positions.
            if (!ar.Storing)
                definitions = defs;
        }
        /// <summary>
        /// Reads a split-definition array from a raw stream, with or without a header. It first
        /// reads a version and a fixed magic constant. If the magic does not match, it rewinds to
        /// the start position and reads with version 0, treating the stream as headerless. Any
        /// exception during reading yields an empty array instead of propagating.
        /// </summary>
        public static ProductSplitDefinition[] DeserializeData(System.IO.Stream stream)
        {
            try
            {
                var ar = new Archive(stream, false);

                var startPos = stream.Position;

                ar.Serialize(ref ar.Version);
                var magicCheck = (uint)0;
                ar.Serialize(ref magicCheck);

                const uint magic = 0xFEDCBA98;
                if (magicCheck != magic)
                {
                    ar.SeekFromStart(startPos);
                    ar.Version = 0;
                }

                var data = new ProductSplitDefinitions();
                data.Serialize(ar);
                return data.definitions;
            }
            catch (Exception) { }
            return new ProductSplitDefinition[] { };
        }
        /// <summary>
        /// Gives each non-null definition this set's owning view; throws if no view has been set.
        /// </summary>
        private void PropagateView()
        {
            var planView = PlanView;
            if (null == planView)
                throw new Exception("no owning planview");
            foreach (var defn in definitions)
                if (defn != null)
                    defn.OwningPlanView = PlanView;
        }

        /* Returns true if splitdefinitions were any altered by individuation */
        public bool IndividuateFreehandResults(DDC ddc, Guid[] productsToSeparateOff)
        {
            // Rebuilds the list in order, inserting any child that a freehand definition
            // individuates directly after its parent; for example [A freehand, B] with A producing
            // C gives [A, C, B] and returns true. Only the count is compared, so the set counts as
            // changed exactly when at least one child was produced.
            var newDefinitions = new List<ProductSplitDefinition>();
            foreach (var def in definitions)
            {
                newDefinitions.Add(def);
                {
                    var freehandDef = def as ProductSplitDefinitionFreehand;
                    if (freehandDef != null)
                    {
                        var freeHandChild = freehandDef.Individuate(ddc, productsToSeparateOff);
                        if (freeHandChild != null)
                        {
                            newDefinitions.Add(freeHandChild);
                        }
                    }
                }
            }
            if (newDefinitions.Count == definitions.Length)
                return false;

            definitions = newDefinitions.ToArray();
            return true;
        }

        /* Returns true if breaking stacking was over member - it's ok to continue editing without rerunning.
         * returns false if breaking stacking was over beams - must abort what we were doing or it would be too much
         */
        public bool ApplyAll(Plan.View planView, ProductSplitDefinitions oldSplitDefs)
        {
            // Stays false unless some successfully applied definition has DisplayVersion below
            // PSDVersion_BrokenStackingKnownAbout.
            bool breakingStacking = false;

            // Unapply the previously present split definitions that have now been removed or unloaded from server
            if (oldSplitDefs != null && oldSplitDefs.definitions.Any())
            {
                // Unapplies and forgets the old set, then flags a world rebuild and a repaint so
                // the removed splits disappear.
                oldSplitDefs.UnapplyAll(planView, true);
                planView.Plan.RebuildWorld = true;
                planView.RequestRepaint();
            }

            // With nothing to apply, returns false even though old definitions may just have been
            // unapplied.
            if (!definitions.Any())
                return breakingStacking;

            // Instrumentation is labelled with the cloud model id of the render root owning this
            // set, or the text "null" when no render root owns it.
            ProductSplitDefinition.StartInstrumentation(planView.Plan.AllRenderRoots.FirstOrDefault(rr => rr.SplitDefinitions.Equals(this))?.CloudModelStringID ?? "null");

            // Failed definitions are collected and removed after the loop, so the array is not
            // replaced while it is being indexed.
            var toRemove = new List<ProductSplitDefinition>();
            for (int i = 0; i < definitions.Length; ++i)
            {
                var defn = definitions[i];
                if (defn != null)
                {
                    try
                    {
                        defn.Apply(planView, out _);
                        if (defn.DisplayVersion < PSDVersion_BrokenStackingKnownAbout)
                        {
                            breakingStacking = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing definition older than PSDVersion_BrokenStackingKnownAbout is
                        // dropped from the set. A failure in a newer one shows an error box with
                        // the stack trace and exits the application.
                        if (defn.DisplayVersion < PSDVersion_BrokenStackingKnownAbout)
                        {
                            toRemove.Add(defn);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(Language.Lookup("SplitFailureExiting") + " " + ex.StackTrace, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            System.Windows.Forms.Application.Exit();
                        }
                    }
                }
            }
            if (toRemove.Any())
                RemoveDefinitions(toRemove);

            return breakingStacking; /* i.e. only indicates whether previous versions broke stacking */
        }

        /// <summary>
        /// Layout cell for one definition in the debug dependency graph. Depth is its row, starting
        /// at 1. X is its column, set to the definition's Index. KidSplits are definitions that
        /// consume its outputs and ParentSplits are those whose outputs it consumes. The same pair
        /// may be listed more than once if several guids link them.
        /// </summary>
        private class PSDPlacement
        {
            internal ProductSplitDefinition For;
            internal int X;
            internal int Depth;
            /// <summary>
            /// Shows a modal form that lays the graph out on a grid of maxX + 1 columns by maxDepth
            /// rows. Pass 0 draws edges between cell centres. Pass 1 then draws shrunken,
            /// colour-coded boxes labelled index/DisplayVersion over the edges, so the boxes hide
            /// the line ends. Kids are found as placements[kid.Index], which relies on placements
            /// being ordered by definition Index.
            /// </summary>
            internal static void DrawDAG(PSDPlacement[] placements, int maxX, int maxDepth)
            {
                var dlg = new System.Windows.Forms.Form();
                dlg.Paint += new PaintEventHandler((sender, e) =>
                {
                    /* Draw Dag */
                    var formSize = dlg.ClientSize;
                    var renderRange = new System.Drawing.PointF((float)formSize.Width, (float)formSize.Height);
                    // Rows are drawn at Depth × unit height and Depth starts at 1, so row band 0
                    // stays empty; with depth 3 and a 300-pixel-high client area, units are 100
                    // and rows sit at y 100 and 200.
                    var unitSize = new System.Drawing.PointF(renderRange.X / (maxX + 1), renderRange.Y / (maxDepth));
                    var size = unitSize;
                    var count = placements.Length;

                    using (var sf = new System.Drawing.StringFormat())
                    {
                        sf.Alignment = System.Drawing.StringAlignment.Center;
                        sf.LineAlignment = System.Drawing.StringAlignment.Center;
                        for (int pass = 0; pass < 2; ++pass)
                        {
                            for (int i = 0; i < count; ++i)
                            {
                                var placement = placements[i];
                                var rect = new System.Drawing.RectangleF(unitSize.X * placement.X, unitSize.Y * placement.Depth, size.X, size.Y);
                                if (0 == pass)
                                {
                                    foreach (var kid in placement.KidSplits)
                                    {
                                        var kidIndex = kid.Index;
                                        var kidPlace = placements[kidIndex];
                                        var kidRect = new System.Drawing.RectangleF(unitSize.X * kidPlace.X, unitSize.Y * kidPlace.Depth, size.X, size.Y);
                                        e.Graphics.DrawLine(System.Drawing.Pens.Black,
                                            rect.Left.Lerp(rect.Right, 0.5f),
                                            rect.Top.Lerp(rect.Bottom, 0.5f),
                                            kidRect.Left.Lerp(kidRect.Right, 0.5f),
                                            kidRect.Top.Lerp(kidRect.Bottom, 0.5f));
                                    }
                                }
                                else
                                {
                                    // Shrinks the cell by 20% of its size on each side; a 100 ×
                                    // 100 cell becomes a 60 × 60 box.
                                    rect.Inflate(-size.X * 0.2f, -size.Y * 0.2f);
                                    var brush = placement.For is ProductSplitDefinitionByObject ? System.Drawing.Brushes.LightPink
                                        : placement.For is ProductSplitDefinitionMerge ? System.Drawing.Brushes.LightBlue
                                        : placement.For is ProductSplitDefinitionGrid ? System.Drawing.Brushes.LightGreen
                                        : System.Drawing.Brushes.White;
                                    e.Graphics.FillRectangles(brush, new[] { rect });
                                    e.Graphics.DrawRectangles(System.Drawing.Pens.Black, new[] { rect });

                                    var line2 = $"{i}/{(placement.For as ProductSplitDefinition).DisplayVersion}";
                                    e.Graphics.DrawString(line2, System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.Black, rect, sf);
                                }
                            }
                        }
                    }
                });
                dlg.Text = "pink: by object, blue: merge, green: grid, white: freehand";
                dlg.ShowDialog(System.Windows.Forms.Form.ActiveForm);
            }
            internal List<ProductSplitDefinition> KidSplits = new List<ProductSplitDefinition>();
            internal List<ProductSplitDefinition> ParentSplits = new List<ProductSplitDefinition>();
        }

        /// <summary>
        /// Builds a debug view of how definitions depend on each other and shows it with DrawDAG.
        /// Definitions are linked where one's output guid is another's input, and the code writes a
        /// text trace of guids removed by several definitions or used both as input and as cutter.
        /// Definitions are layered by depth from those with no parents, and each column equals the
        /// definition index.
        /// </summary>
        private void ExamineDefinitions()
        {
            var trace = new StringBuilder();
            var count = definitions.Length;
            var placements = new PSDPlacement[count];

            for (int d = 0; d < count; ++d)
            {
                placements[d] = new PSDPlacement { For = definitions[d] };
            }

            var productGuidToInputRemovingDefnIndex = new Dictionary<Guid, List<int>>(GuidHasher.Instance);
            var productGuidToCuttingDefnIndex = new Dictionary<Guid, List<int>>(GuidHasher.Instance);

            trace.AppendLine($"{count} split definitions");
            for (int i = 0; i < count; ++i)
            {
                var defn = definitions[i];
                defn.Index = i;
                trace.AppendLine($"{i}: {defn}");
                var byObject = defn as ProductSplitDefinitionByObject;
                // An input guid that a by-object definition uses as a cutter is recorded as
                // cutting; every other input is recorded as removed by that definition.
                foreach (var s in defn.AllInputGuids)
                {
                    var targetDictionary = productGuidToInputRemovingDefnIndex;
                    if (byObject != null)
                    {
                        if (byObject.Cutters.Contains(s))
                        {
                            targetDictionary = productGuidToCuttingDefnIndex;
                        }
                    }
                    if (!targetDictionary.TryGetValue(s, out var removingDefnIndices))
                    {
                        removingDefnIndices = new List<int>();
                        targetDictionary[s] = removingDefnIndices;
                    }
                    removingDefnIndices.Add(i);
                    for (int other = 0; other < count; ++other)
                    {
                        if (definitions[other].AllOutputGuids.Contains(s))
                        {
                            trace.AppendLine($"  depends on output of def {other}. {s}");
                            placements[other].KidSplits.Add(defn);
                        }
                    }
                }
                var outi = 0;
                foreach (var s in defn.AllOutputGuids)
                {
                    for (int other = 0; other < count; ++other)
                    {
                        if (definitions[other].AllInputGuids.Contains(s))
                        {
                            trace.AppendLine($"  ouput {outi} is input for def {other}. {s}");
                            placements[other].ParentSplits.Add(defn);
                        }
                    }
                    ++outi;
                }
            }

            // Only guids removed by some definition are checked, for two things: removal by more
            // than one definition, and also being a cutter elsewhere.
            foreach (var x in productGuidToInputRemovingDefnIndex)
            {
                if (x.Value?.Count > 1)
                {
                    trace.Append($"Conflict: {x.Key} is a removed input for several splits: ");
                    foreach (var def in x.Value)
                    {
                        trace.Append($"{def},");
                    }
                    trace.AppendLine();
                }
                productGuidToCuttingDefnIndex.TryGetValue(x.Key, out var cuttingIndices);
                if (cuttingIndices?.Count > 0)
                {
                    int inputMin = int.MaxValue, cuttingMax = int.MinValue;
                    trace.Append($"Possible conflict: {x.Key} is a removed input for ");
                    foreach (var def in x.Value)
                    {
                        trace.Append($"{def},");
                        inputMin = Math.Min(inputMin, def);
                    }
                    trace.Append($" but also a cutter for ");

                    foreach (var def in cuttingIndices)
                    {
                        trace.Append($"{def},");
                        cuttingMax = Math.Max(cuttingMax, def);
                    }

                    // If every cutting use comes before every removal, the overlap is reported as
                    // possibly fine; for example, cutters in definitions 1 and 2 and removal in 4
                    // give cuttingMax 2 < inputMin 4.
                    if (cuttingMax < inputMin)
                    {
                        trace.Append($"...may be ok as no range overlap");
                    }
                    else
                    {
                        trace.Append($" and those ranges overlap");
                    }
                    trace.AppendLine();
                }
            }

            // Roots are definitions with no parents. Each round stamps the current frontier with
            // the current depth and then moves to the distinct kids, so a definition reached by
            // paths of different length keeps the deepest level. The loop ends only when no kids
            // remain, so it needs the kid links to be free of cycles.
            var toBePlacedDefns = definitions.Where(def => !placements[def.Index].ParentSplits.Any());
            var depth = 1;
            int lastColUsed = int.MinValue;
            while (toBePlacedDefns.Any())
            {
                foreach (var def in toBePlacedDefns)
                {
                    placements[def.Index].Depth = depth;
                }
                {
                    toBePlacedDefns = toBePlacedDefns.SelectMany(def => placements[def.Index].KidSplits).Distinct();
                }
                ++depth;
            }
            for (int row = 1; row < depth; ++row)
            {
                trace.Append($"Depth {row}: ");
                int defInd = 0;
                // Each row lists its definitions in index order, and each one's column is its own
                // index, so columns are sparse and lastColUsed ends as the highest index placed.
                foreach (var def in definitions.Where(def => placements[def.Index].Depth == row).OrderBy(def => def.Index))
                {
                    defInd = def.Index;
                    lastColUsed = Math.Max(lastColUsed, defInd);
                    placements[def.Index].X = defInd++;
                    trace.Append(def.Index);
                    trace.Append(',');
                }
                trace.AppendLine();
            }

            // depth is one past the last row used, so the grid height is divided into that many
            // bands.
            PSDPlacement.DrawDAG(placements, lastColUsed, depth);
        }

        public void CauseRebuild(Plan.View planView)
        {
        }

        /// <summary>
        /// Returns false if one of the applied split definitions could not be unapplied, otherwise true.
        /// </summary>
        public bool UnapplyAll(Plan.View planView, bool forget)
        {
            // An empty set counts as success.
            if (!definitions.Any())
                return true;
            
            /* All split definitions should have unapply called. Actally only works with a cumulative set of current split definitions. i.e. those created after plan load. */
            foreach (var defn in definitions.Reverse().ToArray())
            {
                if (defn.Applied && !defn.Unapply(planView))
                    return false;
            }
            if (forget)
                definitions = new ProductSplitDefinition[] { } ;

            return true;
        }

        public ProductSplitDefinition FindDefinitionWithSource(in Guid globalId)
        {
            // Searches from the end, so the most recently added definition listing the guid as a
            // source wins.
            for (int i = definitions.Length - 1; i >= 0; --i)
                if (definitions[i].SourceGuids.Contains(globalId))
                    return definitions[i];
            return null;
        }

        public ProductSplitDefinition FindDefinitionWithResult(in Guid globalId)
        {
            // Also searches from the end, matching against the parts each definition uses.
            for (int i = definitions.Length - 1; i >= 0; --i)
                if (definitions[i].UsedPartGuids().Contains(globalId))
                    return definitions[i];
            return null;
        }

        public bool CanUnmerge(IfcStub stub)
        {
            // True only when the latest definition with this source is a merge; a later non-merge
            // definition naming the same source makes it false.
            ProductSplitDefinitionMerge merge = this?.FindDefinitionWithSource(stub.GlobalId) as ProductSplitDefinitionMerge;
            return merge != null;
        }

        public bool Unmerge(IfcStub stub, out Guid[] originalParts)
        {
            originalParts = null;

            ProductSplitDefinitionMerge merge = this?.FindDefinitionWithSource(stub.GlobalId) as ProductSplitDefinitionMerge;
            if (merge == null)
                return false;

            var planView = stub.PlanView;
            // Only the merge itself is unapplied. If that fails, the definition stays in the set
            // and originalParts remains null.
            if (!merge.Unapply(planView))
                return false;

            originalParts = merge.MergeGuids;

            RemoveDefinition(merge);
            return true;
        }

        internal bool RemoveDefinition(ProductSplitDefinition remove)
        {
            var origCount = definitions.Length;
            // Drops every entry that compares equal to remove and reports whether anything was
            // removed.
            definitions = definitions.Where(def => def != remove).ToArray();
            return origCount != definitions.Length;
        }
        internal bool RemoveDefinitions(List<ProductSplitDefinition> toremove)
        {
            var origCount = definitions.Length;
            definitions = definitions.Where(def => !toremove.Contains(def)).ToArray();
            return origCount != definitions.Length;
        }

        /* Returns guids that have been split or merged, and a parallel array.
         * The returned array contains allGuids - which are multiple ones derived from split definitions, 
         * the second is split_or_merge - each guid in the first array, has a bool which is true if that item is due to Merge (as opposed to Split) definition.
         */
        public Guid[] SplitAndMergedGuids(out bool[] split_or_merge)
        {
            var allGuids = definitions.SelectMany(defn => defn.SourceGuids).ToArray();
            split_or_merge = new bool[allGuids.Length];
            int g = 0;
            for (int i = 0; i < definitions.Length; ++i)
            {
                if (definitions[i] is ProductSplitDefinitionFreehand fh)
                {
                    foreach (var gg in definitions[i].SourceGuids)
                        split_or_merge[g++] = false;
                }
                else
                {
                    split_or_merge[g++] = definitions[i] is ProductSplitDefinitionMerge;
                }
            }
            return allGuids;
        }

        public Guid[] MergedGuids(in Guid merged_guid)
        {
            ProductSplitDefinitionMerge merges = null;
            /* Find last merge with merged_guid */
            for (int i = definitions.Length - 1; i >= 0; --i)
                if (definitions[i] is ProductSplitDefinitionMerge merge)
                    if (definitions[i].SourceGuid == merged_guid)
                    {
                        merges = merge as ProductSplitDefinitionMerge;
                        break; 
                    }

            if (merges == null)
                return null;

            return merges.MergeGuids;
        }

        public Guid[] SplitChildGuids(in Guid split_guid)
        {
            ProductSplitDefinition split = null;
            /* Find split definition for  split_guid */
            for (int i = 0; i < definitions.Length; ++i)
                if (!(definitions[i] is ProductSplitDefinitionMerge))
                    if (definitions[i].SourceGuids.Contains(split_guid))
                    {
                        split = definitions[i];
                        break;
                    }

            if (split == null)
                return null;

            return split.UsedPartGuids().ToArray();
        }

        internal void Visualize(DisplayList displayList, RenderContext context, Plan plan)
        {
            // Only freehand and grid definitions draw anything here; freehand draws its
            // inside/outside display and grid renders itself through the plan.
            foreach (var def in definitions)
            {
                {
                    var freehand = def as ProductSplitDefinitionFreehand;
                    if (freehand != null)
                    {
                        freehand.DrawInsideOutside(context.DDC, displayList);
                    }
                }
                {
                    var grid = def as ProductSplitDefinitionGrid;
                    if (grid != null)
                        grid.Render(context, plan);
                }
            }
        }

        /// <summary>
        /// Labels every guid with the definitions that touch it. Each node of the product root
        /// starts with the label -1. An input of definition k adds k × 10 + 1 and an output adds k
        /// × 10, because the constant used as the multiplier is 10. For example, definition 3 gives
        /// its inputs 31 and its outputs 30. The second pass then gathers, for each definition, the
        /// distinct labels of its inputs and outputs into comma-separated strings.
        /// </summary>
        internal void Examine(IIfcProductRoot productsRoot)
        {
            var selectionLabel = new Dictionary<Guid, List<int>>(MiviVan.GuidHasher.Instance);
            int def = 0;
            foreach (var x in productsRoot.AllNodes())
            {
                var stub = x as IfcStub;
                selectionLabel[stub.GlobalId] = new List<int> { -1 };
            }
            foreach (var sd in definitions)
            {
                foreach (var ig in sd.AllInputGuids)
                {
                    if (!selectionLabel.TryGetValue(ig, out var defns))
                    {
                        defns = new List<int>();
                        selectionLabel[ig] = defns;
                    }
                    defns.Add(def * PSDVersion_PartsHaveFigureOverrideColourAndOverridePattern + 1);
                }
                foreach (var og in sd.AllOutputGuids)
                {
                    if (!selectionLabel.TryGetValue(og, out var defns))
                    {
                        defns = new List<int>();
                        selectionLabel[og] = defns;
                    }
                    defns.Add(def * PSDVersion_PartsHaveFigureOverrideColourAndOverridePattern);
                }
                ++def;
            }
            def = 0;
            foreach (var sd in definitions)
            {
                var inDefns = new List<int>();
                foreach (var ig in sd.AllInputGuids)
                {
                    // Every input guid was given a label list in the first pass, so this indexer
                    // lookup finds an entry.
                    inDefns.AddRange(selectionLabel[ig]);
                }
                inDefns = inDefns.Distinct().ToList();
                var inDefnsStr = String.Join(",", inDefns);
                var outDefns = new List<int>();
                foreach (var og in sd.AllOutputGuids)
                {
                    outDefns.AddRange(selectionLabel[og]);
                }
                outDefns = outDefns.Distinct().ToList();
                var outDefnsStr = String.Join(",", outDefns);
                ++def;
            }
        }

    }
}

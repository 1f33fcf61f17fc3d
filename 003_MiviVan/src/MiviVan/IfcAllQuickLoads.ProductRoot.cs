using System;
using System.Linq;

using Apex;
using Apex.BIM;
using static Apex.Plan;

namespace MiviVan
{
    /// <summary>
    /// The combined root holds no model of its own: the per-model members of IIfcProductRoot are
    /// its own (empty unless set), and the display lists, lookups and the built state are those of
    /// the model roots under it.
    /// </summary>
    public partial class IfcAllQuickLoads
    {
        public IfcPreAndPostStats.NamedQuantityDefinitions NamedQuantities { get; set; }
        public ProjectCluster Cluster { get; set; }
        public ProductSplitDefinitions SplitDefinitions { get; set; }
        public MeshCollection Meshes { get; set; }
        public DisplayList SolidDisplayList { get; set; }
        public DisplayList TransparentDisplayList { get; set; }
        public DisplayList HiddenDisplayList { get; set; }
        public IfcFileSchema.gs RootSchema { get; set; }
        public string CloudModelStringID { get; set; }
        public Guid CloudModelGuid { get; set; }
        public IfcProductGuidLookup ProductLookup { get; set; }

        IIfcProductRoot[] Roots => Nodes.OfType<IIfcProductRoot>().ToArray();

        public bool Built
        {
            get => Roots.All(root => root.Built);
            set { foreach (var root in Roots) root.Built = value; }
        }

        public void BuildGuidLookup()
        {
            foreach (var root in Roots) root.BuildGuidLookup();
        }

        public void EnsureDisplayListsCreated(DDC ddc)
        {
            foreach (var root in Roots) root.EnsureDisplayListsCreated(ddc);
        }

        public void ShutDownDisplayLists(DDC ddc)
        {
            foreach (var root in Roots) root.ShutDownDisplayLists(ddc);
        }

        /// <summary>Adds to the lookup of the model root that the node is under, else of the first model.</summary>
        public void Add(in Guid globalProductId, Node node)
        {
            var roots = Roots;
            var owner = roots.FirstOrDefault(root => node.HasThisAncestor(root.AsNode)) ?? roots.FirstOrDefault();
            owner?.Add(in globalProductId, node);
        }
    }
}

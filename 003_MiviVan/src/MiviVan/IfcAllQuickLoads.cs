/*
 * Groups several loaded model roots held in Nodes and answers GUID queries by asking each child's
 * ProductLookup in Nodes order. Single-result queries (GuidTo, GuidToProduct, TryGet, Contains,
 * Locate) stop at the first child that answers, so when two children hold the same GUID the
 * earlier child wins. Plural queries (GuidToProducts, Pairs, AllNodes, Keys, LocateAll) are lazy
 * and concatenate the children's results. Each child is cast to IIfcProductRoot, and most methods
 * read its ProductLookup without a null check. After ShutDown empties Nodes, every query returns
 * null, false or an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Security.Cryptography;

using Apex;
using Apex.BIM;

namespace MiviVan
{
    [ApexResource(ClassID.IfcAllQuickLoads)]
    public partial class IfcAllQuickLoads : IfcNonFileNode, IIfcProductRoot
    {
        /// <summary>
        /// Loops over a copy of Nodes, so disconnecting a child cannot disturb the loop. Each child
        /// is shut down before it is disconnected, and Nodes is then set to an empty array.
        /// </summary>
        public void ShutDown(DDC ddc)
        {
            foreach (var node in Nodes.ToArray()) { var r = ((IIfcProductRoot)node); r.ShutDown(ddc); (r as Node).DisconnectAndShatter(); }
            Nodes = new INode[0];
        }

        /// <summary>
        /// Takes the union of all children's GUIDs. The HashSet with GuidHasher.Instance keeps a
        /// GUID found in two children only once, and it does not keep Nodes order.
        /// </summary>
        public IEnumerable<Guid> GuidsOfType(Type type, bool includeSubclasses)
        {
            var ids = new HashSet<Guid>(GuidHasher.Instance);
            foreach (var node in Nodes)
            {
                var root = (IIfcProductRoot)node;
                foreach (var productId in root.GuidsOfType(type, includeSubclasses)) { ids.Add(productId); }
            }
            return ids;
        }

        public IfcNode AsNode { get { return this; } }


        // To deal with generics properly, I can't just define GuidTo once to take an optional parameter, which should work, but
        // the runtime deals with 'GuidToProduct<IfcNode>()' by noticing that there's an identically named method without parameters, which it
        // then tries to use instead of a generic. Sigh.
        // So, going to have to have three definitions here. Argh.

        public T GuidTo<T>(in Guid productGuid, Meshness meshy = Meshness.Yes) where T : Node
        {
            // Returns the first non-null hit in Nodes order. Because T is a Node class, default(T)
            // is null when no child has the GUID.
            foreach (var node in Nodes) { var r = (node as IIfcProductRoot).ProductLookup.GuidTo<T>(in productGuid, meshy); if (r != null) { return r; } }
            return default(T);
        }

        public IfcNode GuidToProduct(in Guid productGuid, Meshness meshy = Meshness.Yes)
        {
            foreach (var node in Nodes) { var r = (node as IIfcProductRoot).ProductLookup.GuidToProduct(in productGuid, meshy); if (r != null) { return r; ; } }
            return null;
        }

        /// <summary>
        /// These explicit interface members only forward to the public methods above.
        /// </summary>
        T IIfcProductRoot.GuidTo<T>(in Guid productGuid, Meshness meshy) { return GuidTo<T>(in productGuid, meshy); }
        IfcNode IIfcProductRoot.GuidToProduct(in Guid productGuid, Meshness meshy) { return GuidToProduct(in productGuid, meshy); }
        void IIfcProductRoot.RemoveGuid(in Guid guid, IfcNode node) { RemoveGuid(in guid, node); }
        

        /// <summary>
        /// Children whose ProductLookup is null are skipped. Nodes is read when the result is
        /// enumerated, not when this method is called.
        /// </summary>
        public IEnumerable<IfcNode> GuidToProducts(Guid productGuid, Meshness meshy = Meshness.Yes)
        {
            foreach (var node in Nodes) { var root = (IIfcProductRoot)node; if (root.ProductLookup != null) { foreach (var product in root.ProductLookup.GuidToProducts(productGuid, meshy)) { yield return product; } } }
        }
        
        /// <summary>
        /// Each child removes the GUID. With a null node, every entry for that GUID is dropped from
        /// every child.
        /// </summary>
        public void RemoveGuid(in Guid productGuid, IfcNode node = null)
        {
            foreach (var child in Nodes) { (child as IIfcProductRoot).ProductLookup.RemoveGuid(in productGuid, node); }
        }
        /// <summary>
        /// Only children that implement IIfcProductRoot are included. A GUID held by two children
        /// appears twice.
        /// </summary>
        public IEnumerable<Guid> Keys()
        {
            return
                from root in Nodes.OfType<IIfcProductRoot>()
                from key in root.ProductLookup.Keys()
                select key
            ;
        }
        public bool TryGet(in Guid productGuid, out Node node, Meshness meshy = Meshness.Yes)
        {
            foreach (var child in Nodes) { if ((child as IIfcProductRoot).ProductLookup.TryGet(in productGuid, out node, meshy)) { return true; } }
            node = null;
            return false;
        }
        bool IIfcProductRoot.TryGet(in Guid productGuid, out Node node, Meshness meshy) { return TryGet(in productGuid, out node, meshy); }

        public IEnumerable<KeyValuePair<Guid, Node>> Pairs(Meshness meshy = Meshness.Yes)
        {
            foreach (var node in Nodes) { var root = (IIfcProductRoot)node; foreach (var pair in root.ProductLookup.Pairs(meshy)) { yield return pair; } }
        }
        public IEnumerable<Node> AllNodes(Meshness meshy = Meshness.Yes)
        {
            foreach (var node in Nodes) { var root = (IIfcProductRoot)node; foreach (var child in root.ProductLookup.AllNodes(meshy)) { yield return child; } }
        }
        public bool Contains(in Guid productGuid, Meshness meshy = Meshness.Yes)
        {
            foreach (var node in Nodes) { if ((node as IIfcProductRoot).ProductLookup.Contains(in productGuid, meshy)) { return true; } }
            return false;
        }
        bool IIfcProductRoot.Contains(in Guid productGuid, Meshness meshy) { return Contains(in productGuid, meshy); }

        /// <summary>
        /// With exactly one child, that child's array is returned as it is and no list is built.
        /// Otherwise results are appended in Nodes order.
        /// </summary>
        public INode[] ProductsOfType(Type inputType, bool includeSubclasses)
        {
            if (Nodes.Length == 1) { return (Nodes[0] as IIfcProductRoot).ProductsOfType(inputType, includeSubclasses); }
            var xs = new List<INode>();
            foreach (var node in Nodes) { var root = (IIfcProductRoot)node; xs.AddRange(root.ProductsOfType(inputType, includeSubclasses)); }
            return xs.ToArray();
        }


        /// <summary>
        /// Finds the root that holds this exact object, not just its GUID. Candidates with the same
        /// GlobalId must also pass Equals against product. Returns null if no root matches.
        /// </summary>
        public IIfcProductRoot Locate(IIfcGlobalID product, Meshness meshy = Meshness.Yes)
        {
            var gid = product.GlobalId;
            foreach (var node in Nodes)
            {
                var root = (IIfcProductRoot)node;
                if (root.ProductLookup.GuidToProducts(gid, meshy).Any(candidate => candidate.Equals(product))) { return root; }
            }
            return null;
        }

        
        /// <summary>
        /// The GUID is passed to LocateAll by value because iterator methods cannot take in
        /// parameters. Returns null when no root contains the GUID.
        /// </summary>
        public IIfcProductRoot Locate(in Guid productGuid, Meshness meshy = Meshness.Yes)
        {
            return LocateAll(productGuid, meshy).FirstOrDefault();
        }


        public IEnumerable<IIfcProductRoot> LocateAll(Guid productGuid, Meshness meshy = Meshness.Yes)
        {
            foreach (var node in Nodes)
            {
                var root = (IIfcProductRoot)node;
                if (root.ProductLookup.Contains(in productGuid, meshy)) { yield return root; }
            }
        }

        /// <summary>
        /// Gives one entry per distinct RootSchema, sorted by descending value.
        /// </summary>
        internal IfcFileSchema.gs[] Schemas()
        {
            var xs = new List<IfcFileSchema.gs>();
            foreach (var node in Nodes) { xs.Add(((IIfcProductRoot)node).RootSchema); }
            return xs.Distinct().OrderByDescending(s => s).ToArray();
        }

        /// <summary>
        /// Case-insensitive comparison under the current culture. The first matching child in Nodes
        /// order is returned, or null.
        /// </summary>
        public IIfcProductRoot FindProductRootFromString(string cloudProjectId)
        {
            foreach (var node in Nodes) { var root = (IIfcProductRoot)node; if (String.Compare(cloudProjectId, root.CloudModelStringID, true) == 0) { return root; } }
            return null;
        }

        /// <summary>
        /// Exact GUID equality. Returns null when no child's CloudModelGuid matches.
        /// </summary>
        internal IIfcProductRoot FindProductRoot(in Guid cloudProjectId)
        {
            foreach (var node in Nodes) { var root = (IIfcProductRoot)node; if (cloudProjectId == root.CloudModelGuid) { return root; } }
            return null;
        }


        void IIfcProductRoot.Add(in Guid globalProductId, Node node) { Add(in globalProductId, node); }

        public void ParentCheck()
        {
            foreach (var node in Nodes) { ((IIfcProductRoot)node).ParentCheck(); }
        }
    }
}

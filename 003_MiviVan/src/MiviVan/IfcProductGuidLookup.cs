/*
 * Indexes the nodes under a product root by GUID. The primary dictionary holds the first node
 * added for each GUID, and later nodes with the same GUID go into an overflow list under that
 * GUID, in the order they were added. The constructor fills both dictionaries by walking the
 * root's tree. Add and RemoveGuid keep them updated afterwards. Lookups yield the primary entry
 * first, then the overflow entries. Meshness filters results on node.MeshyNode, and DontCare
 * accepts every node wherever that branch is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Apex;

namespace MiviVan
{
    public class IfcProductGuidLookup
    {
        [DontSerializeTest]
        Dictionary<Guid, Node> guidLookup;
        Dictionary<Guid, Node> GuidLookup { get { return guidLookup; } set { guidLookup = value; } }

        [DontSerializeTest]
        Dictionary<Guid, List<Node>> guidLookupOverflow;
        Dictionary<Guid, List<Node>> GuidLookupOverflow { get { return guidLookupOverflow; } set { guidLookupOverflow = value; } }

        public bool ExpectTreeless { get; set; }

        public void Clear()
        {
            guidLookup.Clear();
            guidLookupOverflow.Clear();
        }

        public Guid ApexSolarGuid { get; set; }
        /// <summary>
        /// The result is cached in ApexSolarGuid. If no node implements IIfcGlobalID, the value
        /// stays Guid.Empty and the search runs again on the next call.
        /// </summary>
        public Guid ChooseApexSolarGuid()
        {
            if (ApexSolarGuid != Guid.Empty) { return ApexSolarGuid; }
            ApexSolarGuid = (AllNodes().FirstOrDefault() as IIfcGlobalID)?.GlobalId ?? Guid.Empty;
            return ApexSolarGuid;
        }
        
        /// <summary>
        /// Passing oldHasher true gives a null comparer, which means default Guid equality; false
        /// uses GuidHasher.Instance. The overflow dictionary must exist first, because
        /// BuildGuidLookup copies its comparer for the primary dictionary and clears it.
        /// </summary>
        public IfcProductGuidLookup(IIfcProductRoot root, bool oldHasher = true)
        {
            GuidLookupOverflow = new Dictionary<Guid, List<Node>>(oldHasher ? null : GuidHasher.Instance);
            GuidLookup = BuildGuidLookup(root, GuidLookupOverflow);
        }

        /// <summary>
        /// There is no DontCare branch here, so every pair is filtered on MeshyNode.
        /// </summary>
        public IEnumerable<KeyValuePair<Guid, Node>> Pairs(Meshness meshy = Meshness.Yes)
        {
            var wantMeshy = meshy != 0;
            foreach (var pair in guidLookup)
            {
                if (pair.Value.MeshyNode == wantMeshy) { yield return pair; }
            }

            foreach (var pair in guidLookupOverflow)
            {
                foreach (var node in pair.Value)
                {
                    if (node.MeshyNode == wantMeshy) { yield return new KeyValuePair<Guid, Node>(pair.Key, node); }
                }
            }
        }

        public IEnumerable<Node> AllNodes(Meshness meshy = Meshness.Yes)
        {
            var wantMeshy = meshy != 0;
            foreach (var node in guidLookup.Values) { if (meshy == Meshness.DontCare || node.MeshyNode == wantMeshy) { yield return node; } }
            foreach (var nodeList in guidLookupOverflow.Values) { foreach (var node in nodeList) { if (meshy == Meshness.DontCare || node.MeshyNode == wantMeshy) { yield return node; } } }
        }

        /// <summary>
        /// Lists primary keys only. A GUID left only in overflow after RemoveGuid took its primary
        /// entry is not listed.
        /// </summary>
        public IEnumerable<Guid> Keys()
        {
            return guidLookup.Keys;
        }

        /// <summary>
        /// Unlike Keys, this includes overflow nodes, and it applies no Meshness filter.
        /// </summary>
        public IEnumerable<Node> Values()
        {
            return guidLookup.Values.Concat(guidLookupOverflow.SelectMany(pair => pair.Value));    
        }

        /// <summary>
        /// Walks the tree depth-first. A parentless node that has a GUID gets the node it was
        /// reached from as its Parent. A node with Guid.Empty is not indexed, but its children are
        /// still scanned. An IIfcProduct is indexed, but its children are not visited. msgs is
        /// reset so the cap on duplicate messages starts over for each build.
        /// </summary>
        Dictionary<Guid, Node> BuildGuidLookup(IIfcProductRoot productsRoot, Dictionary<Guid, List<Node>> overflow)
        {
            var lookup = new Dictionary<Guid, Node>(overflow.Comparer);
            overflow.Clear();
            msgs = 0;

            // _scan is declared before it is assigned so the lambda can call itself.
            Action<Node, Node> _scan = null;
            _scan = (node, impliedParent) =>
            {
                if (node is IIfcGlobalID ig && ig.GlobalId != Guid.Empty)
                {
                    if (node.Parent == null && impliedParent != null) { node.Parent = impliedParent; }
                    Add(lookup, overflow, ig.GlobalId, node); 
                }

                if (node is IIfcProduct) { return; }
                foreach (var child in node.Nodes) { _scan((Node)child, node); }
            };
            if (productsRoot is Node n) { _scan(n, null); }
            return lookup;
        }

        int msgs;
        /// <summary>
        /// A duplicate GUID keeps the first node in the primary dictionary and appends the newcomer
        /// to overflow. For example, adding A, B, then C under G gives G→A and overflow G→[B, C].
        /// Messages are counted only up to 20, and DebugWriteLine has an empty body, so they
        /// produce no output.
        /// </summary>
        void Add(Dictionary<Guid, Node> lookup, Dictionary<Guid, List<Node>> overflow, in Guid productGuid, Node node)
        {
            Node prior;
            if (lookup.TryGetValue(productGuid, out prior))
            {
                if (msgs < 20)
                {
                    msgs++;
                    DebugWriteLine("ID already in lookup: " + prior?.ToString());
                    if (msgs == 20) { DebugWriteLine("Suppressing ID msg now"); }
                }

                List<Node> nodeList;
                if (!overflow.TryGetValue(productGuid, out nodeList)) { nodeList = new List<Node>(); overflow[productGuid] = nodeList; }
                nodeList.Add(node);
            } else
            {
                lookup[productGuid] = node;
            }
        }

        static Guid[] debugGuids = new Guid[0];

        /// <summary>
        /// The result is the first entry that passes the Meshness filter, primary before overflow.
        /// </summary>
        public bool TryGet(in Guid productGuid, out Node node, Meshness meshy = Meshness.Yes)
        {
            node = GuidToProducts(productGuid, meshy).FirstOrDefault();
            return node != null;
        }

        public void Add(in Guid productGuid, Node node)
        {
            Add(GuidLookup, GuidLookupOverflow, in productGuid, node);
        }

        public bool Contains(in Guid productGuid, Meshness meshy = Meshness.Yes) { return GuidToProducts(productGuid, meshy).Any(); }
        public T GuidTo<T>(in Guid productGuid, Meshness meshy = Meshness.Yes) where T : Node { return GuidToPlural<T>(productGuid, meshy).FirstOrDefault(); }
        public IfcNode GuidToProduct(in Guid productGuid, Meshness meshy = Meshness.Yes) { return GuidToProducts(productGuid, meshy).FirstOrDefault(); }
        public IEnumerable<T> GuidToPlural<T>(Guid productGuid, Meshness meshy = Meshness.Yes) where T : Node
        {
            var wantMesh = meshy != 0;

            if (GuidLookup.TryGetValue(productGuid, out Node node)) { if (meshy == Meshness.DontCare || node.MeshyNode == wantMesh) { yield return node as T; } }
            if (GuidLookupOverflow.TryGetValue(productGuid, out List<Node> nodeList))
            {
                var count = nodeList.Count;
                for (var i = 0; i < count; i++) { if (meshy == Meshness.DontCare || nodeList[i].MeshyNode == wantMesh) { yield return nodeList[i] as T; } }
            }
        }
        /// <summary>
        /// Yields the primary match, then overflow matches in the order they were added, each
        /// filtered by Meshness.
        /// </summary>
        public IEnumerable<IfcNode> GuidToProducts(Guid productGuid, Meshness meshy = Meshness.Yes)
        {
            var wantMesh = meshy != 0;

            if (GuidLookup.TryGetValue(productGuid, out Node node)) { if (meshy == Meshness.DontCare || node.MeshyNode == wantMesh) { yield return node as IfcNode; } }
            if (GuidLookupOverflow.TryGetValue(productGuid, out List<Node> nodeList))
            {
                var count = nodeList.Count;
                for (var i = 0; i < count; i++) { if (meshy == Meshness.DontCare || nodeList[i].MeshyNode == wantMesh) { yield return nodeList[i] as IfcNode; } }
            }
        }
        public void DebugWriteLine(string s) { }

        /// <summary>
        /// With a null node, the GUID is dropped from both dictionaries. Otherwise the primary
        /// entry is removed only if it is that exact node. The while loop removes every occurrence
        /// from overflow, because List.Remove deletes only the first one. An emptied list is
        /// dropped. Removing the primary entry does not move an overflow node into its place.
        /// </summary>
        public void RemoveGuid(in Guid productGuid, IfcNode node = null)
        {
            if (node == null) { GuidLookup.Remove(productGuid); GuidLookupOverflow.Remove(productGuid); return; }

            Node primary = null; GuidLookup.TryGetValue(productGuid, out primary);
            if (primary == node) { GuidLookup.Remove(productGuid); }

            List<Node> overflow;
            if (GuidLookupOverflow.TryGetValue(productGuid, out overflow))
            {
                while (overflow.Remove(node)) { }
                if (overflow.Count == 0) { GuidLookupOverflow.Remove(productGuid); }
            }
        }
    }
}

/*
 * Defines the base tree node. Each node holds an ordered child array and a back link to its
 * parent, and the parent links exist only while a subtree is activated. Changes to parentage,
 * children or selection go through Transact, which sets Inval bits on the node and on each
 * ancestor. ResetLowerFlags clears those bits again. Children are written and read through an
 * Archive; loading then links every parent, resolves path-based references against the linked
 * tree, and unlinks it again. Path strings, child-list rendering and the merging of shared file
 * data all build on the same Nodes and Parent members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reflection;
using System.IO;
using System.Linq;
using System.ComponentModel;

using MiviVan;
using MiviVan.Api;

namespace Apex
{
	[ApexResource (ClassID.Node)]
	public class Node : INode, ISerialize
	{
		/// <summary>
		/// Shared empty array that Nodes returns whenever Children is null, so callers never get a
		/// null child list.
		/// </summary>
		protected static readonly INode[] nullnodes = new Node[] { };

		/// <summary>
		/// Lower word holds <code>Inval</code> flags.  Upper word general flags.
		/// </summary>
		[DontSerializeTest]
		internal ushort flags;

		/// <summary>
		/// Raw parent link. Null means unattached, and a value equal to this node counts as
		/// attached with no ancestor. The Parent getter reports both cases as null.
		/// </summary>
		private Node parent;

		#region Method Lookup Stuff

		public virtual bool MeshyNode { get { return false; } }
		public virtual Document Doc { get { return GetAncestral<Document>(); } }

		/// <summary>
		/// First Plan among the document's direct children, or null when no Document ancestor
		/// exists; Portal then takes the first ViewPort3D among that Plan's children.
		/// </summary>
		internal Plan Plan { get { var d = Doc; return d==null ? null : d.Nodes.OfType<Plan>().FirstOrDefault(); } }
		internal ViewPort3D Portal { get { var p = Plan; return p==null ? null : p.Nodes.OfType<ViewPort3D>().FirstOrDefault(); } }
		public virtual Plan.View PlanView { get { return Doc!=null ? Doc.PlanView : null; } }

		/// <summary>
		/// Depth-first, pre-order walk over the Children arrays rather than the parent links, so it
		/// also works on a subtree whose parentage was never applied. For children [A,B] where A
		/// has [C], the order is A, C, B.
		/// </summary>
		public IEnumerable<Node> Descendants
		{
			get
			{
				foreach (var node in Nodes)
				{
					yield return (Node)node;
					foreach (var d in ((Node)node).Descendants)
						yield return d;
				}
			}
		}

		public IEnumerable<Node> DescendantsAndSelf
		{
			get
			{
				yield return this;
				foreach (var node in Descendants)
					yield return node;
			}
		}

		/// <summary>
		/// Nearest ancestor first, ending at the top node that still has ancestry; the list is
		/// empty when Parent is null.
		/// </summary>
		public List<INode> Ancestors
		{
			get
			{
				var res = new List<INode>();
				var node = this;
				while ((node = node.Parent) != null)
					res.Add(node);
				return res;
			}
		}

		/// <summary>
		/// A stub reports the class it stands for; any other node uses the class ID attached to its
		/// runtime type.
		/// </summary>
		public ClassID ClassID
		{ get { return (this as IfcStub)?.RepresentedClassID ?? (ClassID)GetType().ClassID(); } }
		public ClassID StatsID
		{ get { return ClassID.ClassIDToStatsID(); } }

		/// <summary>
		///     Subclasses use this to indicate that they represent
		///     negative space, such as openings and spaces.  Used in
		///     both drawing and querying.
		///     </summary>
		public virtual bool IsNegativeSpace { get { return ClassID.IsNegativeSpace(); } }

		/// <summary>
		/// True when this node, or any node up its parent chain, is an IIfcProductRoot.
		/// </summary>
		public bool IsAccessible
		{
			get
			{
				var node = this;
				do
				{
					if (node is IIfcProductRoot)
						return true;
					node = node.Parent;
				}
				while (node != null);
				return false;
			}
		}
			
		#endregion

		#region Flag stuff

		/// <summary>
		///     Temporary use within Parent setter.
		///     </summary>
		internal bool containmentTestFlag
		{ get { return (flags & 4096*4) != 0; } set { if (containmentTestFlag != value) flags ^= 4096*4; } }

		/// <summary>
		/// Upper-byte bits of flags: 2048 selected, 4096 expanded, 8192 avoiding deselection, 16384
		/// the scratch mark used by SetNodes and RemoveNodes. The low byte holds Inval bits.
		/// </summary>
		internal bool AvoidingDeselection { get { return (flags & 4096*2) != 0; } }

		public bool IsExpanded { get { return (flags & 4096) != 0; } }

		/// <summary>
		/// The setter only toggles when the value differs, so every selection change passes through
		/// ToggleSelectedness and its Transact.
		/// </summary>
		public bool IsSelected
		{
			get { return (flags & 4096 / 2) != 0; }
			set { if (IsSelected != value) ToggleSelectedness(); }
		}

		/// <summary>
		///     Lower word holds <code>Inval</code> flags (<c>flags &amp; 0xFF</c>).
		/// </summary>
		public Inval LowerFlags { get { return (Inval)(flags & 255); } }

		#endregion

		#region Node Reference Stuff

		/// <summary>
		/// Resource ID 2 is the same pid that SetNodes passes to Transact.
		/// </summary>
		[ApexResource(2)]
		public INode[] Nodes
		{
			get { return Children ?? nullnodes; }
			set { SetNodes(value); }
		}

		public IEnumerable<INode> EnumerableNodes
		{
			set { SetNodes(value); }
		}

		/// <summary>
		/// Replaces the child list, storing empty input as null. Without stable parentage the array
		/// is simply stored and IfcReference children get their index. With stable parentage the
		/// change is transacted, and old and new arrays are diffed through containmentTestFlag, so
		/// only dropped children are unparented and only new ones are parented.
		/// </summary>
		void SetNodes(IEnumerable<INode> theNodes)
		{
			var newChildren = theNodes.ToArray();
			if (newChildren!=null && newChildren.Length==0)
				newChildren = null;

			// Non-transacting version
			if (!StableParentage)
			{
				Children = newChildren;

				var newCount = newChildren!=null ? newChildren.Length : 0;
				for (int i=0; i<newCount; ++i)
                {
                    if (newChildren[i] is IfcReference)
                        ((IfcReference)newChildren[i]).IndexInParent = i;
                }

				return;
			}

			// Transacting version
			Transact (this, 2, Inval.Nodes | Inval.Render);

			// Tag the current nodes as not in new set
			var oldChildren = Nodes;
			var oldCount = oldChildren.Length;
			// Every old child is unmarked first, so a mark left over from an earlier use can't
			// keep a dropped child attached.
			for (int i=0; i<oldCount; ++i)
				((Node)oldChildren[i]).containmentTestFlag = false;

			// Tag those nodes as potentially still in set
			var newCount2 = newChildren!=null ? newChildren.Length : 0;
			for (int i=0; i<newCount2; ++i)
				((Node)newChildren[i]).containmentTestFlag = true;

			// Example: old [A,B,C], new [B,D]. After both passes A and C are unmarked and get
			// Parent=null, B stays, and D is parented in the loop below.
			for (int i=0; i<oldCount; ++i)
			{
				var node = (Node)oldChildren[i];
				if (!node.containmentTestFlag)
					node.Parent = null;
			}

			Children = newChildren;

			// Build the new tree, assuming we have to re-parent
			// everything.
			for (int i=0; i<newCount2; ++i)
			{
				var node = (Node)newChildren[i];
				// A child already under this node is left alone, so its descendants are not
				// unlinked and relinked. The previous parent's Children array is not changed here;
				// AdoptSiblings removes the nodes from it first.
				if (node.Parent != this)
					node.Parent = this;
                if(node is IfcReference)
                    ((IfcReference)node).IndexInParent = i;
			}
		}

		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public Node Parent
		{
			get
			{
				if (!HasAncestry) return null;
				return parent;
			}

			// Order matters. While the old link is stable, descendants are unlinked recursively;
			// then the field changes; and if the new link is stable, the whole subtree is relinked
			// below this node. Parent links below a node therefore exist only while that node
			// itself has a parent, and a parent change walks the whole subtree.
			set
			{
				if (parent==value) return;

				// We don't use the Transact method here because of the 
				// virtual call penalty

				// Only need to apply parentage to children if we had, or are about to
				// establish having, a proper parent relationship.
				if (parent==value) return;
				if (StableParentage) ApplyParentageRecursive(null);
				parent = value;
				if (StableParentage) ApplyParentageRecursive(this);
			}
		}

		/// <summary>
		/// StableParentage only needs the field set. HasAncestry also excludes a node that is its
		/// own parent, which acts as an attached top node.
		/// </summary>
		public bool StableParentage { get { return parent != null; } }
		public bool HasAncestry { get { return parent!=this && StableParentage; } }

		/// <summary>
		/// Climbs while the node has ancestry, so a detached node is its own root.
		/// </summary>
		public Node Root
		{
			get
			{
				var n = this;
				while (n.HasAncestry)
					n = n.Parent;
				return n;
			}
		}

		#endregion

		/// <summary>
		/// Pending old-style reference: the node whose property must be set, that property, and the
		/// path strings; SolveReferences reads only Path[0].
		/// </summary>
		internal struct Reference
		{
			public Node Node;
			public PropertyInfo Property;
			public string[] Path;
		}

		#region Overridables
		/// <summary>
		/// Stops at a node whose low byte is already clear, relying on Transact having marked every
		/// ancestor along with the changed node. The upper byte (selection, expansion) is kept.
		/// </summary>
		public void ResetLowerFlags ()
		{
			if (LowerFlags == 0) return;
			flags &= 0xFF00;
			foreach (var node in Nodes) ((Node)node).ResetLowerFlags();
		}

		/// <summary>
		/// GetAncestral skips the node itself, hence the fallback to this node when no ancestor is
		/// a product root.
		/// </summary>
		public virtual void CauseRebuild()
		{
			var productRoot = GetAncestral<IIfcProductRoot>() ?? this as IIfcProductRoot;
			if (productRoot != null)
				productRoot.Built = false;
		}

		/// <summary>
		/// Only the child array is archived. From format 5 on, grouping-by-class nodes use
		/// SerializeOfType. Loading assigns Children directly, so no parent links or IndexInParent
		/// are set until the tree is activated.
		/// </summary>
		public virtual void Serialize(Archive ar)
		{
			if (this is IfcFileGroupingByClass && ar.Version>=5)
			{
				if (ar.Storing)
				{
					var n = Children;
					ar.SerializeOfType(ref n);
				}
				else
				{
					INode[] ch = null;
					ar.SerializeOfType(ref ch);
					Children = ch;
				}
			}
			else
			{
				if (ar.Storing)
				{
					var n = Children;
					ar.Serialize(ref n);
				}
				else
				{
					INode[] ch = null;
					ar.Serialize(ref ch);
					Children = ch;
				}
			}
		}

		/// <summary>
		/// Accepts a drop (returns 1) only when the dragged object pp is a Node; every other case
		/// returns 0.
		/// </summary>
		public virtual int Invoke(MSG cmd, object ip, object pp)
		{
			if (cmd==MSG.DropAccept)
			{
				if (!(pp is Node))
					return 0;
				return 1;
			}
			return 0;
		}

		#endregion

		#region Transacting stuff

		/// <summary>
		/// Transacts before flipping bit 2048, and returns the whole flags word rather than just
		/// the selection state.
		/// </summary>
		public int ToggleSelectedness()
		{
			Transact(this, 0, Inval.Selection | Inval.Render);

			flags ^= 4096 / 2;

			return flags;
		}

		/// <summary>
		/// Without stable parentage nothing is marked. Otherwise the bits are ORed in and the call
		/// repeats up the chain, so each ancestor carries them too. The base version only forwards
		/// node and pid.
		/// </summary>
		protected virtual void Transact(Node node, int pid, Inval flagsToSet)
		{
			if (!StableParentage) return;
			flags |= (ushort)flagsToSet;

			if (HasAncestry)
				parent.Transact(node, pid, flagsToSet);
		}

		/// <summary>
		/// Returns without marking when the stored and new values are equal (both null, or Equals
		/// true), so unchanged assignments leave no flags.
		/// </summary>
		protected void Transact<T>(ref T variable, T value, Node node, int pid, Inval flagsToSet)
		{
			if (variable == null)
			{ if (value == null) return; }
			else if (variable.Equals(value)) return;

			Transact(node, pid, flagsToSet);
			variable = value;
		}

		/// <summary>
		/// The pid is the ApexResource ID of the property named in the lambda, e.g. () =&gt; Nodes
		/// gives 2. The lambda body must be a property access carrying that attribute, or the casts
		/// or the [0] index throw.
		/// </summary>
		public void Transact<T>(ref T variable, T value, Node node, Expression<Func<T>> ex, Inval flagsToSet)
		{
			if (variable == null)
			{ if (value == null) return; }
			else if (variable.Equals(value)) return;

			var name = (ApexResourceAttribute)((PropertyInfo)((MemberExpression)ex.Body).Member).GetCustomAttributes(typeof(ApexResourceAttribute), false)[0];
			var pid = name.ID;
			Transact(node, pid, flagsToSet);

			variable = value;
		}

		#endregion

		/// <summary>
		/// Null whenever the node has no children.
		/// </summary>
		protected INode[] Children = nullnodes;

		#region Stream Loading

		/// <summary>
		/// Recurse the tree and try to stringify a path to the destination
		/// </summary>
		/// <param name="root">Node the path starts from; the root of node if null</param>
		/// <param name="node">Node reference to discover</param>
		/// <returns></returns>
		public static string PathFromNode (Node root, Node node)
		{
			// Example: R has children [X,Y], and Y has children [P,Q]. From X to Q, R is the first
			// ancestor of X that is also above Q. The downward part becomes 1\1 (Q is index 1 in
			// Y, Y is index 1 in R), and one .. is prefixed for the step from X up to R, giving
			// ..\1\1. Equal nodes give an empty path, and no common ancestor gives null. Both
			// walks need applied parent links.
			if (root==null)
				root = node.Root;
			// Look at each ancestor of root to see if it is an ancestor of node
			for (var a=root; a!=null; a=a.Parent) for (var b=node; b!=null; b=b.Parent) if (b==a) {
				// We have a common ancestor, at node b
				var sb = string.Empty;
				// Walk the path from child node to b, creating path from there
				for (var n=node; n!=b;) {
					var i = Array.IndexOf(n.Parent.Nodes,n);
					if (!string.IsNullOrEmpty(sb))
						sb = "\\" + sb;
					sb = i.ToString() + sb;
					n = n.Parent;
				}
				// Walk the remainder from root to b, creating traversal from where
				if (b!=root) for (var n=root; n!=b;) {
					if (!string.IsNullOrEmpty(sb))
						sb = "\\" + sb;
					sb = ".." + sb;
					n = n.Parent;
				}
				return sb;
			}
			return null;
		}

		/// <summary>
		/// Splits at the first backslash and recurses on each part, so ..\1\1 from X resolves ..
		/// through X's parent field to R, then 1 to Y, then 1 to Q. An empty path or . returns
		/// root; a non-numeric or too-large index returns null.
		/// </summary>
		public static Node NodeFromPath (Node root, string path)
		{
			if (string.IsNullOrEmpty(path) || path==".")
				return root;
			else if (path=="..")
				return root.parent;
			else {
				var i = path.IndexOf('\\');
				if (i>0) {
					root = NodeFromPath(root,path.Substring(0,i));
					if (root==null) return null;
					return NodeFromPath(root,path.Substring(i+1));
				}
				if (root==null) return null;
				int j;
				if (Int32.TryParse(path,out j) && j<root.Nodes.Length)
					return (Node)root.Nodes[j];
				return null;
			}
		}

		/// <summary>
		/// Creates the list on first use, so callers can start with a null list.
		/// </summary>
		internal static void AddReference (Node node, PropertyInfo property, string [] path, ref List<Reference> refs)
		{
			if (refs==null)
				refs = new List<Reference>();
			refs.Add(new Reference () {
				Node=node,
				Property = property,
				Path = path,
			});
		}

		internal static void SolveReferences (Archive ar)
		{
			if (ar==null)
				return;

			// IFC references are solved first and the archive's reference state is reset. The
			// old-style list that follows needs the tree's parent links, because Root and
			// NodeFromPath walk them.
			if (ar.HasReferencesToSolve)
				IfcNode.SolveIfcReferences (ar);

			ar.ResetReferences ();

			if (ar.oldStyleReferenceList==null)
				return;

			// Find the referenced nodes by path
			foreach (var reference in ar.oldStyleReferenceList) {
				Node nref = null;
				// Any failure is rethrown wrapped, with the property name and type, plus the
				// resolved node when one was found.
				try {
					nref = NodeFromPath(reference.Node.Root, reference.Path[0]);
					reference.Property.SetValue(reference.Node,nref,null);
				} catch(Exception ex) {
					string exinfo = "SolveReferences Property: " + reference.Property.Name + " (type " + reference.Property.PropertyType + ")";
					if (nref!=null)
						exinfo += "\nNode: " + nref + " (type " + nref.GetType() + ")";
					throw new Exception(exinfo, ex);
				}
			}

			ar.oldStyleReferenceList = null;
		}
		#endregion

		#region internals

		/// <summary>
		/// Sets each direct child's Parent, and the Parent setter carries the change down. Passing
		/// a node links the whole subtree (root.ApplyParentageRecursive(root)); passing null
		/// unlinks it.
		/// </summary>
		internal virtual void ApplyParentageRecursive(Node parent)
		{
			INode[] nodes = Nodes;
			var n = nodes.Length;
			for (var i=0; i<n; ++i)
				((Node)nodes[i]).Parent = parent;
		}

		public virtual void EnsureDisplayListsBuilt(RenderContext context)
		{
		}

		protected virtual void Render(RenderContext context) { RenderSubNodes(context); }

		internal void RenderAsSubNodes(RenderContext context, IEnumerable<INode> subNodes)
		{
			if (subNodes==null || !subNodes.Any ()) return;

			var env = context.DDC;
			var plan = Plan;
			// The context is embedded only when a Plan not limited to the HUD, a ViewPort3D and a
			// display list are all present; Unembed is paired with it after rendering.
			if (plan != null && !plan.RenderHUDOnly && Portal != null && env.DisplayList != null)
			{
				context.Embed (env);
				RenderNodes (context, subNodes);
				context.Unembed ();
			}
			else
				RenderNodes (context, subNodes);
		}

		internal static void RenderNode(RenderContext context, Node node)
		{
			// Swap out the current node.  Its his responsibility to handle any state
			// accumulation and shader configuration.
			var env = context.DDC;
			// The previous current node is saved and restored, so the environment is left as it
			// was found.
			var current = env.current;
			env.current = node;
			env.current.Render(context);
			env.current = current;
		}

		internal static void RenderNodes(RenderContext context, IEnumerable<INode> subNodes)
		{
			if (subNodes == null) return;

			var env = context.DDC;
			var current = env.current;
			// Each node becomes current while it renders, null entries are skipped, and the
			// caller's current node is put back after the loop.
			foreach (Node node in subNodes)
			{
				env.current = node;
				if (env.current != null)
					env.current.Render(context);
			}

			env.current = current;
		}

		[DebuggerStepThrough]
		internal void RenderSubNodes(RenderContext context) { RenderAsSubNodes(context, Nodes); }

		#endregion

		#region External Interaction

		public virtual object OnMouse(PickInfo pick, MouseChord chord)
		{
			return null;
		}

		#endregion

		public Node()
		{
		}
		#region Internal methods

		/// <summary>
		/// True when node is root or reaches it through Parent; a null node gives false.
		/// </summary>
		internal static bool IsOrIsChild(Node node, Node root)
		{
			while (node!=null) {
				if (node == root)
					return true;
				node = node.Parent;
			}
			return false;
		}

		internal bool HasThisAncestor(Node node)
		{
			// The raw field is compared first, so a node whose field points to itself matches
			// itself.
			if (parent == node)
				return true;
			else if (!HasAncestry)
				return false;
			return parent.HasThisAncestor(node);
		}

		/// <summary>
		/// Returns the nearest strict ancestor of type T, excluding the node itself, or null when
		/// there is none.
		/// </summary>
		internal T GetAncestral<T>() where T : class
		{
			var node = Parent;
			while (node != null)
			{
				var t = node as T;
				if (t != null)
					return t;

				node = node.Parent;
			}

			return null;
		}

		#endregion

		/// <summary>
		/// Select this node and none others
		/// </summary>
		public void Select (params INode [] replacementSelections) =>
			AppRootForm.SelectTheseDeselectingOthersGeneral(null,Nodes,this,replacementSelections);

		/// <summary>
		/// Activates siblings by moving one of them (namely the first) to be a child
		/// of this node.
		/// </summary>
		public void AdoptSiblings (IEnumerable<Node> siblings)
		{
			// This query is lazy and runs again in FirstOrDefault, RemoveNodes and AddNodes.
			// Removed nodes still pass when AddNodes reads it, because their Parent is not this.
			// All of them are removed from the first node's parent.
			var siblingsNotParentedHere = siblings.Where(child => child.Parent != this);
			// Ensure Parent-change transacting
			var first = siblingsNotParentedHere.FirstOrDefault();
			if (first==null)
				return;
			if (first.Parent!=null)
				first.Parent.RemoveNodes(siblingsNotParentedHere);
			AddNodes(siblingsNotParentedHere);
		}

		/// <summary>
		/// Appends through SetNodes, so the same transacting and parenting rules apply.
		/// </summary>
		public void AddNodes(IEnumerable<INode> additions)
		{
			var oldNodes = Nodes;
			if (oldNodes.Length==0)
				SetNodes(additions);
			else
				SetNodes(oldNodes.Concat(additions));
		}

		public void AddNodes(params INode[] additions) => AddNodes((IEnumerable<INode>)additions);

		/// <summary>
		/// Example: old [A,B,C], index 1, additions [X] gives [A,X,B,C]. Take and Skip clamp, so an
		/// index past the end appends.
		/// </summary>
		public void InsertNodes(int index, IEnumerable<INode> additions)
		{
			var oldNodes = Nodes;
			if (oldNodes.Length==0)
				SetNodes(additions);
			else
				SetNodes(oldNodes.Take(index).Concat(additions).Concat(oldNodes.Skip(index)));
		}

		public void RemoveNodes(params INode[] remove) => RemoveNodes((IEnumerable<INode>)remove);

		/// <summary>
		/// Marks every current child, unmarks each node to remove, and keeps the still-marked
		/// children in order; nodes that are not children have no effect. Assigning through Nodes
		/// lets SetNodes unparent the dropped ones.
		/// </summary>
		public void RemoveNodes(IEnumerable<INode> remove)
		{
			foreach (var nod in Nodes)
				((Node)nod).containmentTestFlag = true;
			foreach (var rem in remove)
				((Node)rem).containmentTestFlag = false;
			var oldNodes = Nodes;
			var @new = oldNodes.Where(node => ((Node)node).containmentTestFlag).ToArray();
			Nodes = @new;
		}

		public int SaveToStream(Stream str, bool activateDescendants = true)
		{
			return SaveToStream(str, 60, activateDescendants);
		}

		public int SaveToStream(Stream str, int formatVersion, bool activateDescendants = true)
		{
			var savenode = this;

			// Parent links are applied first by default. The version is written first, then stream
			// positions keyed on the first IfcFileData under this node, then the node itself.
			if (activateDescendants) savenode.ApplyParentageRecursive(savenode);
			var ar = new Archive(str, true) { Version = formatVersion };
			ar.SerializeCount(ref ar.Version);

            MiviVan.IfcFileData fileData = null;

            fileData = IfcQuery.GetIfcNodes<IfcFileData>(savenode, true).FirstOrDefault();
            ar.SerializeStreamPositions(fileData);
			ar.Serialize(ref savenode);
			ar.FinalizeStreamPositions();
			return formatVersion;
		}


		/// <summary>
		/// Reads from position 0. From format 5 on, stream positions are read and the main node is
		/// read by type; with lookUpShared, a second shared node is read and merged into it.
		/// Activation links parents, resolves references, then unlinks again, so the returned tree
		/// has no parent links below its root.
		/// </summary>
		public static Node LoadFromStream(Stream str, Type[] types, bool lookUpShared = true, bool activate = true)
		{
			Node n = null;
			str.Position = 0;

			var ar = new Archive(str, false);
			ar.SerializeCount(ref ar.Version);

			if (ar.Version >= 5)
			{
				ar.SerializeStreamPositions(null);

				n = (Node)ar.ReadNode(types, false);
				if (lookUpShared)
				{
					var share = (Node)ar.ReadNode(types, true);
					MergeSharedData(n as IfcFileGroups, share as IfcFileShared);
				}
			}
			else
				ar.Serialize(ref n);

			if (n != null & activate)
			{
				n.ApplyParentageRecursive(n);
				SolveReferences(ar);
				n.ApplyParentageRecursive(null);
			}

			return n;
		}

		public static Node LoadFromStream(Stream str, Stream comparisonStream = null, bool includeGraphics = true, bool activate = true)
		{
			Node n = null;
			str.Position = 0;
			if (comparisonStream != null)
				comparisonStream.Position = 0;

			// Same flow as above; the comparison stream, when given, is rewound too and handed to
			// the Archive.
			var ar = new Archive(str, false, comparisonStream);
			ar.SerializeCount(ref ar.Version);

			if (ar.Version >= 5)
				ar.SerializeStreamPositions(null);

			ar.Serialize(ref n);

			if (activate)
			{
				n.ApplyParentageRecursive(n);
				SolveReferences(ar);
				n.ApplyParentageRecursive(null);
			}

			return n;
		}

		/// <summary>
		/// Reads only the leading version count and leaves the stream positioned after it.
		/// </summary>
		public static int GetStreamFormatVersion(Stream str)
		{
			str.Position = 0;
			var ar = new Archive(str, false);
			ar.SerializeCount(ref ar.Version);
			return ar.Version;
		}

		private static void MergeSharedData(MiviVan.IfcFileGroups node, MiviVan.IfcFileShared sharedData)
		{
			if (sharedData != null)
			{
				if (node?.Nodes != null)
					MergeNodes(node, sharedData.Nodes);
			}
		}

		/// <summary>
		/// A shared grouping-by-class node matches a child grouping with the same non-null
		/// ContainsType; any other node matches the first child of exactly its runtime type. A
		/// match absorbs the shared node's children recursively, otherwise the shared node is
		/// appended. E.g. shared [Group(T1){a}, Group(T2)] against [Group(T1)] merges a into the T1
		/// group and appends Group(T2).
		/// </summary>
		private static void MergeNodes(Node node, INode[] nodes)
		{
			if (nodes != null)
			{
				if (node?.Nodes != null)
				{
					foreach (var mergeNode in nodes)
					{
						Node match = null;
						if (mergeNode.GetType() == typeof(IfcFileGroupingByClass))
						{
							match = node.Nodes.Where(n => null != (n as IfcFileGroupingByClass) && null != (n as IfcFileGroupingByClass).ContainsType && (n as IfcFileGroupingByClass).ContainsType == (mergeNode as IfcFileGroupingByClass).ContainsType).FirstOrDefault() as Node;
						}
						else
						{
							match = node.Nodes.Where(n => n.GetType() == mergeNode.GetType()).FirstOrDefault() as Node;
						}

						if (match != null)
							MergeNodes(match, mergeNode.Nodes);
						else
							node.AddNodes(new INode[] { mergeNode });
					}
				}
			}
		}

		#region Disposable

		/// <summary>
		///     Call when you know you are done with a node and its descendants, but you can't count on GC.
		///     </summary>
		public void DisconnectAndShatter()
		{
			// Detaching first removes stable parentage, so the Nodes assignment below takes
			// SetNodes' plain path; each child does the same for its own subtree.
			Parent = null;
			foreach (IfcNode n in Nodes)
				n.DisconnectAndShatter();
			Nodes = nullnodes;
		}

		#endregion
	}
}

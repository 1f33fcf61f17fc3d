using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Reflection;
using Apex;
using static MiviVan.IfcFileSchema;

namespace MiviVan
{
	/// <summary>
	/// Base of every node of an IFC model. A parsed STEP instance holds its attributes as child nodes
	/// (IfcText, IfcReal, IfcInteger, IfcEnumText, IfcBoolean, IfcNull, IfcDataGroup for lists, owned
	/// entities and IfcReference for shared ones). AssignAttributes copies them into the entity's fields by
	/// index, and CompressSubNodes then drops the plain values, keeping entities, references and selects.
	/// </summary>
	public class IfcNode : Node
	{
		int idNumber;

		/// <summary>The STEP line number (#n) of the instance; 0 for nodes without a line.</summary>
		public int IDNumber { get => idNumber; set => idNumber = value; }

		/// <summary>Types that may own this node as a child instead of referring to it.</summary>
		public virtual Type[] ParentTypes => Type.EmptyTypes;

		internal virtual Bucket Bucket => Bucket.Shared;

		internal virtual SubBucket SubBucket => SubBucket.Others;

		/// <summary>When false, MetaData reading skips the entities' data.</summary>
		public static bool ProcessData { get; set; } = true;

		/// <summary>The schema whose namespace holds this node's class.</summary>
		public gs Schema => SchemaOfType(GetType());

		/// <summary>The STEP type name of this node's class (its TypeName constant), or null.</summary>
		public string TypeName => DeclaredTypeName(GetType());

		public virtual void AssignAttributes(IfcNode parent, AssignContext context, bool compress = false) { }

		/// <summary>Wraps attribute <paramref name="index"/> of <paramref name="node"/> in a select of type T and assigns it.</summary>
		public static void AssignAttributes<T>(IfcNode node, int index, AssignContext context, bool compress) where T : IfcSelect =>
			IfcSelect.AssignAttributes<T>(node, index, context, compress);
		public void AssignAttributes<T>(int index, AssignContext context, bool compress) where T : IfcSelect =>
			IfcSelect.AssignAttributes<T>(this, index, context, compress);

		internal virtual IfcNode Clone()
		{
			var copy = (IfcNode)Activator.CreateInstance(GetType());
			CloneNodes(this, copy);
			return copy;
		}

		public override void Serialize(Archive ar)
		{
			ar.Serialize(ref idNumber);
			if (ar.Storing)
			{
				ar.MaxIfcIDNumber = Math.Max(ar.MaxIfcIDNumber, idNumber);
				ar.IfcObjectCount++;
			}
			else if (idNumber > 0)
			{
				if (ar.referenceLookUp == null)
					ar.referenceLookUp = new Dictionary<int, Node>();
				ar.referenceLookUp[idNumber] = this;
			}
			base.Serialize(ar);
		}

		/// <summary>The nodes that are selected together with this one.</summary>
		public virtual IEnumerable<Node> GetSelectionLump()
		{
			yield return this;
		}

		/// <summary>The nodes of type T in this subtree below this node, depth first.</summary>
		public T[] GetIfcNodes<T>() where T : class => Api.IfcQuery.GetIfcNodes<T>(this);

		/// <summary>Picking a product or a part of one acts in the view the pick was made in: its cameras and tools.</summary>
		protected object ReactToPick(PickInfo pick, MouseChord chord)
		{
			return pick.Portal?.OnMouse(pick, chord);
		}

		/// <summary>The child nodes, with the members of lists lifted up when <paramref name="flattenLists"/>.</summary>
		public IEnumerable<INode> GetSubNodes(bool flattenLists) => flattenLists ? ChildsAsStored() : Nodes;
		public static IEnumerable<INode> GetSubNodes(INode node, bool flattenLists) => ((IfcNode)node).GetSubNodes(flattenLists);

		/// <summary>Sets the null attribute's base type to T; the attribute's node, or a reference's target.</summary>
		public INode SetOptionalValueAsNull<T>(int index) => IfcNull.SetOptionalValueAsNull<T>(this, index);

		/// <summary>The non-empty ones of two texts, joined by ", ".</summary>
		public static string ToString(string first, string second) => string.Join(", ", new[] { first, second }.Where(t => !string.IsNullOrEmpty(t)));

		#region Copying

		/// <summary>Copies the child nodes of <paramref name="from"/> onto <paramref name="to"/>: clones of owned nodes, the same targets for references.</summary>
		public static void CloneNodes(IfcNode from, IfcNode to)
		{
			to.idNumber = from.idNumber;
			to.Nodes = from.Nodes.Select(n => n is IfcNode ifc ? (INode)ifc.Clone() : n).ToArray();
		}

		#endregion

		#region Attribute access

		static INode Attribute(IfcNode node, int index)
		{
			var nodes = node.Nodes;
			return index >= 0 && index < nodes.Length ? nodes[index] : null;
		}

		static INode Resolve(INode n) => n is IfcReference r && r.Ref != null && !(n is IfcLineNumberReference) ? r.Ref : n;

		/// <summary>The plain value a node stands for: the number, text or flag of a value node, through selects and references.</summary>
		static object PlainValue(INode n)
		{
			n = Resolve(n);
			switch (n)
			{
				case null:
				case IfcNull _:
					return null;
				case IfcSelect select:
					return PlainValue(select.Value);
				case IfcDefinedType defined when defined.Nodes.Length > 0 && !(defined is IfcSet):
					return PlainValue(defined.Nodes[0]);
				case IfcReal real:
					return real.Value;
				case IfcInteger integer:
					return integer.Value;
				case IfcText text:
					return text.Text;
				case IfcEnumText enumText:
					return enumText.Text;
				case IfcBoolean boolean:
					return boolean.Value;
			}
			var valueProperty = n.GetType().GetProperty("Value", BindingFlags.Public | BindingFlags.Instance);
			return n is IfcDefinedType && valueProperty != null ? valueProperty.GetValue(n) : n;
		}

		static T Convert<T>(object value, T defaultValue)
		{
			if (value == null) return defaultValue;
			if (value is T t) return t;
			var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			try
			{
				if (type == typeof(bool) && value is string s)
					return (T)(object)(s == "T" || s.Equals("true", StringComparison.OrdinalIgnoreCase));
				if (type == typeof(Guid) && value is string g)
					return (T)(object)DecodeIfcGuid(g);
				if (type.IsEnum)
					return (T)Enum.Parse(type, value.ToString(), true);
				return (T)System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException)
			{
				return defaultValue;
			}
		}

		public static T GetValue<T>(IfcNode node, int index, T defaultValue) => Convert(PlainValue(Attribute(node, index)), defaultValue);
		public T GetValue<T>(int index, T defaultValue) => GetValue(this, index, defaultValue);
		public static string GetValue(IfcNode node, int index) => GetValue<string>(node, index, null);
		public string GetValue(int index) => GetValue(this, index);
		public static T GetValue<T>(IfcNode node, int index) => GetValue(node, index, default(T));
		public T GetValue<T>(int index) => GetValue(this, index, default(T));

		public static string GetOptionalValue(IfcNode node, int index, string defaultValue = null) => GetValue(node, index, defaultValue);
		public string GetOptionalValue(int index, string defaultValue = null) => GetValue(this, index, defaultValue);
		public static T GetOptionalValue<T>(IfcNode node, int index, T defaultValue) => GetValue(node, index, defaultValue);
		public T GetOptionalValue<T>(int index, T defaultValue) => GetValue(this, index, defaultValue);
		public static T GetOptionalValue<T>(IfcNode node, int index) => GetValue(node, index, default(T));
		public T GetOptionalValue<T>(int index) => GetValue(this, index, default(T));

		public static string GetOptionalString(IfcNode node, int index) => GetValue<string>(node, index, null);
		public string GetOptionalString(int index) => GetOptionalString(this, index);

		public static double GetDouble(IfcNode node, int index, double defaultValue = 0) => GetValue(node, index, defaultValue);
		public double GetDouble(int index, double defaultValue = 0) => GetDouble(this, index, defaultValue);

		public static double? GetOptionalDouble(IfcNode node, int index) => GetValue<double?>(node, index, null);
		public double? GetOptionalDouble(int index) => GetOptionalDouble(this, index);

		public static float GetFloat(IfcNode node, int index, float defaultValue = 0) => GetValue(node, index, defaultValue);
		public float GetFloat(int index, float defaultValue = 0) => GetFloat(this, index, defaultValue);

		public static int GetInt(IfcNode node, int index, int defaultValue = 0) => GetValue(node, index, defaultValue);
		public int GetInt(int index, int defaultValue = 0) => GetInt(this, index, defaultValue);

		public static int? GetOptionalInt(IfcNode node, int index) => GetValue<int?>(node, index, null);
		public int? GetOptionalInt(int index) => GetOptionalInt(this, index);
		public static int GetOptionalInt(IfcNode node, int index, int defaultValue) => GetValue(node, index, defaultValue);
		public int GetOptionalInt(int index, int defaultValue) => GetOptionalInt(this, index, defaultValue);

		public static bool? GetOptionalBool(IfcNode node, int index) => GetValue<bool?>(node, index, null);
		public bool? GetOptionalBool(int index) => GetOptionalBool(this, index);

		/// <summary>A GlobalId attribute: the 22-character text decoded; Guid.Empty when absent.</summary>
		public static Guid GetGuid(IfcNode node, int index) => GetValue(node, index, Guid.Empty);

		/// <summary>An enumeration attribute (.NAME.) as the enum's number; -1 when absent or unknown.</summary>
		public static sbyte GetEnum<T>(IfcNode node, int index = 0) where T : struct => GetOptionalEnum<T>(node, index) ?? -1;
		public sbyte GetEnum<T>(int index) where T : struct => GetEnum<T>(this, index);

		public static sbyte? GetOptionalEnum<T>(IfcNode node, int index) where T : struct
		{
			var text = PlainValue(Attribute(node, index)) as string;
			if (text == null || !Enum.TryParse(text, true, out T value)) return null;
			return System.Convert.ToSByte(value, CultureInfo.InvariantCulture);
		}
		public sbyte? GetOptionalEnum<T>(int index) where T : struct => GetOptionalEnum<T>(this, index);

		/// <summary>The members of a list attribute, or null when the attribute is unset.</summary>
		static INode[] ListMembers(IfcNode node, int index)
		{
			var attribute = Resolve(Attribute(node, index));
			if (attribute == null || attribute is IfcNull) return null;
			return attribute is IfcDataGroup group ? group.Nodes : new[] { attribute };
		}

		static T[] PlainList<T>(IfcNode node, int index) => ListMembers(node, index)?.Select(n => Convert(PlainValue(n), default(T))).ToArray();

		public static double[] GetDoubleList(IfcNode node, int index) => PlainList<double>(node, index) ?? new double[0];
		public double[] GetDoubleList(int index) => GetDoubleList(this, index);
		public static double[] GetOptionalDoubleList(IfcNode node, int index) => PlainList<double>(node, index);
		public double[] GetOptionalDoubleList(int index) => GetOptionalDoubleList(this, index);

		public static int[] GetIntList(IfcNode node, int index) => PlainList<int>(node, index) ?? new int[0];
		public int[] GetIntList(int index) => GetIntList(this, index);
		public static int[] GetOptionalIntList(IfcNode node, int index) => PlainList<int>(node, index);
		public int[] GetOptionalIntList(int index) => GetOptionalIntList(this, index);

		public static string[] GetStringList(IfcNode node, int index) => PlainList<string>(node, index) ?? new string[0];
		public string[] GetStringList(int index) => GetStringList(this, index);
		public static string[] GetOptionalStringList(IfcNode node, int index) => PlainList<string>(node, index);
		public string[] GetOptionalStringList(int index) => GetOptionalStringList(this, index);

		static T Member<T>(INode n)
		{
			var resolved = Resolve(n);
			if (resolved is T t) return t;
			return typeof(IfcNode).IsAssignableFrom(typeof(T)) || typeof(T).IsInterface ? default(T) : Convert(PlainValue(resolved), default(T));
		}

		/// <summary>A list attribute's members as T; an empty array when unset, or null when it isn't <paramref name="required"/>.</summary>
		public static T[] GetList<T>(IfcNode node, int index, bool required = true)
		{
			var members = ListMembers(node, index);
			if (members == null) return required ? new T[0] : null;
			return members.Select(Member<T>).ToArray();
		}
		public T[] GetList<T>(int index, bool required = true) => GetList<T>(this, index, required);

		/// <summary>A list-of-lists attribute (such as point or index lists) as T[][].</summary>
		public static T[][] GetJaggedArray<T>(IfcNode node, int index, bool required = true)
		{
			var members = ListMembers(node, index);
			if (members == null) return required ? new T[0][] : null;
			return members.Select(row => Resolve(row) is IfcDataGroup g ? g.Nodes.Select(Member<T>).ToArray() : new[] { Member<T>(row) }).ToArray();
		}
		public T[][] GetJaggedArray<T>(int index, bool required = true) => GetJaggedArray<T>(this, index, required);

		#endregion

		#region Child access

		/// <summary>The children with lists flattened and references followed.</summary>
		public IEnumerable<T> FlatChilds<T>()
		{
			foreach (var child in Nodes)
			{
				if (child is IfcDataGroup group)
				{
					foreach (var member in group.FlatChilds<T>())
						yield return member;
				}
				else if (child is T t)
					yield return t;
				else if (Resolve(child) is T target)
					yield return target;
			}
		}

		/// <summary>The children (lists flattened, references followed) that are of <paramref name="type"/>.</summary>
		public IEnumerable<IfcNode> FlatChildsDynamic(Type type) => FlatChilds<IfcNode>().Concat(ChildsAsStored().OfType<IfcReference>().Select(r => r.Ref)).Where(type.IsInstanceOfType).Distinct();

		public static T GetChild<T>(IfcNode node) => node.FlatChilds<T>().FirstOrDefault();
		public T GetChild<T>() => GetChild<T>(this);
		/// <summary>The <paramref name="index"/>-th child of type T (0 the first), as in FlatChilds.</summary>
		public static T GetChild<T>(IfcNode node, int index) => node.FlatChilds<T>().Skip(index).FirstOrDefault();
		public T GetChild<T>(int index) => GetChild<T>(this, index);

		public static T GetOptionalChild<T>(IfcNode node) => GetChild<T>(node);
		public T GetOptionalChild<T>() => GetChild<T>(this);

		public static T[] GetChilds<T>(IfcNode node) => node.FlatChilds<T>().ToArray();
		public T[] GetChilds<T>() => GetChilds<T>(this);

		public static T[] GetOptionalChilds<T>(IfcNode node) => GetChilds<T>(node);
		public T[] GetOptionalChilds<T>() => GetChilds<T>(this);

		/// <summary>The targets of the children that are references (not owned children), lists flattened.</summary>
		public static T[] GetReferenceChilds<T>(IfcNode node) => node.ChildsAsStored().OfType<IfcReference>().Select(r => r.Ref).OfType<T>().ToArray();
		public T[] GetReferenceChilds<T>() => GetReferenceChilds<T>(this);
		public static T GetReferenceChild<T>(IfcNode node) => GetReferenceChilds<T>(node).FirstOrDefault();
		public T GetReferenceChild<T>() => GetReferenceChild<T>(this);

		IEnumerable<INode> ChildsAsStored() => Nodes.SelectMany(n => n is IfcDataGroup g ? g.ChildsAsStored() : new[] { n });

		/// <summary>The children (owned nodes or references, lists flattened) that stand for a T, to keep when compressing.</summary>
		public IfcNode[] ChildsForCompression<T>() => ChildsAsStored().Where(n => Resolve(n) is T).OfType<IfcNode>().ToArray();

		#endregion

		#region Compression

		[ThreadStatic] static IfcNode assigning;
		[ThreadStatic] static Dictionary<IfcNode, INode[]> pendingCompression;

		static bool IsPlainValue(INode n)
		{
			var type = n.GetType();
			if (type == typeof(IfcText) || type == typeof(IfcReal) || type == typeof(IfcInteger) || type == typeof(IfcBoolean)
				|| type == typeof(IfcEnumText) || type == typeof(IfcNull) || type == typeof(IfcBinary) || type == typeof(IfcLogical))
				return true;
			return type == typeof(IfcDataGroup) && ((IfcNode)n).Nodes.All(IsPlainValue);
		}

		/// <summary>
		/// Drops the attribute values that AssignAttributes has copied into fields, or keeps only <paramref name="keep"/>.
		/// While the dispatcher assigns this node the drop waits until its AssignAttributes (and its bases') is done,
		/// so that every level reads the attributes by their original index.
		/// </summary>
		public static void CompressSubNodes(IfcNode node, INode[] keep = null, bool flattenLists = false)
		{
			if (node == assigning && pendingCompression != null)
			{
				if (keep != null || !pendingCompression.ContainsKey(node))
					pendingCompression[node] = keep ?? (flattenLists ? node.ChildsAsStored().ToArray() : null);
				return;
			}
			node.Compress(keep, flattenLists);
		}

		public void CompressSubNodes() => CompressSubNodes(this);

		/// <summary>Keeps only <paramref name="keep"/> as children.</summary>
		public void CompressSubNodes(IEnumerable<INode> keep) => CompressSubNodes(this, keep.ToArray());

		/// <summary>Compresses and, when <paramref name="flattenLists"/>, lifts list members to be direct children.</summary>
		public void CompressSubNodes(bool flattenLists, bool keepReferences) => CompressSubNodes(this, null, flattenLists);

		void Compress(INode[] keep, bool flattenLists)
		{
			if (this is IfcSelect) return;
			var source = keep ?? (flattenLists ? ChildsAsStored() : Nodes);
			Nodes = source.Where(n => n != null && !IsPlainValue(n)).ToArray();
		}

		/// <summary>
		/// Assigns the attributes of <paramref name="node"/> and of the nodes it owns (those first, so that typed
		/// values hold their value when the owner reads them), then compresses them.
		/// </summary>
		public static void AssignAttributes(IfcNode node, IfcNode parent, AssignContext context)
		{
			if (node == null) return;
			foreach (var child in node.Nodes.OfType<IfcNode>().ToArray())
			{
				if (!(child is IfcReference))
					AssignAttributes(child, node, context);
			}

			var outerAssigning = assigning;
			var outerPending = pendingCompression;
			assigning = node;
			pendingCompression = new Dictionary<IfcNode, INode[]>();
			try
			{
				node.AssignAttributes(parent, context, true);
				if (pendingCompression.TryGetValue(node, out var keep))
					node.Compress(keep, false);
			}
			finally
			{
				assigning = outerAssigning;
				pendingCompression = outerPending;
			}
		}

		#endregion

		#region Arrangement

		/// <summary>Notes a node whose shared children may be attached to it when the shared section is arranged.</summary>
		public static void ArrangeNode(IfcNode node, AssignContext context) => context.ArrangeNodes.Add(node);

		/// <summary>
		/// Moves the shared nodes that a noted node refers to, and that accept it as a parent, from the shared
		/// section to that node, in place of the reference.
		/// </summary>
		public static void ArrangeNodes(IfcNode section, AssignContext context)
		{
			var shared = new HashSet<INode>(section.Nodes);
			var moved = new HashSet<INode>();
			foreach (var node in context.ArrangeNodes.Distinct())
			{
				var nodes = node.Nodes;
				for (int i = 0; i < nodes.Length; i++)
				{
					if (nodes[i] is IfcReference r && !(r is IfcLineNumberReference) && r.Ref != null && shared.Contains(r.Ref)
						&& IsValidParent(r.Ref.ParentTypes, node) && moved.Add(r.Ref))
						nodes[i] = r.Ref;
				}
				node.Nodes = nodes;
			}
			if (moved.Count > 0)
				section.Nodes = section.Nodes.Where(n => !moved.Contains(n)).ToArray();
		}

		/// <summary>True when <paramref name="node"/> accepts <paramref name="parent"/> as its parent.</summary>
		public static bool IsValidParent(IfcNode node, IfcNode parent) => node != null && parent != null && IsValidParent(node.ParentTypes, parent);

		/// <summary>True when <paramref name="node"/> is one of <paramref name="parentTypes"/>.</summary>
		public static bool IsValidParent(Type[] parentTypes, IfcNode node) => node != null && parentTypes != null && parentTypes.Any(t => t.IsInstanceOfType(node));

		#endregion

		#region Archive references

		/// <summary>A reference read from an archive before the node it names (by IDNumber) was read.</summary>
		public class NodeReference
		{
			public int IdNumber;
			public IfcReference Node;
			public PropertyInfo Property;
		}

		public static bool SolveIfcReference(Archive ar, NodeReference reference)
		{
			if (ar.referenceLookUp == null || !ar.referenceLookUp.TryGetValue(reference.IdNumber, out var target))
				return false;
			reference.Property.SetValue(reference.Node, target, null);
			return true;
		}

		public static void AddReference(Archive ar, NodeReference reference)
		{
			if (ar.referencesToSolve == null)
				ar.referencesToSolve = new List<NodeReference>();
			ar.referencesToSolve.Add(reference);
		}

		public static void SolveIfcReferences(Archive ar)
		{
			foreach (var reference in ar.referencesToSolve)
				SolveIfcReference(ar, reference);
		}

		#endregion

		#region Types and names

		static readonly Dictionary<gs, string[]> schemaNamespaces = new Dictionary<gs, string[]>
		{
			{ gs.IFC2X3, new[] { "MiviVan.IFC2x3", "MiviVan" } },
			{ gs.IFC4, new[] { "MiviVan.IFC4", "MiviVan" } },
			{ gs.IFC4X1, new[] { "MiviVan.IFC4", "MiviVan" } },
			{ gs.IFC4X2, new[] { "MiviVan.IFC4", "MiviVan" } },
			{ gs.IFC4x3_RC1, new[] { "MiviVan.IFC4x3rc2", "MiviVan.IFC4", "MiviVan" } },
			{ gs.IFC4x3_RC2, new[] { "MiviVan.IFC4x3rc2", "MiviVan.IFC4", "MiviVan" } },
			{ gs.IFC4x3_RC2Update, new[] { "MiviVan.IFC4x3rc2", "MiviVan.IFC4", "MiviVan" } },
			{ gs.IFC4x3_RC3, new[] { "MiviVan.IFC4x3rc3", "MiviVan.IFC4x3rc2", "MiviVan.IFC4", "MiviVan" } },
			{ gs.IFC4x3_RC4, new[] { "MiviVan.IFC4x3rc3", "MiviVan.IFC4x3rc2", "MiviVan.IFC4", "MiviVan" } },
		};

		static gs SchemaOfType(Type type)
		{
			switch (type.Namespace)
			{
				case "MiviVan.IFC2x3": return gs.IFC2X3;
				case "MiviVan.IFC4": return gs.IFC4;
				case "MiviVan.IFC4x3rc2": return gs.IFC4x3_RC2;
				case "MiviVan.IFC4x3rc3": return gs.IFC4x3_RC3;
				default: return gs.Unknown;
			}
		}

		static string DeclaredTypeName(Type type)
		{
			var field = type.GetField("TypeName", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
			return field != null && field.IsLiteral ? (string)field.GetRawConstantValue() : null;
		}

		/// <summary>
		/// Builds the lookups from class name (IfcWall) and from STEP name (IFCWALL) to the IfcNode classes of
		/// every schema; a class's STEP name is its TypeName constant, else its name in capitals.
		/// </summary>
		internal static Dictionary<string, List<SchemaAndType>> CreateTypeToNameDictionaries(out Dictionary<string, List<SchemaAndType>> ifcTYPENAMEToTypes)
		{
			var byClass = new Dictionary<string, List<SchemaAndType>>(StringComparer.OrdinalIgnoreCase);
			var byIfcName = new Dictionary<string, List<SchemaAndType>>(StringComparer.OrdinalIgnoreCase);
			foreach (var type in ClassInfo.GetAssemblyTypes().Where(t => typeof(IfcNode).IsAssignableFrom(t) && t.Namespace != null && t.Namespace.StartsWith("MiviVan")))
			{
				var entry = new SchemaAndType { Schema = SchemaOfType(type), Type = type };
				Add(byClass, type.Name, entry);
				Add(byIfcName, (DeclaredTypeName(type) ?? type.Name).ToUpperInvariant(), entry);
			}
			ifcTYPENAMEToTypes = byIfcName;
			return byClass;

			void Add(Dictionary<string, List<SchemaAndType>> dictionary, string key, SchemaAndType entry)
			{
				if (!dictionary.TryGetValue(key, out var list))
					dictionary[key] = list = new List<SchemaAndType>();
				list.Add(entry);
			}
		}

		/// <summary>
		/// The class for an IFC type name in a schema: the STEP name (IFCWALL) or, with <paramref name="byClassName"/>,
		/// also the class name (IfcWall); the schema's own namespace first, then those it builds on. Abstract classes
		/// only when <paramref name="allowAbstract"/>. Null when the schema has no such class.
		/// </summary>
		public static Type TypeByName(string name, gs schema, bool byClassName = false, bool allowAbstract = true)
		{
			if (string.IsNullOrEmpty(name)) return null;
			var candidates = new List<SchemaAndType>();
			if (ClassLookups.ifcTYPENAMEToTypes.TryGetValue(name, out var byIfcName)) candidates.AddRange(byIfcName);
			if (byClassName && ClassLookups.classNameToTypes.TryGetValue(name, out var byClass)) candidates.AddRange(byClass);
			candidates = candidates.Where(c => allowAbstract || !c.Type.IsAbstract).ToList();

			if (!schemaNamespaces.TryGetValue(schema, out var namespaces))
				return candidates.Select(c => c.Type).FirstOrDefault();
			foreach (var ns in namespaces)
			{
				var match = candidates.FirstOrDefault(c => c.Type.Namespace == ns);
				if (match.Type != null) return match.Type;
			}
			return null;
		}

		#endregion

		#region Entity properties

		static readonly Dictionary<(Type, gs), PropertyInfo[]> entityProperties = new Dictionary<(Type, gs), PropertyInfo[]>();

		static PropertyInfo[] EntityProperties(Type type, gs schema)
		{
			lock (entityProperties)
			{
				if (entityProperties.TryGetValue((type, schema), out var found)) return found;
				var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
					.Select(p => (property: p, attribute: (ApexResourceAttribute)p.GetCustomAttributes(typeof(ApexResourceAttribute), true).FirstOrDefault()))
					.Where(pa => pa.attribute != null && pa.attribute.IsIFCAttribute(schema))
					.GroupBy(pa => pa.property.Name).Select(g => g.First())
					.OrderBy(pa => pa.attribute.ID)
					.Select(pa => pa.property).ToArray();
				return entityProperties[(type, schema)] = properties;
			}
		}

		/// <summary>The properties that stand for this entity's STEP attributes, in the file's attribute order.</summary>
		public PropertyInfo[] GetEntityProperties() => EntityProperties(GetType(), Schema);
		public static PropertyInfo[] GetEntityProperties(Type type, gs schema) => EntityProperties(type, schema);

		/// <summary>The property of that name (found with <paramref name="flags"/>) that is an IFC attribute in this node's schema, or null.</summary>
		public PropertyInfo IFCPropertyFromType(string propertyName, BindingFlags flags)
		{
			var schema = Schema;
			return GetType().GetProperties(flags).FirstOrDefault(p => p.Name == propertyName
				&& p.GetCustomAttributes(typeof(ApexResourceAttribute), true).Cast<ApexResourceAttribute>().Any(a => a.IsIFCAttribute(schema)));
		}

		/// <summary>
		/// Checks that a class's IFC attribute properties can all be read on a new instance; with <paramref name="report"/>
		/// the failures are written to the console. True when there are failures.
		/// </summary>
		public static bool ExamineEntityProperties(Type type, bool report, gs schema)
		{
			if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return false;
			var instance = Activator.CreateInstance(type);
			bool failed = false;
			foreach (var property in EntityProperties(type, schema))
			{
				try { property.GetValue(instance, null); }
				catch (Exception e)
				{
					failed = true;
					if (report) Console.WriteLine($"{type.Name}.{property.Name}: {e.InnerException?.Message ?? e.Message}");
				}
			}
			return failed;
		}

		#endregion

		#region GlobalId

		const string GuidChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";

		/// <summary>The file format's 22-character form of a GUID: its 128 bits, most significant first, 2 bits then 21 x 6 bits.</summary>
		public static string EncodeGuid(in Guid guid)
		{
			var value = BigInteger.Parse("0" + guid.ToString("N"), NumberStyles.HexNumber);
			var chars = new char[22];
			for (int i = 21; i >= 0; i--)
			{
				chars[i] = GuidChars[(int)(value & 63)];
				value >>= 6;
			}
			return new string(chars);
		}

		public static Guid DecodeIfcGuid(string encoded)
		{
			if (encoded == null || encoded.Length != 22) return Guid.Empty;
			BigInteger value = 0;
			foreach (var c in encoded)
			{
				int digit = GuidChars.IndexOf(c);
				if (digit < 0) return Guid.Empty;
				value = (value << 6) | digit;
			}
			var hex = value.ToString("x32");
			return new Guid(hex.Substring(hex.Length - 32));
		}

		#endregion

		#region Curve points

		/// <summary>
		/// Drops the points at the front of next that lie within tolerance of the last point
		/// collected so far, so the joint of two curve segments is not repeated.
		/// </summary>
		internal static void CleanUpPoints(double tolerance, List<WideVector2> soFar, List<WideVector2> next)
		{
			while (soFar.Count > 0 && next.Count > 0 && soFar[soFar.Count - 1].Distance(next[0]) <= tolerance)
				next.RemoveAt(0);
		}

		internal static void CleanUpPoints(double tolerance, List<WideVector3> soFar, List<WideVector3> next)
		{
			while (soFar.Count > 0 && next.Count > 0 && soFar[soFar.Count - 1].Distance(next[0]) <= tolerance)
				next.RemoveAt(0);
		}

		#endregion
	}
}

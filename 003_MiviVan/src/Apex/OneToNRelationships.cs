/*
 * Keeps a one-to-many map in which a key holds a single value directly and switches to a List only
 * when a second value arrives; both readers accept either form. Two Node subclasses here only fix
 * MeshyNode.
 */
using System.Collections.Generic;
using MiviVan;
using MiviVan.Api;

namespace Apex
{
	public class NonMeshyNode : Node
	{
		public override bool MeshyNode { get { return false; } }
	}

	public class MeshNode : Node
	{
		public override bool MeshyNode { get { return true; } }
	}

	public class OneToNRelationships<KeyType,ValType> where ValType : class
	{
		private Dictionary<KeyType,object> lookup;

		public OneToNRelationships ()
		{
			lookup = new Dictionary<KeyType, object> ();
		}

		public void Clear ()
		{
			lookup.Clear ();
		}

		/// <summary>
		/// Yields every stored value across all keys, in dictionary order.
		/// </summary>
		public IEnumerable<ValType> RelatedToAny ()
		{
			foreach (var pair in lookup) {
				var related = pair.Value;
				var val = related as ValType;
				if (val != null) {
					yield return val;
				}

				var vals = related as List<ValType>;
				if (vals != null) {
					foreach (var v in vals) {
						yield return v;
					}
				}

			}
		}

		public IEnumerable<ValType> RelatedTo (KeyType key)
		{
			object related;
			if (!lookup.TryGetValue (key, out related))
				yield break;

			var val = related as ValType;
			if (val != null) {
				yield return val;
			}
			var vals = related as List<ValType>;
			if (vals != null) {
				foreach (var v in vals) {
					yield return v;
				}
			}

		}

		/// <summary>
		/// The first value is stored bare, the second replaces it with a two-item list, and later
		/// ones append. Duplicates are kept.
		/// </summary>
		public void Add (KeyType relating, ValType related)
		{
		object oldRelated;
		if (!lookup.TryGetValue (relating, out oldRelated)) {
			lookup[relating] = related;
			return;
		}

		var val = oldRelated as ValType;
		if (val!=null) {
			// Promote from single to list
			lookup [relating] = new List<ValType> () { val, related };
			return;
		}

		var vals = oldRelated as List<ValType>;
		vals.Add (related);
	}
}
}

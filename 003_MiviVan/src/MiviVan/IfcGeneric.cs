using System;
using Apex;

namespace MiviVan
{
	/// <summary> Class IfcGeneric.</summary>
	/// <resource classIndex='0'/>
	[ApexResource(ClassID.IfcGeneric)]
	public class IfcGeneric : IfcNonFileNode
	{
		/// <summary>
		/// Record type name from the file, kept so an unrecognised record can be shown and written
		/// back unchanged.
		/// </summary>
		private string type;

		// properties

		///<summary>For a generic node, the type name used to create it in the file.</summary>
		public string Type { get { return type; } }


		// methods

		/// <summary> Initializes a new instance of the class without initializing attributes.</summary>
		public IfcGeneric()
		{
		}

		/// <summary> Initializes a new instance of the class, assigning all the attributes.</summary>
		public IfcGeneric(string type)
		{
			this.type = type;
		}

		internal override IfcNode Clone()
		{
			// The copy keeps the type name, which the parameterless constructor would leave unset.
			IfcNode copy = new IfcGeneric(type);
			CloneNodes(this, copy);
			return copy;
		}

		// persistence

		/// <summary> Save this node.</summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Written after the base data; the read and write order must stay the same for
			// archives to load.
			ar.Serialize(ref type);
		}

		/// <summary>Return string representation of this node.</summary>
		public override string ToString()
		{
			// Returns null when the node was built with the parameterless constructor and not yet
			// loaded.
			return type;
		}

		/// <summary>
		/// Determines into which bucket this type of file node falls on open.
		/// Especially important for products, which must fall into the right place to allow
		/// for relationships to be correctly established.
		/// </summary>
		internal override Bucket Bucket { get { return Bucket.Generics; } }
	}
}

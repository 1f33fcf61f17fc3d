using System;
using System.Linq.Expressions;
using Apex;

namespace MiviVan
{
	/// <summary>
	/// A representation of a null value in the IFC STEP model.
	/// Valid for any attribute or select item that is optional.
	/// </summary>
	[ApexResource(ClassID.IfcNull)]
	public class IfcNull : IfcDefinedType
	{
		/// <summary>
		/// Zero or below means no base type; a positive value is the class id of the type the null
		/// stands for.
		/// </summary>
		private int classID;

		/// <summary>
		/// The type the null value stands for, if any.
		/// </summary>
		public Type BaseType
		{
			get { return HasBaseType() ? Archive.GetTypeFromDictionary(classID) : null; }
			// Stores only the class id, so the type is looked up again through the archive
			// dictionary on every read.
			set { classID = ClassInfo.GetClassInfo(value).CLSID; }
		}

		/// <summary>
		/// True when the null value has a type assigned.
		/// </summary>
		public bool HasBaseType() => classID > 0;

		/// <inheritdoc/>
		public override string ToString() => HasBaseType() ? BaseType.Name + "=Null" : "(Null)";

		/// <summary>
		/// Assign the type to a null attribute, or return the referent of a reference.
		/// </summary>
		public static INode SetOptionalValueAsNull<T>(IfcNode node, int index)
		{
			var nodes = node.Nodes;
			if (index >= nodes.Length)
				return null;

			// A reference is handed back as its referent, while any other node, including a typed
			// null, is returned as it stands.
			var current = nodes[index];
			// Type a null attribute
			if (current is IfcNull IFCnull)
				IFCnull.BaseType = typeof(T);
			// Or resolve a reference
			if (current is IfcReference reference)
				return reference.Ref;

			return nodes[index];
		}


		/// <inheritdoc/>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The class id is written after the base fields, so readers must take them in the same
			// order.
			ar.Serialize(ref classID);
		}
	}
}

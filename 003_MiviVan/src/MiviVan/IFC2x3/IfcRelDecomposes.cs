using System.Linq;

namespace MiviVan.IFC2x3 {
	/// <summary>
	/// Abstract superclass that represents an aggregation relationship between components of a decomposition of an object.
	/// </summary>
	/// <remarks>
	/// At the point where an element has an IfcRelDecomposes relationship, then the objects that are subject to the relationship generally lose a sense of independence. For example, IfcRelVoidsElement  indicates that a feature element is subtracted from its base element. IfcRelAggregates indicates that one or more objects are considered a part of a larger whole, generally losing independence of properties and identity.
	/// 
	/// HISTORY New entity in IFC Release 1.0
	/// 
	/// Formal Propositions:
	/// 
	/// 1. The owner history used for either of the related objects should not be older than the owner history used for the relating object. I.e. when a new relationship is established between an already existing object (object 1) and a newly created object (object 2), the owner history of the relationship should not be older than the owner history of object 1.
	/// </remarks>
	public abstract class IfcRelDecomposes : IfcRelationship {
		/// <summary>
		/// When this relationship is identified within a session, this is the Apex-object on the relating side of the relationship, i.e. having the decomposition.
		/// </summary>
		[Apex.ApexResource(310)]
		public IfcObjectDefinition RelatingObject {
			get {
				// Reads the first reference child; RelatedObjects relies on this being element 0
				// of the same list.
				return GetReferenceChild<IfcObjectDefinition>();
			}
		}

		/// <summary>
		/// When this relationship is identified within a session, this is the Apex-object on the related side of the relationship, i.e. being part of the decomposition.
		/// </summary>
		[Apex.ApexResource(311)]
		public IfcObjectDefinition[] RelatedObjects {
			get {
				// The first reference child is the relating object, so it is skipped here; with no
				// children this yields an empty array.
				return GetReferenceChilds<IfcObjectDefinition>().Skip(1).ToArray();
			}
		}

		public override string ToString() {
			// Concatenation tolerates a null RelatingObject, which then prints as nothing after
			// "for".
			return (base.ToString() + " for " + RelatingObject);
		}
	}
}

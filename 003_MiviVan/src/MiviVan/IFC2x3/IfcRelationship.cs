namespace MiviVan.IFC2x3 {
	/// <summary>
	/// A relationship represents a semantic link that exists for some purpose between two or more object instances, or between an object instance and a type declaration. The type of the relationship is defined by the specialization of the IfcRelationship entity, e.g. a decomposition relationship.
	/// </summary>
	/// <remarks>
	/// Please note, the supertype IfcRelationship may be used for user defined relationships that are not defined within the IFC model. Using the supertype for intended relationships is not appropriate since no mutual understanding exists then for the resulting exchange, i.e. the meaning of the relationship is not exchanged. In that case a custom relationship class should be defined as a subclass of IfcRelationship (i.e. select “User Specified Class” within IFC exchange file initiation).
	/// If implementers are using types mapped from ActiveX interfaces e.g. IfcRelAssociatesApproval, these are not subclassed from IfcRelationship but from IfcRelAssociates.
	/// 
	/// Unless otherwise specified within the relationship, related objects are understood to have an independent life span from the relationship itself.
	/// 
	/// HISTORY: New entity in Release IFC1.0; no change in Release IFC2.0.
	/// 
	/// Formal Propositions:
	/// 
	/// 3. The related object and the relating object should not be the same object.
	/// </remarks>
	public abstract class IfcRelationship : IfcRoot, IIfcRelationship {
		/// <summary>
		/// Every relationship subclass inherits the Relations bucket unless it overrides this.
		/// </summary>
		internal override Bucket Bucket => Bucket.Relations;
	}
}

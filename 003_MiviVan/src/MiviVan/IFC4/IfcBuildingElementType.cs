namespace MiviVan.IFC4
{
	using Apex;

	#region IfcBuildingElementType
	/// <summary>
	/// 
	/// A building element type comprises all those attributes which are common to a specific building element type or style and which are 
	/// not already defined for building element type. It is common to all occurrences of the type and defines physical characteristics, 
	/// such as dimensions, structural characteristics, acoustic characteristics, thermal characteristics, cost, etc.
	/// 
	/// If an IfcRelDefinesByType relationship instantiates the IfcBuildingTypeElement then all represented occurrences take the 
	/// PredefinedType attribute value from the IfcBuildingTypeElement object.
	/// </summary>
	public abstract class IfcBuildingElementType : IfcElementType, IBuildingComponentsDomain
	{
		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// This abstract class adds no attribute of its own and does not compress. Concrete
			// subclasses compress once after reading their own fields.
			base.AssignAttributes(parent, context, false);
		}
	}
	#endregion
}

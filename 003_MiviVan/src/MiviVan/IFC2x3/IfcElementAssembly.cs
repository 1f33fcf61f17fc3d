/*
 * Adds AssemblyPlace and PredefinedType to IfcElement. Both are enums narrowed to sbyte.
 * AssemblyPlace is nullable because it is optional, so its absence is kept through parsing and
 * archiving.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCELEMENTASSEMBLY
	[ApexResource(ClassID.IfcElementAssembly)]
	public class IfcElementAssembly : IfcElement
	{
		// CONSTANTS
		public new const string TypeName = @"IFCELEMENTASSEMBLY";

		// ATTRIBUTES
		private sbyte? assemblyPlace;
		private sbyte predefinedType;

		#region Properties
		/// <summary>ATTRIBUTE 9: AssemblyPlace: IfcAssemblyPlaceEnum?*/p</summary>
		[ApexResource(340)]
		public IfcAssemblyPlaceEnum? AssemblyPlace { get => assemblyPlace.HasValue ? ((IfcAssemblyPlaceEnum?)assemblyPlace.Value) : null; }

		/// <summary>ATTRIBUTE 10: PredefinedType: IfcElementAssemblyTypeEnum</summary>
		[ApexResource(341)]
		public IfcElementAssemblyTypeEnum PredefinedType { get { return (IfcElementAssemblyTypeEnum)predefinedType; } }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Optional, at zero-based index 8 (ATTRIBUTE 9). A missing value stays null and the
			// property returns null.
			assemblyPlace = GetOptionalEnum<IfcAssemblyPlaceEnum>(8);
			// Required, at index 9 (ATTRIBUTE 10), and read through GetEnum into a plain sbyte.
			predefinedType = GetEnum<IfcElementAssemblyTypeEnum>(9);
			if (compress) CompressSubNodes();
		}
		/// <summary>
		/// Archive order is assemblyPlace then predefinedType after the base data, matching the
		/// read order.
		/// </summary>
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref assemblyPlace); ar.Serialize(ref predefinedType); }
		#endregion
	}
}

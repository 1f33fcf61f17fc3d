namespace MiviVan.IFC4
{
	using System;
	using System.Collections.Generic;
	using Apex;

	#region IfcBuildingSystem
	/// <summary>
	/// 
	/// Building system indicates a the combination of materials and building elements aggregated to compose a building. 
	/// 
	/// A system may contain components, which themselves are systems, as well as other building elements.
	/// </summary>
	[ApexResource(ClassID.IfcBuildingSystem4)]
	public class IfcBuildingSystem : IfcSystem, IBuildingElementsDomain
	{
		public const string TypeName = "IFCBUILDINGSYSTEM";

		sbyte? predefinedType;

		[ApexResource(330)]
		public IfcBuildingSystemTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType == null)
					return null;
				return (IfcBuildingSystemTypeEnum)predefinedType.GetValueOrDefault();
			}
		}

		string longName;

		[ApexResource(331)]
		public string LongName
		{
			get
			{
				return longName;
			}
		}
		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Index 5 follows the inherited system attributes.
			predefinedType = GetOptionalEnum<IfcBuildingSystemTypeEnum>(5); 

			// Unlike the other long names here, this one is read with GetOptionalString rather
			// than GetOptionalValue with an empty fallback.
			longName = GetOptionalString(6); 

			if (compress)
				CompressSubNodes();
		}

		/// <summary>
		/// Implements the serialization of this object to and from a data stream.
		/// </summary>
		/// <param name="ar">The <see cref="Archive"/> that specifies the serialization context.</param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);

			// Archives below version 35 have no long name after the predefined type. Reading it
			// there would consume bytes of the next object, so the field stays null for such
			// archives.
			if (ar.Version >= ApexVersion.V35)
				ar.Serialize(ref longName);
		}
	}
	#endregion
}

namespace MiviVan.IFC4
{
	using System;
	using System.Collections.Generic;
	using Apex;

	#region IfcCivilElement
	/// <summary>
	/// 
	/// Civil element refers to specific infrastructural structures including bridges, roads, and railways. The IfcCivilElement is an 
	/// abstract attribution type, that represents a building element within the scope of this IFC model.
	/// </summary>
	[ApexResource(ClassID.IfcCivilElement4)]
	public class IfcCivilElement : IfcElement
	{
		public const string TypeName = "IFCCIVILELEMENT";

		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// This class has no attribute of its own, so it only finishes the compress step the
			// base was told to skip.
			base.AssignAttributes(parent, context, false);
			if (compress)
				CompressSubNodes();
		}
	}
	#endregion

	#region IfcCivilElementType
	/// <summary>
	/// 
	/// IfcCivilElementType defines the commonly shared properties and attributes of IfcCivilElement occurrences. If such a civil element 
	/// type is defined, it shall have a predefined type other than USERDEFINED or NOTDEFINED. The specification of a type provides a 
	/// specific element type defintion, for classification purposes, and any occurrences shal take their type assignments from this domain.
	/// </summary>
	[ApexResource(ClassID.IfcCivilElementType4)]
	public class IfcCivilElementType : IfcElementType
	{
		public const string TypeName = "IFCCIVILELEMENTTYPE";

		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress)
				CompressSubNodes();
		}
	}
	#endregion

	#region IfcDistributionElement
	/// <summary>
	/// 
	/// Shall not be instantiated directly 
	/// 
	/// IfcDistributionElement is an abstract entity and has therefore no properties. No instances of IfcDistributionElement should be 
	/// created.
	/// </summary>
	[ApexResource(ClassID.IfcDistributionElement4)]
	public class IfcDistributionElement : IfcElement
	{
		public const string TypeName = "IFCDISTRIBUTIONELEMENT";

		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress)
				CompressSubNodes();
		}
	}
	#endregion

	#region IfcDistributionElementType
	/// <summary>
	/// 
	/// Shall not be instantiated directly 
	/// 
	/// IfcDistributionElementType is an abstract entity and has therefore no properties. No instances of IfcDistributionElementType should be created.
	/// </summary>
	[ApexResource(ClassID.IfcDistributionElementType4)]
	public class IfcDistributionElementType : IfcElementType
	{
		public const string TypeName = "IFCDISTRIBUTIONELEMENTTYPE";

		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress)
				CompressSubNodes();
		}
	}
	#endregion

	#region IfcDistributionPort
	/// <summary>
	/// 
	/// IfcDistributionPort represent the end point of a distribution segment or an end point of a segment junction. In case of a segment 
	/// junction (like  “T” or “X”) three or four IfcDistributionPort entities are used to describe the connectivity. Distribution ports can 
	/// be connected by an IfcRelConnectsPorts relationship. One distributionport may connect two distribution elements or segments.
	///
	/// The IfcDistributionPortTypeEnum may be associate to the IfcSystem covered by the port. Same as the FlowDirection attirbute.
	/// </summary>
	[ApexResource(ClassID.IfcDistributionPort4)]
	public class IfcDistributionPort : IfcPort
	{
		public const string TypeName = "IFCDISTRIBUTIONPORT";

		/// <summary>
		/// Every enum attribute of the port is optional, so each is kept as a nullable sbyte and
		/// returned as null when absent.
		/// </summary>
		sbyte? flowDirection;

		[ApexResource(340)]
		public IfcFlowDirectionEnum? FlowDirection
		{
			get
			{
				if (flowDirection == null)
					return null;
				return (IfcFlowDirectionEnum)flowDirection.GetValueOrDefault();
			}
		}
		sbyte? predefinedType;

		[ApexResource(341)]
		public IfcDistributionPortTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType == null)
					return null;
				return (IfcDistributionPortTypeEnum)predefinedType.GetValueOrDefault();
			}
		}

		sbyte? systemType;

		[ApexResource(342)]
		public IfcDistributionSystemEnum? SystemType
		{
			get
			{
				if (systemType == null)
					return null;
				return (IfcDistributionSystemEnum)systemType.GetValueOrDefault();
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

			// Indexes 7 to 9 follow the inherited port attributes. Port attributes start lower
			// than element ones.
			flowDirection = GetOptionalEnum<IfcFlowDirectionEnum>(7); 

			predefinedType = GetOptionalEnum<IfcDistributionPortTypeEnum>(8); 

			systemType = GetOptionalEnum<IfcDistributionSystemEnum>(9); 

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
			// Fields are written in index order. Loading depends on this exact sequence.
			ar.Serialize(ref flowDirection);
			ar.Serialize(ref predefinedType);
			ar.Serialize(ref systemType);
		}
	}
	#endregion

	#region IfcDistributionSystem
	/// <summary>
	/// 
	/// Distribution system indicates a system that distribute flow from one or more sources to one or more sinks using distribution 
	/// segments and distribution elements. A distribution system may contain other systems as a part of the aggregation literal.
	/// </summary>
	[ApexResource(ClassID.IfcDistributionSystem4)]
	public class IfcDistributionSystem : IfcSystem
	{
		public const string TypeName = "IFCDISTRIBUTIONSYSTEM";

		string longName;

		[ApexResource(330)]
		public string LongName
		{
			get
			{
				return longName;
			}
		}
		sbyte? predefinedType;

		[ApexResource(331)]
		public IfcDistributionSystemEnum? PredefinedType
		{
			get
			{
				if (predefinedType == null)
					return null;
				return (IfcDistributionSystemEnum)predefinedType.GetValueOrDefault();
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
			 
			// Here the long name is read before the predefined type, matching indexes 5 and 6.
			// Serialize below keeps the same order.
			longName = GetOptionalValue(5, ""); 

			predefinedType = GetOptionalEnum<IfcDistributionSystemEnum>(6); 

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
			// Unlike IfcBuildingSystem, this long name is written with no version check. Every
			// archive carries it.
			ar.Serialize(ref longName);
			ar.Serialize(ref predefinedType);
		}
	}
	#endregion

	#region IfcElementAssembly
	/// <summary>
	/// 
	/// An instance of  IfcElementAssembly represents a functional subassembly constructed of multiple separate building elements, 
	/// such as a precast facade panel.
	/// </summary>
	[ApexResource(ClassID.IfcElementAssembly4)]
	public class IfcElementAssembly : IfcElement
	{
		public const string TypeName = "IFCELEMENTASSEMBLY";

		sbyte? assemblyPlace;

		[ApexResource(350)]
		public IfcAssemblyPlaceEnum? AssemblyPlace
		{
			get
			{
				if (assemblyPlace == null)
					return null;
				return (IfcAssemblyPlaceEnum)assemblyPlace.GetValueOrDefault();
			}
		}

		sbyte? predefinedType;

		[ApexResource(351)]
		public IfcElementAssemblyTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType == null)
					return null;
				return (IfcElementAssemblyTypeEnum)predefinedType.GetValueOrDefault();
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

			// AssemblyPlace at 8 and PredefinedType at 9 are both optional on the occurrence.
			assemblyPlace = GetOptionalEnum<IfcAssemblyPlaceEnum>(8); 

			predefinedType = GetOptionalEnum<IfcElementAssemblyTypeEnum>(9); 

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
			// The write order matches the read order: place first, then type.
			ar.Serialize(ref assemblyPlace);
			ar.Serialize(ref predefinedType);
		}
	}
	#endregion

	#region IfcElementAssemblyType
	/// <summary>
	/// 
	/// Defines the type of an IfcElementAssembly
	/// </summary>
	[ApexResource(ClassID.IfcElementAssemblyType4)]
	public class IfcElementAssemblyType : IfcElementType
	{
		public const string TypeName = "IFCELEMENTASSEMBLYTYPE";

		/// <summary>
		/// The predefined type is required on the type object, so a non-nullable sbyte is used.
		/// </summary>
		sbyte predefinedType;

		[ApexResource(350)]
		public IfcElementAssemblyTypeEnum PredefinedType
		{
			get
			{
				return (IfcElementAssemblyTypeEnum)predefinedType;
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

			// The type's attribute is read at 9, after the inherited type-object attributes.
			predefinedType = GetEnum<IfcElementAssemblyTypeEnum>(9);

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
		}
	}
	#endregion

	#region IfcElementComponent
	/// <summary>
	/// 
	/// Shall not be instantiated directly 
	/// 
	/// IfcElementComponent is an abstract entity and has therefore no properties. No instances of IfcElementComponent should be CREATED.
	/// </summary>
	public abstract class IfcElementComponent : IfcElement, IBuildingComponentsDomain
	{
		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// This is abstract and passes compress false. Concrete subclasses are expected to
			// compress after their own fields.
			base.AssignAttributes(parent, context, false);
		}
	}
	#endregion

	#region IfcElementComponentType
	/// <summary>
	/// 
	/// IfcElementComponentType is an abstract entity and has therefore no properties.
	/// </summary>
	public abstract class IfcElementComponentType : IfcElementType, IBuildingComponentsDomain
	{
		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
	}
	#endregion

	#region IfcExternalSpatialStructureElement
	/// <summary>
	/// 
	/// Shall not be instantiated directly 
	/// 
	/// IfcExternalSpatialElement is an abstract entity and has therefore no properties.
	/// </summary>
	public abstract class IfcExternalSpatialStructureElement : IfcSpatialElement
	{
		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// This adds no field. The call exists only so the compress flag is held back for
			// subclasses.
			base.AssignAttributes(parent, context, false);
		}
	}
	#endregion

	#region IfcFeatureElement
	/// <summary>
	/// 
	/// Element that serves to modify the shape or facilitates the connection of one or more elements.
	/// </summary>
	public abstract class IfcFeatureElement : IfcElement
	{
		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
	}
	#endregion

	#region IfcFurnishingElement
	/// <summary>
	/// 
	/// IfcFurnishingElement defines furniture and other furnishing elements that required placing, positioning and connecting within a 
	/// building infrastructure. Examples for furnishing elements are seats, tables, cupboards, beds, etc.
	/// </summary>
	[ApexResource(ClassID.IfcFurnishingElement4)]
	public class IfcFurnishingElement : IfcElement
	{
		public const string TypeName = "IFCFURNISHINGELEMENT";

		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress)
				CompressSubNodes();
		}
	}
	#endregion

	#region IfcFurnishingElementType
	/// <summary>
	/// 
	/// Defined the type of a furnishing element.
	/// </summary>
	[ApexResource(ClassID.IfcFurnishingElementType4)]
	public class IfcFurnishingElementType : IfcElementType
	{
		public const string TypeName = "IFCFURNISHINGELEMENTTYPE";

		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress)
				CompressSubNodes();
		}
	}
	#endregion

	#region IfcGeographicElement
	/// <summary>
	/// 
	/// Elements that are part of the geographic view may be represented with elements of type IfcGeographicElement enriched by a set of 
	/// GIS-specific elements located beneath. The element type is concretized by the IfcElementType entity in compliance with the OOTB 
	/// instantiation principle.
	/// </summary>
	[ApexResource(ClassID.IfcGeographicElement4)]
	public class IfcGeographicElement : IfcElement
	{
		public const string TypeName = "IFCGEOGRAPHICELEMENT";

		sbyte? predefinedType;

		[ApexResource(350)]
		public IfcGeographicElementTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType == null)
					return null;
				return (IfcGeographicElementTypeEnum)predefinedType.GetValueOrDefault();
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
			predefinedType = GetOptionalEnum<IfcGeographicElementTypeEnum>(8); 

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
		}
	}
	#endregion

	#region IfcGeographicElementType
	/// <summary>
	/// 
	/// IfcGeographicElement represents a base class for all geographic elements representation either real (physical) or virtual.
	/// </summary>
	[ApexResource(ClassID.IfcGeographicElementType4)]
	public class IfcGeographicElementType : IfcElementType
	{
		public const string TypeName = "IFCGEOGRAPHICELEMENTTYPE";

		sbyte predefinedType;

		[ApexResource(350)]
		public IfcGeographicElementTypeEnum PredefinedType
		{
			get
			{
				return (IfcGeographicElementTypeEnum)predefinedType;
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

			predefinedType = GetEnum<IfcGeographicElementTypeEnum>(9);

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
		}
	}
	#endregion

	#region IfcSpatialStructureElement
	/// <summary>
	/// 
	/// Shall not be instantiated directly 
	/// 
	/// IfcSpatialStructureElement is an  Abstract entity, that defines the common attributes of a spatial structure element, beeing either a 
	/// site, building, or storey.
	/// </summary>
	public abstract class IfcSpatialStructureElement : IfcSpatialElement, IIfcSpatialStructure
	{
		/// <summary>
		/// CompositionType is shared by site, building and storey subclasses, which add their
		/// fields after index 8.
		/// </summary>
		sbyte? compositionType;

		[ApexResource(350)]
		public IfcElementCompositionEnum? CompositionType
		{
			get
			{
				if (compositionType == null)
					return null;

				return (IfcElementCompositionEnum)compositionType.GetValueOrDefault();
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
			// The base is told not to compress, and this method does not compress either. A
			// concrete subclass must do it once it has read its own attributes, or sub-nodes stay
			// uncompressed.
			base.AssignAttributes(parent, context, false);

			compositionType = GetOptionalEnum<IfcElementCompositionEnum>(8); 
		}

		/// <summary>
		/// Implements the serialization of this object to and from a data stream.
		/// </summary>
		/// <param name="ar">The <see cref="Archive" /> that specifies the serialization context.</param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Subclass Serialize overrides must call this first, so the composition type comes
			// before their fields.
			ar.Serialize(ref compositionType);
		}
	}
	#endregion

	#region IfcSpatialStructureElementType
	/// <summary>
	/// 
	/// Shall not be instantiated directly 
	/// 
	/// IfcSpatialStructureElementType inherits  the attributes of the type object, it is used to bring spatial structure elements into class.
	/// </summary>
	public abstract class IfcSpatialStructureElementType : IfcSpatialElementType
	{
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
	}
	#endregion

	#region IfcSpatialZone
	/// <summary>
	/// 
	/// Zone representing any configured area of physical and/or non-physical space within a project. The domain of activities to be
	/// associated with the zone is depending on the classification of the zone and its intended use. Significant: There may be multiple
	/// spatial zones specified covering the same portion of space. For instance, a fire zone might cover a portion of space that is also
	/// different from a thermal zone, a lighting zone, an electrical zone, an acoustic zone and a structure zone.
	/// There may be rules according to regulators that specify how internal subdivision of spaces may or may not relate in terms of
	/// number and boundary to spaces identified as a zone. The specific nature of these rules is established by a model view definition using IDM (information delivery manual).
	/// </summary>
	[ApexResource(ClassID.IfcSpatialZone4)]
	public class IfcSpatialZone : IfcSpatialElement
	{
		public const string TypeName = "IFCSPATIALZONE";

		sbyte? predefinedType;

		[ApexResource(350)]
		public IfcSpatialZoneTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType == null)
					return null;
				return (IfcSpatialZoneTypeEnum)predefinedType.GetValueOrDefault();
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
			predefinedType = GetOptionalEnum<IfcSpatialZoneTypeEnum>(8); 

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
		}
	}
	#endregion

	#region IfcSpatialZoneType
	/// <summary>
	/// 
	/// Defines the characteristics associated with a spatial zone.
	/// </summary>
	[ApexResource(ClassID.IfcSpatialZoneType4)]
	public class IfcSpatialZoneType : IfcSpatialElementType
	{
		public const string TypeName = "IFCSPATIALZONETYPE";

		sbyte predefinedType;

		[ApexResource(350)]
		public IfcSpatialZoneTypeEnum PredefinedType
		{
			get
			{
				return (IfcSpatialZoneTypeEnum)predefinedType;
			}
		}

		string longName;

		[ApexResource(351)]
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

			// The required predefined type is at 9 and the optional long name at 10. An absent
			// long name falls back to an empty string.
			predefinedType = GetEnum<IfcSpatialZoneTypeEnum>(9);
			longName = GetOptionalValue(10, ""); 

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
			// Unlike IfcBuildingSystem, the long name here is written with no version guard.
			ar.Serialize(ref predefinedType);
			ar.Serialize(ref longName);
		}
	}
	#endregion

	#region IfcTransportElement
	/// <summary>
	/// 
	/// Element that stores and facilitates the movement of people or freight, except mechanical handling equipment. Examples are 
	/// elevators, lifts, escalators, lifting cranes, conveyors etc. Element type shall be denoted by the predefined type attribute.
	/// </summary>
	[ApexResource(ClassID.IfcTransportElement4)]
	public class IfcTransportElement : IfcElement
	{
		public const string TypeName = "IFCTRANSPORTELEMENT";

		/// <summary>
		/// This is only filled when the schema is older than IFC4. For IFC4 the value lives in a
		/// child select node, and this field stays null.
		/// </summary>
		sbyte? predefinedType;

		[ApexResource(350)]
		public Object PredefinedType
		{
			get
			{
				// A child select node, when present, takes priority over the backing field. The
				// property type is object because it can return either the enum or the select's
				// value.
				var container = this.GetChild<IfcTransportElementTypeSelect>();
				if (container == null)
					return (IfcTransportElementTypeEnum?)predefinedType;
				return container.Value;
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
			// The schema decides where attribute 8 goes. For IFC4 and later it becomes a child
			// select node. Otherwise it is read straight into the enum field.
			if (context.Schema >= IfcFileSchema.gs.IFC4)
				IfcSelect.AssignAttributes<IfcSpatialReferenceSelect>(this, 8, context, compress);
			else
				predefinedType = GetOptionalEnum<IfcTransportElementTypeEnum>(8);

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
			// The field is written even when the value came from the child node. In that case a
			// null is stored, so the archive layout stays the same for both schemas.
			ar.Serialize(ref predefinedType);
		}
	}

	#endregion

	#region IfcTransportElementType
	/// <summary>
	/// 
	/// Defines the type of a transport element.
	/// </summary>
	[ApexResource(ClassID.IfcTransportElementType4)]
	public class IfcTransportElementType : IfcElementType
	{
		public const string TypeName = "IFCTRANSPORTELEMENTTYPE";

		/// <summary>
		/// This field is not nullable, so in the IFC4 path it keeps its default of zero. The getter
		/// only returns it when no child select exists.
		/// </summary>
		sbyte predefinedType;

		[ApexResource(350)]
		public object PredefinedType
		{
			get
			{
				var container = this.GetChild<IfcTransportElementTypeSelect>();
				if (container == null)
					return (IfcTransportElementTypeEnum)predefinedType;
				return container.Value;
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
			// The IFC4 path reads index 8, while the older path reads the enum at 9.
			if (context.Schema >= IfcFileSchema.gs.IFC4)
				IfcSelect.AssignAttributes<IfcSpatialReferenceSelect>(this, 8, context, compress);
			else
				predefinedType = GetEnum<IfcTransportElementTypeEnum>(9);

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
		}
	}
	#endregion

	#region IfcVirtualElement
	/// <summary>
	/// 
	/// Virtual element is an abstract occurrence that can be used to construct virtual boundaries between spatial boundaries, instances of 
	/// IfcVirtualElement do not occupy any space.
	/// </summary>
	[ApexResource(ClassID.IfcVirtualElement4)]
	public class IfcVirtualElement : IfcElement
	{
		public const string TypeName = "IFCVIRTUALELEMENT";

		/// <summary>
		/// Assigns the attributes provided.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="context">The context.</param>
		/// <param name="compress">if set to <c>true</c> [compress].</param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress)
				CompressSubNodes();
		}
	}
	#endregion

	#region IfcWorkPlan
	/// <summary>
	/// 
	/// Work plan defines the time span and the scope of works as inteneded work definitions. One or several work schedules may be 
	/// assigned to the work definition to provide the scheduling details.
	/// 
	/// The execution state may be either in run time or after finishing of work executions. The result (done or not) may be specified for 
	/// the overall work or for individual works separately by the IfcTask.
	/// </summary>
	[ApexResource(ClassID.IfcWorkPlan4)]
	public class IfcWorkPlan : IfcWorkControl
	{
		public const string TypeName = "IFCWORKPLAN";

		sbyte? predefinedType;

		[ApexResource(350)]
		public IfcWorkPlanTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType == null)
					return null;
				return (IfcWorkPlanTypeEnum)predefinedType.GetValueOrDefault();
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

			// Index 13 follows the many inherited work-control attributes.
			predefinedType = GetOptionalEnum<IfcWorkPlanTypeEnum>(13);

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
		}
	}
	#endregion

	#region IfcWorkSchedule
	/// <summary>
	/// 
	/// Work schedules are used to organize scheduling contexts and bundle individual works or sub schedules to one working context. Work
	/// plans can be placed in context of a overall master schedule. APIs exist outside the scope of this data standard.Work schedules may
	/// organize the execution of work in sequence or in parallel:
	/// •Parallel work schedules organize tasks that apply a common timing strategy and dependency. The duration of individual tasks may 
	/// overlap. The duration of the overall schedule is limited by the sum of the start dates (longest) and the sum of the durations (longest) 
	/// of the individual tasks.
	/// •Sequential work schedules organize the execution of tasks in line.The duration of the overall schedule is somewhat similar to the 
	/// start of the first task plus the sum of the durations of the individual tasks.
	/// 
	/// A mix of sequential and parallel work schedules and tasks is possible, where parallel tasks are collected as parallel work schedules 
	/// organized as a sequence of work schedules.
	/// 
	/// There are three timing options for tasks:
	/// •Effective dates apply to the projected timing of work. It repeats the tasks' Duration, TotalFloat, FreeFloat, and timetable dates that are defined within the scope of the schedule. Actual durations and start dates may change during the day-to-day 
	/// execution of a project.
	/// •Scheduled dates apply to the initially planned timing of work. For example, dates expressed by the Level_1 to Level_4 of a master 
	/// schedule. It repeats the tasks' Duration, TotalFloat, FreeFloat, and timetable dates that are defined within the scope of the 
	/// schedule.
	/// •Defined dates apply to the timing of the active work. These dates may change over the lifetime of the work plan, because the plan 
	/// may be updated to reflect scope and timing changes. It repeats the tasks’ Duration, TotalFloat, FreeFloat, and timetable dates that 
	/// are defined within the scope of the schedule. Actual durations and start dates may change during the day-to-day execution of a project 
	/// in particular.
	/// 
	/// Target dates, rules for the calculation of values, business rules, and the like may be defined by exchange requirements.
	/// </summary>
	[ApexResource(ClassID.IfcWorkSchedule4)]
	public class IfcWorkSchedule : IfcWorkControl
	{
		public const string TypeName = "IFCWORKSCHEDULE";

		sbyte? predefinedType;

		[ApexResource(350)]
		public IfcWorkScheduleTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType == null)
					return null;
				return (IfcWorkScheduleTypeEnum)predefinedType.GetValueOrDefault();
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

			// Same index as IfcWorkPlan, since both derive from IfcWorkControl with no extra
			// attribute in between.
			predefinedType = GetOptionalEnum<IfcWorkScheduleTypeEnum>(13);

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
		}
	}
	#endregion

	#region IfcZone
	/// <summary>
	/// 
	/// Aggregates distribution element into a system.
	/// </summary>
	[ApexResource(ClassID.IfcZone4)]
	public class IfcZone : IfcSystem
	{
		public const string TypeName = "IFCZONE";

		string longName;

		[ApexResource(330)]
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
			// The long name is the only own attribute. It sits at 5 after the inherited system
			// attributes and falls back to an empty string when absent.
			longName = GetOptionalValue(5, ""); 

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

			// This is written unconditionally, so every archive holds it.
			ar.Serialize(ref longName);
		}
	}
	#endregion
}

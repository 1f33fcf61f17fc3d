namespace MiviVan.IFC4
{
	using System.Collections.Generic;
	using Apex;

	#region IfcWall
	/// <summary>
	/// 
	/// 3Dimensional object which bounds or subdivides vertically and horizontally both interior and exterior spaces. Wall may be abstraction 
	/// of several physical representations, such as layered wall or sandwich wall. In the logical model, the wall is a building element 
	/// that is a conceptual holder of the realizing building elements. Such as bricks, panels or stud elements.
	/// </summary>
	[ApexResource(ClassID.IfcWall4)]
	public class IfcWall : IfcBuildingElement, IBuildingElementsDomain
	{
		public const string TypeName = "IFCWALL";

		/// <summary>
		/// This is nullable because PredefinedType is optional on the occurrence. The type object
		/// keeps a non-nullable field instead.
		/// </summary>
		sbyte? predefinedType;

		[ApexResource(350)]
		public IfcWallTypeEnum? PredefinedType
		{
			get
			{
				// A null backing field means the attribute was absent in the file. It is returned
				// as null, not as the enum's zero member.
				if (predefinedType == null)
					return null;
				// The enum is stored as an sbyte to keep the archive small, so every member of the
				// enum must fit in -128..127.
				return (IfcWallTypeEnum)predefinedType.GetValueOrDefault();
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
			// The base is always called with compress false, so sub-nodes are compressed once,
			// here, after this class has read its own attribute.
			base.AssignAttributes(parent, context, false);
			// Attribute index 8 follows the inherited occurrence attributes. A missing value stays
			// null rather than taking a default member.
			predefinedType = GetOptionalEnum<IfcWallTypeEnum>(8); 
			if (compress)
				CompressSubNodes();
		}

		/// <summary>
		/// Implements the serialization of this object to and from a data stream.
		/// </summary>
		/// <param name="ar">The <see cref="Archive"/> that specifies the serialization context.</param>
		public override void Serialize(Archive ar)
		{
			// Base fields are written first. Loading reads in the same order, so this field must
			// stay after the base.
			base.Serialize(ar);
			// The archive layout depends on the nullable sbyte form. Changing the field's type
			// would break existing archives.
			ar.Serialize(ref predefinedType);
		}

		/// <summary>
		/// This only forwards to the base. It is kept as an override point for wall rendering.
		/// </summary>
		protected override void Render(RenderContext context)
		{
			base.Render(context);
		}
	}
	#endregion

	#region IfcWallType
	/// <summary>
	/// 
	/// A wall type defines a named set of wall characteristics, including the layer sets to be used by the occurrence object. The wall type can 
	/// be the representation of a manufacturer's typical detail. It may be then used for specification take off purposes or further specified 
	/// the layer set used by a particular wall instance. If an IfcRelDefinesByType relationship instantiates the IfcWallType then all represented 
	/// IfcWallStandardCase entities take the PredefinedType attribute value from the IfcWallType object.
	/// </summary>
	[ApexResource(ClassID.IfcWallType4)]
	public class IfcWallType : IfcBuildingElementType, IBuildingElementsDomain
	{
		public const string TypeName = "IFCWALLTYPE";

		/// <summary>
		/// This is not nullable because the type object's PredefinedType is read with GetEnum as a
		/// required attribute.
		/// </summary>
		sbyte predefinedType;

		[ApexResource(350)]
		public IfcWallTypeEnum PredefinedType
		{
			get
			{
				return (IfcWallTypeEnum)predefinedType;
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
			// The type's own attribute sits at index 9, one after the occurrence index of 8,
			// because the type object carries one more inherited attribute.
			predefinedType = GetEnum<IfcWallTypeEnum>(9);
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

	#region IfcWindow
	/// <summary>
	/// 
	/// A covering inserted in an opening in a wall to let in daylight and may allow ventilation to rooms. Window openings can also be used in skylights.
	/// </summary>
	[ApexResource(ClassID.IfcWindow4)]
	public class IfcWindow : IfcBuildingElement, IIfcUsedToDefaultToTransparent, IBuildingElementsDomain
	{
		public const string TypeName = "IFCWINDOW";

		/// <summary>
		/// Both dimensions are nullable so an absent height or width can be told apart from zero.
		/// </summary>
		double? overallHeight;

		[ApexResource(350)]
		public double? OverallHeight
		{
			get
			{
				return overallHeight;
			}
		}

		double? overallWidth;

		[ApexResource(351)]
		public double? OverallWidth
		{
			get
			{
				return overallWidth;
			}
		}

		sbyte? predefinedType;

		[ApexResource(352)]
		public IfcWindowTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType == null)
					return null;
				return (IfcWindowTypeEnum)predefinedType.GetValueOrDefault();
			}
		}

		sbyte? partitioningType;

		[ApexResource(353)]
		public IfcWindowTypePartitioningEnum? PartitioningType
		{
			get
			{
				if (partitioningType == null)
					return null;
				return (IfcWindowTypePartitioningEnum)partitioningType.GetValueOrDefault();
			}
		}

		string userDefinedPartitioningType;

		[ApexResource(354)]
		public string UserDefinedPartitioningType
		{
			get
			{
				return userDefinedPartitioningType;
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
			// The order below follows attribute indexes 8 to 12. Serialize writes the fields in
			// the same order, and any new field must be added to both at the end.
			base.AssignAttributes(parent, context, false);

			overallHeight = GetOptionalDouble(8);

			overallWidth = GetOptionalDouble(9);

			predefinedType = GetOptionalEnum<IfcWindowTypeEnum>(10); 

			partitioningType = GetOptionalEnum<IfcWindowTypePartitioningEnum>(11); 

			// An absent partitioning text is read with an empty-string fallback.
			userDefinedPartitioningType = GetOptionalValue(12, ""); 

			if (compress)
				CompressSubNodes();
		}

		/// <summary>
		/// Implements the serialization of this object to and from a data stream.
		/// </summary>
		/// <param name="ar">The <see cref="Archive" /> that specifies the serialization context.</param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			// The dimensions are written with the extended float form, not the default Serialize
			// overload. Load and save must use the same call, or the stream goes out of step.
			ar.SerializeExFloat(ref overallHeight);

			ar.SerializeExFloat(ref overallWidth);

			ar.Serialize(ref predefinedType);

			ar.Serialize(ref partitioningType);

			// The string is written last. Fields added later belong after it so older data keeps
			// its layout.
			ar.Serialize(ref userDefinedPartitioningType);
		}
	}
	#endregion

	#region IfcWindowType
	/// <summary>
	/// 
	/// An openable window opening type defines a named set of window characteristics. The window type can be the representation of a manufacturer's typical or further specific specification and detailing. It may be then used for specification take off purposes. If an IfcRelDefinesByType relationship instantiates the IfcWindowType then all represented IfcWindowStandardCase occurrences take the PredefiendType attribute value from the IfcWindowType object. 
	/// 
	/// The layer sets to be used by the occurrence object are also defined within the window type. The window insert is described by reference 
	/// to the window type by the IfcRelDefinesByType relationship.
	/// </summary>
	[ApexResource(ClassID.IfcWindowType4)]
	public class IfcWindowType : IfcBuildingElementType, IBuildingElementsDomain
	{
		public const string TypeName = "IFCWINDOWTYPE";

		sbyte predefinedType;

		[ApexResource(350)]
		public IfcWindowTypeEnum PredefinedType
		{
			get
			{
				return (IfcWindowTypeEnum)predefinedType;
			}
		}

		/// <summary>
		/// This is required on the type object, so it is a plain sbyte. The occurrence has a
		/// nullable one.
		/// </summary>
		sbyte partitioningType;

		[ApexResource(351)]
		public IfcWindowTypePartitioningEnum PartitioningType
		{
			get
			{
				return (IfcWindowTypePartitioningEnum)partitioningType;
			}
		}

		/// <summary>
		/// ParameterTakesPrecedence is optional, so it stays nullable to keep "not stated" distinct
		/// from false.
		/// </summary>
		bool? parameterTakesPrecedence;

		[ApexResource(352)]
		public bool? ParameterTakesPrecedence
		{
			get
			{
				return parameterTakesPrecedence;
			}
		}

		string userDefinedPartitioningType;

		[ApexResource(353)]
		public string UserDefinedPartitioningType
		{
			get
			{
				return userDefinedPartitioningType;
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
			// The type-object indexes start at 9, one higher than the occurrence's 8.
			predefinedType = GetEnum<IfcWindowTypeEnum>(9);
			partitioningType = GetEnum<IfcWindowTypePartitioningEnum>(10);
			parameterTakesPrecedence = GetOptionalBool(11);
			userDefinedPartitioningType = GetOptionalValue(12, "");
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
			// The order must match the field order used when loading older archives: predefined
			// type, partitioning, precedence flag, then text.
			ar.Serialize(ref predefinedType);
			ar.Serialize(ref partitioningType);
			ar.Serialize(ref parameterTakesPrecedence);
			ar.Serialize(ref userDefinedPartitioningType);
		}
	}
	#endregion
}

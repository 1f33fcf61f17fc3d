namespace MiviVan.IFC4
{
	using Apex;

	// TYPE
	// IfcAirTerminalBoxTypeEnum
	// IfcAirTerminalTypeEnum
	// ENTITY
	// IfcAirTerminalBoxType
	/// <summary>
	/// This entity is used to define the type information and commonly shared attribute values associated with an occurrence of <see cref="IfcAirTerminalBox"/>.
	/// </summary>
	/// <remarks>
	/// NOTE  The number of <see cref="IfcAirTerminalBoxType"/> instances will be limited, and will only be needed in case an extensive list of characteristics and common values are required for establishment of a specification.
	/// Definition from IAI: Air terminal boxes provide sft-start and/or quiet operation, or to mix or blend supply air with return air or induced air before air is distributed to the space. Also f. 20
	/// </remarks>
	[ApexResource(ClassID.IfcAirTerminalBoxType4)]
	public class IfcAirTerminalBoxType : IfcFlowControllerType,IHVACDomain
	{
		/// <summary>
		/// Declared with new, so it hides the inherited TypeName; code that reaches it through a
		/// base type gets the base constant.
		/// </summary>
		public new const string TypeName="IFCAIRTERMINALBOXTYPE";

		#region Properties

		/// <summary>
		/// Stored as an sbyte so it fits the archive's one-byte enum form; a type entity always
		/// carries one.
		/// </summary>
		private sbyte predefinedType;
		/// <summary>
		/// Used to identify a predefined particular type of terminal box. If this value is given (other than 
		/// USERDEFINED), then this entity shall be handled by a matching set of domain specific rules. Default 
		/// value is UNIT. User defined and user extendable.
		/// </summary>
		[ApexResource(350)]
		public IfcAirTerminalBoxTypeEnum PredefinedType { get { return (IfcAirTerminalBoxTypeEnum)predefinedType; } }
		#endregion
		///<summary>
		///   Assigns the node attributes, needed when used as object. 
		///</summary>
		///<param name="parent"> Parent node.</param>
		///<param name="context"> Context conatining the information created in earlier objects.</param>
		///<param name="compress"> Whether the arrays needs to be compressed.</param>
		public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
		{
			// Compression is held back from the base and done below, once the predefined type has
			// been read.
			base.AssignAttributes(parent,context,false);

			// Index 9 is the first attribute after those the flow controller type reads.
			predefinedType = this.GetEnum<IfcAirTerminalBoxTypeEnum>(9);
			if(compress) this.CompressSubNodes();
		}

		/// <summary>
		/// Does the serializing and Deserializing.
		/// </summary>
		///<param name="ar"> Its an Archieve object serializing and Deserialzing</param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Appended after the base fields; moving it changes the archive layout.
			ar.Serialize(ref predefinedType);
		}
	}

	// ENTITY
	// IfcAirTerminalType
	/// <summary>
	/// This entity is used to define the type information and commonly shared attribute values associated with an occurrence of <see cref="IfcAirTerminal"/>.
	/// </summary>
	/// <remarks>
	/// NOTE  The number of <see cref="IfcFlowTerminalType"/> instances will be limited, and will only be needed in case an extensive list of characteristics and common values are required for establishment of a specification.
	/// </remarks>
	[ApexResource(ClassID.IfcAirTerminalType4)]
	public class IfcAirTerminalType : IfcFlowTerminalType,IHVACDomain
	{
		public new const string TypeName="IFCAIRTERMINALTYPE";

		#region Properties

		/// <summary>
		/// Non-nullable, because GetEnum below reads it as a required attribute.
		/// </summary>
		private sbyte predefinedType;
		/// <summary>
		/// Predefined finish of the air terminal specifying the type and configuration of the diffuser, if the 
		/// value is not given in a user defined property
		/// </summary>
		/// <remarks>
		/// IAI:
		/// Used to identify a predefined particular type of air diffuser. If this value is given (other than USERDEFINED), then this 
		/// entity shall be handled by a matching set of domain specific rules. Default value is UNIT. User defined and user 
		/// extendable.
		/// </remarks>
		[ApexResource(350)]
		public IfcAirTerminalTypeEnum PredefinedType { get { return (IfcAirTerminalTypeEnum)predefinedType; } }
		#endregion
		///<summary>
		///   Assigns the node attributes, needed when used as object. 
		///</summary>
		///<param name="parent"> Parent node.</param>
		///<param name="context"> Context conatining the information created in earlier objects.</param>
		///<param name="compress"> Whether the arrays needs to be compressed.</param>
		public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
		{
			base.AssignAttributes(parent,context,false);

			// Required enum at index 9, the same position as on the other type entities.
			predefinedType = this.GetEnum<IfcAirTerminalTypeEnum>(9);
			if(compress) this.CompressSubNodes();
		}

		/// <summary>
		/// Does the serializing and Deserializing.
		/// </summary>
		///<param name="ar"> Its an Archieve object serializing and Deserialzing</param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
	}
}

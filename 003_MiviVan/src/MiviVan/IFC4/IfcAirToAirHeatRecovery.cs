namespace MiviVan.IFC4
{
	using Apex;
	// TYPE
	// IfcAirToAirHeatRecoveryTypeEnum
	// ENTITY
	// IfcAirToAirHeatRecovery
	///<summary>
	///primity class for IfcToAirHeatRecovery
	///</summary>
	[ApexResource(ClassID.IfcAirToAirHeatRecovery4)]
	public class IfcAirToAirHeatRecovery : IfcEnergyConversionDevice,IHVACDomain
	{
		public new const string TypeName="IFCAIRTOAIRHEATRECOVERY";

		#region Properties

		/// <summary>
		/// Nullable, because the occurrence entity may omit its predefined type.
		/// </summary>
		private sbyte? predefinedType;
		/// <summary>
		///  Used to identify a predefined particular type of coil. If this value is given (other than USERDEFINED), then this 
		///  entity shall be handled by a matching set of domain specific rules. Default value is 
		///  HEATEXCHANGER. User defined and user extendable.
		/// </summary>
		[ApexResource(350)]
		public IfcAirToAirHeatRecoveryTypeEnum? PredefinedType { get { return (IfcAirToAirHeatRecoveryTypeEnum?)predefinedType; } }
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

			// Index 8, not 9 as on the type entity, because the occurrence base reads one
			// attribute fewer.
			predefinedType = this.GetOptionalEnum<IfcAirToAirHeatRecoveryTypeEnum>(8);
			if(compress) this.CompressSubNodes();
		}

		/// <summary>
		/// Does the serializing and Deserializing.
		/// </summary>
		///<param name="ar"> Its an Archieve object serializing and Deserialzing</param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Writes the nullable sbyte, so an absent type is kept through the archive.
			ar.Serialize(ref predefinedType);
		}
	}

	// ENTITY
	// IfcAirToAirHeatRecoveryType
	///<summary>
	///primity  class for IfcAirToAirHeatRecoveryType
	///</summary>
	[ApexResource(ClassID.IfcAirToAirHeatRecoveryType4)]
	public class IfcAirToAirHeatRecoveryType : IfcEnergyConversionDeviceType,IHVACDomain
	{
		public new const string TypeName="IFCAIRTOAIRHEATRECOVERYTYPE";

		#region Properties

		private sbyte predefinedType;
		/// <summary>
		/// This entity is used to define the type information and commonly shared attribute values associated with 
		/// an occurrence of IfcAirToAirHeatRecovery
		/// </summary>
		/// <remarks>
		/// IAI:
		/// NOTE The number of <see cref="IfcAirToAirHeatRecoveryType"/> instances will be limited, and will only be needed in 
		/// case an extensive list of characteristics and common values are required for establishment of a 
		/// specification.
		/// </remarks>
		[ApexResource(350)]
		public IfcAirToAirHeatRecoveryTypeEnum PredefinedType { get { return (IfcAirToAirHeatRecoveryTypeEnum)predefinedType; } }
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

			// Index 9 here, one past the occurrence's index 8, because the device type base reads
			// one more attribute.
			predefinedType = this.GetEnum<IfcAirToAirHeatRecoveryTypeEnum>(9);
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

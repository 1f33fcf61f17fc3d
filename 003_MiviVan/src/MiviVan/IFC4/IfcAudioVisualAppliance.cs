namespace MiviVan.IFC4
{
	using Apex;

	// TYPE
	// IfcAudioVisualApplianceTypeEnum
	// ENTITY
	// IfcAudioVisualAppliance
	/// <summary>
	/// The entity declares a physical, located audio visual appliance that converts signals for presentation purpose.
	/// </summary>
	[ApexResource(ClassID.IfcAudioVisualAppliance4)]
	public class IfcAudioVisualAppliance : IfcFlowTerminal,IElectricalDomain
	{
		public new const string TypeName="IFCAUDIOVISUALAPPLIANCE";

		#region Properties

		/// <summary>
		/// Nullable, because the appliance's predefined type is optional.
		/// </summary>
		private sbyte? predefinedType;
		/// <summary>
		/// The predefined application type of this presentation appliance.
		/// </summary>
		[ApexResource(350)]
		public IfcAudioVisualApplianceTypeEnum? PredefinedType { get { return (IfcAudioVisualApplianceTypeEnum?)predefinedType; } }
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

			// Index 8, since the flow terminal base ends one position earlier than the type
			// entities.
			predefinedType = this.GetOptionalEnum<IfcAudioVisualApplianceTypeEnum>(8);
			if(compress) this.CompressSubNodes();
		}

		/// <summary>
		/// Does the serializing and Deserializing.
		/// </summary>
		///<param name="ar"> Its an Archieve object serializing and Deserialzing</param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// A single trailing byte after the base fields.
			ar.Serialize(ref predefinedType);
		}
	}
}

using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 165<br></br>
	/// Usage: concrete<br></br>
	/// </summary>
	[ApexResource(ClassID.IfcDraughtingCalloutRelationship)]
	public class IfcDraughtingCalloutRelationship : IfcEntity
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCDRAUGHTINGCALLOUTRELATIONSHIP";

		// Fields
		private string description;


		// Properties
		[ApexResource(309)]
		public override string Name
		{
			get
			{
				// Name is overridden only so that it can carry its own resource ID; getting and
				// setting still go to the base.
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}
		[ApexResource(310)]
		public string Description
		{
			get
			{
				return this.description;
			}
		}
		[ApexResource(311)]
		public IfcDraughtingCallout RelatingDraughtingCallout
		{
			get
			{
				return this.GetChild<IfcDraughtingCallout>(0);
			}
		}
		[ApexResource(312)]
		public IfcDraughtingCallout RelatedDraughtingCallout
		{
			get
			{
				// Both callouts share a type, so they are told apart only by child index: 0 is
				// relating, 1 is related.
				return this.GetChild<IfcDraughtingCallout>(1);
			}
		}


		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Name is read here from attribute 0, but Serialize saves only the description and
			// leaves Name to the base.
			this.Name = GetOptionalValue(0, "");
			this.description = GetOptionalValue(1, "");
			if (compress)
			{
				CompressSubNodes();
			}
		}
		/// <summary>
		/// implements Serialize for topology navigation
		/// </summary>
		/// <param name="ar"></param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.description);
		}
	}
}

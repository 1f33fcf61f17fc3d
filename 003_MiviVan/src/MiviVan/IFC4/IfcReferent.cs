/*
 * A positioning element that adds an optional kind and an optional restart distance. Both are read
 * at positions 7 and 8, after the attributes the base classes read, and are written after the base
 * class's fields.
 */
using Apex;
namespace MiviVan.IFC4
{
	// Subtype of IfcPositioningElement
	// ObjectType : OPTIONAL IfcLabel;
	// PredefinedType : OPTIONAL IfcReferentTypeEnum;
	// RestartDistance : OPTIONAL;
	[ApexResource(ClassID.IfcReferent)]
	public partial class IfcReferent : IfcPositioningElement
	{
		public const string TypeName = "IFCREFERENT";

		#region Attributes
		/// <summary>
		/// The kind is kept as a nullable sbyte and converted to the enum only when the property is
		/// read.
		/// </summary>
		private sbyte? predefinedType;
		private double? restartDistance;

		[ApexResource(340)]
		public IfcReferentTypeEnum? PredefinedType
		{
			get { return (IfcReferentTypeEnum?)predefinedType; }
		}

		[ApexResource(341)]
		public double? RestartDistance
		{
			get { return restartDistance; }
		}
		#endregion Attribuites

		#region Methods

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			predefinedType = GetOptionalEnum<IfcReferentTypeEnum>(this, 7);
			// Stays null when the attribute is absent.
			restartDistance = GetOptionalDouble(this, 8);
			if (compress)
			{
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
			ar.Serialize(ref restartDistance);
		}
		#endregion
	}
}

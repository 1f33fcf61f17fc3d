/*
 * Holds a beam entity, reading an optional predefined type from attribute index 8 and archiving it
 * after the base fields.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcBeam4)]
	public class IfcBeam : IfcBuildingElement, IBuildingElementsDomain
	{
		public const string TypeName = "IFCBEAM";

		#region Attributes
		[ApexResource(350)]
		public IfcBeamTypeEnum? PredefinedType => (IfcBeamTypeEnum?)predefinedType;

		#endregion

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			predefinedType = GetOptionalEnum<IfcBeamTypeEnum>(this, 8);
			if(compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
		#endregion

		#region Private

		/// <summary>
		/// Kept as a nullable sbyte and cast to the enum by PredefinedType, so an absent type stays
		/// null.
		/// </summary>
		sbyte? predefinedType;
		#endregion
	}
}

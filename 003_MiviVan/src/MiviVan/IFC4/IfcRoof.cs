/*
 * Holds an optional roof predefined type as a nullable signed byte. It is read from attribute 8
 * and archived after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRoof4)]
	public class IfcRoof : IfcBuildingElement, IBuildingElementsDomain
	{
		public const string TypeName = "IFCROOF";
		private sbyte? predefinedType; //  OPTIONAL : .IfcRoofTypeEnum.;

		[ApexResource(350)]
		public IfcRoofTypeEnum? PredefinedType { get { return (IfcRoofTypeEnum?)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// A missing attribute leaves null, and the property then returns a null
			// IfcRoofTypeEnum.
			predefinedType = GetOptionalEnum<IfcRoofTypeEnum>(8);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}

		/// <summary>
		/// The override only forwards to the base render and adds no drawing of its own.
		/// </summary>
		protected override void Render(RenderContext context)
		{
			base.Render(context);
		}
	}
}

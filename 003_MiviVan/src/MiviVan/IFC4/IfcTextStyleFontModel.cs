/*
 * Text font model with a family list, optional style, variant and weight strings, and a required
 * size. Family comes from slot 1 and the three strings from slots 2 to 4, with empty text as the
 * default. The size is attached as a child node from slot 5. Serialize writes family, style,
 * variant and weight in that order, while the size stays a child read back through GetChild.
 */
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcTextStyleFontModel4)]
	public class IfcTextStyleFontModel : IfcPreDefinedTextFont
	{
		public const string TypeName = "IFCTEXTSTYLEFONTMODEL";

		private string fontStyle;

		private string fontVariant;

		private string fontWeight;

		private string[] fontFamily;

		[ApexResource(310)]
		public string[] FontFamily => fontFamily;

		[ApexResource(311)]
		public string FontStyle => fontStyle;

		[ApexResource(312)]
		public string FontVariant => fontVariant;

		[ApexResource(313)]
		public string FontWeight => fontWeight;

		[ApexResource(314)]
		public IfcSizeSelect FontSize => GetChild<IfcSizeSelect>();

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			fontFamily = GetStringList(1);
			fontStyle = GetOptionalValue(2, "");
			fontVariant = GetOptionalValue(3, "");
			fontWeight = GetOptionalValue(4, "");
			AssignAttributes<IfcSizeSelect>(5, context, compress);
			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref fontFamily);
			ar.Serialize(ref fontStyle);
			ar.Serialize(ref fontVariant);
			ar.Serialize(ref fontWeight);
		}
	}
}

using Apex;
using System.Linq;

namespace MiviVan
{
	/// <summary>
	/// Represents the IfcText node, which wraps this type name around a string value.
	/// </summary>
	/// <remarks>
	/// @link: https://standards.buildingsmart.org/IFC/DEV/IFC4_2/FINAL/HTML/schema/ifcmeasureresource/lexical/ifctext.htm
	/// </remarks>
	[ApexResource(ClassID.IfcText)]
	public class IfcText : IfcDefinedType
	{
		/// <summary>A string for type 'Text'</summary>
		private string text;

		/// <summary>The type name of the text property, as it appears in file.</summary>
		public const string TypeName = "IFCTEXT";

		/// <summary>The text as it appears in IFC files.</summary>
		[ApexResource(350)]
		public string Text { get => text; set => text = value; }

		/// <summary>
		/// The text value.
		/// </summary>
		public string Value => text;

		/// <inheritdoc />
		public IfcText() { text = string.Empty; }

		/// <summary>
		/// Ctor for for programatic creation.
		/// </summary>
		public IfcText(string text) { this.text = text; }

		/// <summary>
		/// Reads the value from the sub-nodes.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			var nodes = this.Nodes;
			if (nodes.Length != 0)
			{
				// The first sub-node holds the string, and an empty string is used when it is
				// missing.
				this.text = GetValue(this, 0, "");
				CompressSubNodes(this);
			}
		}

		internal override IfcNode Clone()
		{
			IfcNode node = new IfcText(this.text);
			CloneNodes(this, node);
			return node;
		}

		/// <inheritdoc/>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Text has no version switch, so its layout is the same in every archive version.
			ar.Serialize(ref text);
		}

		/// <inheritdoc/>
		public override string ToString() => $"{ClassInfo.GetClassName(this)}={text}";
	}
}

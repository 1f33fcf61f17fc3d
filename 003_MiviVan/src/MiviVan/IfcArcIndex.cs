using Apex;

namespace MiviVan
{
	/// <summary>
	/// Wraps around an int list type.
	/// </summary>
	/// <remarks>
	/// @link: https://standards.buildingsmart.org/IFC/DEV/IFC4_2/FINAL/HTML/schema/ifcgeometryresource/lexical/ifcarcindex.htm
	/// </remarks>
	[ApexResource(ClassID.IfcArcIndex)]
	internal class IfcArcIndex : IfcDefinedType
	{
		/// <summary>The type name of the value property, as it appears in a file.</summary>
		public const string TypeName = "IFCARCINDEX";

		/// <summary>Ints that are 1-based in files.</summary>
		private int[] value;

		/// <summary>The value as it appears in IFC files.</summary>
		[ApexResource(310)]
		public int[] Value => value;

		/// <inheritdoc/>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Sub-nodes are kept by the base call so the int list can still be read from them
			// before compressing.
			base.AssignAttributes(parent, context, false);
			// The values stay 1-based, as they are in the file.
			value = GetIntList(this, 0);
			if (compress)
				CompressSubNodes(this);
		}

		/// <inheritdoc/>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref value);
		}
	}
}

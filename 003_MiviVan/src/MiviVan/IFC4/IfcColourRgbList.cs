/*
 * Keeps a list of RGB triples read from attribute 0 and packs any entry into an opaque 32-bit
 * colour. Archives older than V35 hold a flat array, which is regrouped into triples on load.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcColourRgbList4)]
	public class IfcColourRgbList : IfcPresentationItem
	{
		new public const string TypeName = "IFCCOLOURRGBLIST";

		private double[][] colourList;

		[ApexResource(310)]
		public double[][] ColourList { get { return colourList; } }

		#region IModelVisual Interface
		/// <summary>
		/// Alpha is fixed at 0xFF, and each channel is scaled by 255 and truncated: (1.0, 0.5, 0.0)
		/// gives 255, 127 and 0, so 0xFFFF7F00.
		/// </summary>
		public uint ARGB(int i)
		{
			return 0xff000000 |
				((uint)(colourList[i][0] * 255)) << 16 |
				((uint)(colourList[i][1] * 255)) << 8 |
				((uint)(colourList[i][2] * 255));
		}
		#endregion

		#region IfcNode Interface
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			colourList = IfcNode.GetJaggedArray<double>(this, 0, true); // jagged array

			if (compress)
				IfcNode.CompressSubNodes(this);
		}
		#endregion

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			if (ar.Version >= ApexVersion.V35)
				ar.Serialize(ref colourList);
			else {
				var flat = new double[0];
				ar.SerializeUpgradedFloatArray(ref flat);
				// Every three values form one entry; a flat length of 7 gives 2 entries, and the
				// seventh value is dropped.
				colourList = new double[flat.Length/3][];
				for (var i = 0; i + 2 < flat.Length; i += 3)
					colourList[i/3] = new[] { flat[i], flat[i+1], flat[i+2] };
			}
		}
	}
}

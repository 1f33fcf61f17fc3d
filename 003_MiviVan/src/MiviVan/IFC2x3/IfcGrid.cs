/*
 * Represents a grid whose axes are all held as one list of IfcGridAxis children. Two counts, taken
 * at load time and archived, split that list into U, V and optional W groups. Rendering writes a
 * header with the group sizes and then renders each group in U, V, W order. ConnectGridsToAxes
 * sets each axis's back reference to its grid.
 */
using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcGrid)]
	public class IfcGrid : IfcProduct
	{
		public const string TypeName = "IFCGRID";

		private int uAxLength;
		private int vAxLength;

		[ApexResource(330)]
		public IfcGridAxis[] UAxes => GetChilds<IfcGridAxis>().Take(uAxLength).ToArray();

		[ApexResource(331)]
		public IfcGridAxis[] VAxes => GetChilds<IfcGridAxis>().Skip(uAxLength).Take(vAxLength).ToArray();

		[ApexResource(332)]
		public IfcGridAxis[] WAxes
		{
			get
			{
				var ax = GetChilds<IfcGridAxis>();
				return ax.Length <= (uAxLength + vAxLength) ? null : ax.Skip(uAxLength + vAxLength).ToArray();
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// The counts come from the sub-nodes of attributes 7 and 8, read before any
			// compression; e.g. 3 U and 2 V axes give uAxLength 3 and vAxLength 2, so with 7 axis
			// children WAxes returns the last two, and with 5 it returns null.
			uAxLength = (Nodes[7] as IfcNode).GetSubNodes(true).Count();
			vAxLength = (Nodes[8] as IfcNode).GetSubNodes(true).Count();

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref uAxLength);
			ar.Serialize(ref vAxLength);
		}

		protected override void Render(RenderContext context)
		{
			Archive archive = context.GridSerialization;
			string gridName = Name;

			if (gridName.EndsWith(".IfcGrid"))
				gridName = "";

			LateGrid lg = new LateGrid
			{
				version = 1,
				id = GlobalId,
				name = gridName,
				o2w = ObjectPlacement.CumulativeTransform(context),
				uCount = UAxes.Length,
				vCount = VAxes.Length,
				wCount = WAxes?.Length ?? 0
			};

			archive.WriteLate(lg);

			RenderAsSubNodes(context, UAxes);
			RenderAsSubNodes(context, VAxes);

			if (WAxes != null)
				RenderAsSubNodes(context, WAxes);
		}

		public static void ConnectGridsToAxes(IfcFileProducts productRoot)
		{
			var fpRoot = productRoot.Nodes
				.OfType<IfcFileProducts>()
				.Where(fp => fp.ContainsType == typeof(IfcGrid))
				.FirstOrDefault();

			if (fpRoot == default)
				return;

			foreach (IfcGrid grid in fpRoot.Nodes)
				foreach (IfcGridAxis gridAxis in grid.GetChilds<IfcGridAxis>())
					gridAxis.Grid = grid;
		}
	}
}

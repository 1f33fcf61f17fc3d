/*
 * Models a grid whose axes all sit in one list of IfcGridAxis children, split into U, V and W
 * groups by two counts recorded while attributes are read. Rendering writes one grid record with
 * the counts and a transform, then renders the axes in U, V, W order. ConnectGridsToAxes sets each
 * axis's Grid to the grid that holds it.
 */
using System;
using System.Linq;

namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcGrid4)]
	public class @IfcGrid : @IfcPositioningElement
	{
		public new const string TypeName = "IFCGRID";

		/// <summary>
		/// Number of leading axis children that are U axes; the next m_VAxLength are V axes and any
		/// after those are W axes.
		/// </summary>
		int m_UAxLength;
		int m_VAxLength;
		sbyte? m_PredefinedType;

		[ApexResource(340)]	// attrIfcGrid__UAxes
		public IfcGridAxis[] UAxes { get { return GetChilds<IfcGridAxis>().Take(m_UAxLength).ToArray(); } }

		[ApexResource(341)]	// attrIfcGrid__VAxes
		public IfcGridAxis[] VAxes { get { return GetChilds<IfcGridAxis>().Skip(m_UAxLength).Take(m_VAxLength).ToArray(); } }

		[ApexResource(342)]	// attrIfcGrid__WAxes
		public IfcGridAxis[] WAxes
		{
			get {
				IfcGridAxis[] childs = GetChilds<IfcGridAxis>();
				// With 3 U and 2 V axes among 7 children, W gets the last 2; with only 5 children
				// there are none, and null is returned rather than an empty array.
				if(m_UAxLength + m_VAxLength >= childs.Length)
					return null;
				return childs.Skip(m_UAxLength + m_VAxLength).ToArray();
			}
		}

		[ApexResource(343)]	// attrIfcGrid__PredefinedType
		public IfcGridTypeEnum? PredefinedType { get { return (IfcGridTypeEnum?)m_PredefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// Counts are taken before compression, while the attribute nodes at 7 and 8 still hold
			// the raw lists.
			m_UAxLength = GetSubNodes(Nodes[7], true).Count();
			m_VAxLength = GetSubNodes(Nodes[8], true).Count();
			m_PredefinedType = GetOptionalEnum<IfcGridTypeEnum>(10);

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref m_UAxLength);
			ar.Serialize(ref m_VAxLength);
			ar.Serialize(ref m_PredefinedType);
		}

		protected override void Render(RenderContext context)
		{
			var gridSerialization = context.GridSerialization;

			//auto generated names are not nice
			string name = Name;
			if (name.EndsWith(".IfcGrid"))
				name = "";

			// Falls back to the root transform when SpecifiedTransform gives null.
			LateGrid grid = new LateGrid()
			{
				version = 1,
				id = GlobalId,
				name = name,
				o2w = SpecifiedTransform(context, true) ?? context.RootTransform,
				uCount = UAxes.Length,
				vCount = VAxes.Length,
				wCount = WAxes?.Length ?? 0
			};

			gridSerialization.WriteLate(grid);

			RenderAsSubNodes(context, UAxes);
			RenderAsSubNodes(context, VAxes);
			if (WAxes != null)
				RenderAsSubNodes(context, WAxes);
		}

		public static void ConnectGridsToAxes(IfcFileProducts productRoot)
		{
			// Only the first product group holding grids is used, and every node under it is cast
			// to IfcGrid.
			IfcFileProducts gridNode = productRoot.Nodes.OfType<IfcFileProducts>().Where(fp => fp.ContainsType == typeof(IfcGrid)).FirstOrDefault();
			if (gridNode == null)
				return;
			foreach (IfcGrid g in gridNode.Nodes)
			{
				foreach (IfcGridAxis a in g.GetChilds<IfcGridAxis>())
					a.Grid = g;
			}
		}
	}
}

/*
 * Scene nodes that draw tool highlights: a mesh, a point sprite or a line segment, all in one
 * fixed colour. Each Render draws inside DDC.StackTransform and then calls its base. The two
 * subclasses therefore also run ToolMesh.Render, which places the mesh when one is set, before
 * Node's own rendering.
 */
using System.Windows.Forms;
using MiviVan;

namespace Apex
{
	public class ToolMesh : Node
	{
		protected MeshWrapper mesh;
		protected Matrix44 o2w;

		public ToolMesh(MeshWrapper mesh, Matrix44? o2w = null)
		{
			this.mesh = mesh;
			// With no transform given, identity is used, so the mesh's vertices are taken as world
			// coordinates.
			this.o2w = !o2w.HasValue ? Matrix.Identity : o2w.Value;
		}

		protected override void Render(RenderContext context)
		{
			var ddc = context.DDC;
			ddc.StackTransform(() =>
			{
				ddc.dc.Transform = o2w;
				ddc.Colour(0xFFFF80FF);
				if (mesh != null)
					ddc.DisplayList.PlaceMesh(mesh);
			});
			base.Render(context);
		}
	}

	public class ToolCornerNonMesh : ToolMesh
	{
		// Makes a 3D sprite for points that aren't part of a mesh, to simulate what they might be part of.

		internal ToolCornerNonMesh(MeshWrapper mesh, ViewPort3D portal, Matrix44? o2w = null)
			: base(mesh, o2w)
		{

		}

		protected override void Render(RenderContext context)
		{
			var ddc = context.DDC;
			ddc.StackTransform(() =>
			{
				ddc.dc.Transform = o2w;
				ddc.Colour(0xFFFF80FF);
				ddc.dc.LineWidth = 6f;
				// The sprite sits at o2w's origin; because base.Render is ToolMesh.Render, any
				// mesh passed in is drawn as well.
				ddc.DisplayList.PlaceUnitSpriteCircle(true, 0f);
			});
			base.Render(context);
		}
	}

	public class ToolEdgeNonMesh : ToolMesh
	{
		Line3 lineWorld;

		internal ToolEdgeNonMesh(WideLine3 lineWorld)
			: base(null ,default)
		{
			this.lineWorld = lineWorld.Narrow;
		}

		protected override void Render(RenderContext context)
		{
			var ddc = context.DDC;
			ddc.StackTransform(() =>
			{
				// Identity is used because the stored line is already in world coordinates.
				ddc.dc.Transform = Matrix.Identity;
				ddc.Colour(0xFFFF80FF);
				ddc.dc.LineWidth = 6f;
				ddc.DisplayList.PlaceLineSegment(lineWorld);
			});
			base.Render(context);
		}
	}
}

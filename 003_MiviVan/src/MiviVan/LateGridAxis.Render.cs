using Apex;
using System.Linq;
using Vector2 = Apex.Vector2;
using Vector3 = Apex.Vector3;

namespace MiviVan
{
	internal partial class LateGridAxis
	{
		/// <summary>
		/// This method is concerned with Rendering a singular axis of an (IfcGrid) LateGrid and includes clipping and coordinate system conversion.
		/// </summary>
		internal void RenderLate(
			RenderContext context,
			in WideMatrix43 o2w, in WideMatrix43 w2o,
			Frustum frustum, Plane[] userClipsWorld,
			float fontSize)
		{
			var ddl = context.DDC.DisplayList;
			var dc = context.DDC.dc;

			var worldSpacePoints = this.points;

			// Only two-point axes are clipped; longer polylines are drawn unclipped.
			if (worldSpacePoints.Length == 2)
			{
				// Clip in 3D space to produce a shortened segment (that's always on the single plane of the axis):
				var start = o2w.TransformCoord(worldSpacePoints[0]);
				var end = o2w.TransformCoord(worldSpacePoints[1]);
				var line = new WideLine3(start, end);

				// Check Frustum:
				var tInFrustum = frustum.FrustumTestLineSegment(line);
				// The segment is dropped entirely when it lies outside the frustum or any user
				// clip plane rejects it.
				if (tInFrustum.IsEmpty)
					return;
				line = line.GetSegment(tInFrustum);

				// Check User Clips:
				foreach (var userClip in userClipsWorld)
				{
					var result = line.ClipAgainstPlane(userClip);
					if (result == null)
						return; // rejected
					line = result.Value;
				}

				// Clipped ends go back into object space so the drawn line stays in the axis's own
				// plane.
				worldSpacePoints = new[] { w2o.TransformCoordXY(line.Start), w2o.TransformCoordXY(line.End) };
			}

			// Turn into an Apex2D line segment:
			Vector2[] apex2DPoints = worldSpacePoints.Select((p) => p.Narrow).ToArray();

			if (apex2DPoints.Any())
				ddl.PlacePolyLine(apex2DPoints);

			if (!string.IsNullOrEmpty(tag) && worldSpacePoints.Any())
			{
				// Render the label at start and end:
				var start = o2w.TransformCoord(worldSpacePoints.First()).Narrow;
				// The font size is reset before each label because the two ends can lie at
				// different depths.
				CancelTextScaling(context, start, fontSize);
				ddl.PlaceString(tag, start);

				var end = o2w.TransformCoord(worldSpacePoints.Last()).Narrow;
				CancelTextScaling(context, end, fontSize);
				ddl.PlaceString(tag, end);
			}
		}

		private static void CancelTextScaling(RenderContext context, in Vector3 worldPos, float fontSize = 0.1f)
		{
			var portal = context.PlanView.Plan.Portal;
			// Perspective scales the font with camera depth so labels keep a steady screen size;
			// ortho scales it by DPI divided by zoom.
			if (portal.Perspective)
			{
				// font size scales with the distance from the camera:
				context.DDC.dc.FontSize = fontSize * 0.1f * portal.worldToCamera.TransformCoord(worldPos).Z;
			}
			else
			{
				context.DDC.dc.FontSize = fontSize * 100f * context.PlanView.DPIMagnification / portal.PlanView.GetOrthoZoom();
			}
		}
	}
}

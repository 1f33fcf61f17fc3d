using System;
using System.Collections.Generic;
using System.Drawing;    // Bitmaps
using System.Linq;
using System.Windows.Forms;

namespace Apex
{
	/// <summary> base class "polygonal soup" 2D geometry in 3D space </summary>
	[Serializable]
	public abstract partial class FlatGeometry : ICloneable
	{
		/// <summary> this serves as a basic debugger for at least some implementing classes </summary>
		public void Show(string label, WideVector3? viewDirection = null)
		{
			// Runs modally and blocks until the form closes; the using block disposes the form
			// afterwards, so the same instance can't be reopened.
			using (var visForm = new VisForm() { Normal = viewDirection })
			{
				visForm.Size = new Size(1024, 768);
				// Each repaint redraws this geometry, so resizing the window gives a fresh view
				// scaled to the new client area.
				visForm.Paint += VisualizeForDebugger;
				visForm.Text = label;
				visForm.ShowDialog();
			}
		}

		/// <summary> greatest absolute distance of any vertex from the plane </summary>
		public abstract double MaxAbsDistanceToPlane(in Plane plane);

		public abstract void AddOffset(in WideVector3 offset);

		public abstract void Scale(in WideVector3 scale);

		public abstract Geometry.VertexArray VertexPositions();

		/// <remarks> in FlatTriangleSoup, each set of 3 consecutive edges represents one triangle </remarks>
		public abstract WideLine3[] Edges();

		/// <summary> marks this geometry as ending its smoothing group </summary>
		public void EndSmoothingGroup() => EndsSmoothingGroup = true;
		/// <summary> whether a smoothing group ends after this geometry </summary>
		public abstract bool EndsSmoothingGroup { get; set; }

		/// <summary> is any of the faces non-degenerate? </summary>
		public static bool AnythingNonDegenerate(List<FlatGeometry> faces)
		{
			// Null and empty both count as having nothing non-degenerate.
			if (faces == null || faces.Count == 0)
				return false;

			return faces.Any(face => !face.Degenerate);
		}

		/// <summary> split across a plane into pieces left of plane and right of plane </summary>
		public abstract void GenerateSplitsAcrossPlane(in Plane plane, List<FlatGeometry> leftFacesSoFar, List<FlatGeometry> rightFacesSoFar, SplitFlags flags, BSPUnits units, List<WideVector3> capPairs = null, IDC dc = null);

		/// <summary> emits triangles using the provided emitter </summary>
		public abstract void Emit(MeshEmitter emitter);

		/// <summary> see if any or all vertices specified are on the front or back side of the given plane </summary>
		public abstract void ClassifyVertices(in Plane plane, out bool coversLeft, out bool coversRight, BSPUnits units);

		/// <summary> append geometry to flat index and vertex lists </summary>
		public abstract void AddIndicesAndVerticesTo(List<uint> indices, List<WideVector3> vertices);

		internal abstract void DrawFaceOutline(DDC ddc, DisplayList dList);

		/// <summary> the plane of the face </summary>
		public abstract Plane Plane { get; }
		/// <summary> the plane of the face, or <code>null</code> where there is none </summary>
		public abstract Plane? GetPlane();
		public abstract WideVector3 Normal(bool unit = true);

		/// <summary> size of our <see cref="BoundingBox"/> </summary>
		public WideVector3 GetBoundingBoxSize() => BoundingBox.Size;

		public abstract double Area { get; }

		public abstract bool Degenerate { get; }

		/// <summary> any old vertex </summary>
		public abstract Geometry.Vertex RandomVertex();

		/// <summary> the first external edge found </summary>
		public abstract void FirstExternalEdge(out Geometry.Vertex from, out Geometry.Vertex to);

		/// <summary> iff <code>from</code> and <code>to</code> form an external edge, true </summary>
		public abstract bool RandomExternalEdge(out Geometry.Vertex from, out Geometry.Vertex to, Random rnd);

		public abstract WideVector3 AveragePoint();

		/// <summary> reverse handedness </summary>
		public abstract void Reverse();

		/// <summary> make a copy that doesn't share references with this </summary>
		public abstract object Clone();

		/// <summary> six times the summed signed volumes of the tetrahedra from our triangles to the convergence point </summary>
		public abstract double SignedTetrahedronVolumeX6(in WideVector3 convergencePoint);

		public abstract int VertexCount { get; }
		/// <summary>
		/// Shared by every instance and not thread-safe, so concurrent callers of RandomVertex or
		/// DrawFaceOutline can corrupt its state.
		/// </summary>
		public static Random rnd = new Random();

		/// <summary> a reversed copy </summary>
		public abstract FlatGeometry Reversed { get; }

		/// <summary> creates an extruded volume out of our soup </summary>
		public abstract Geometry Extrude(double depth, in WideVector3 extrudeDirection, bool addLid = true, bool smooth = false);

		/// <summary> projects onto our own plane </summary>
		public abstract void StickToPlane();

		public abstract void ProjectOntoPlane(in Plane plane);

		/// <summary> could be useful for selecting parts of geometry </summary>
		public abstract bool IntersectsSphere(in WideSphere sphere);

		/// <summary> the line parameter where the line whose direction is supplied runs through our shape, else null </summary>
		internal abstract double? IntersectsLine(in WideVector3 start, in WideVector3 direction);

		internal abstract void Transform(in WideMatrix43 transform);

		/// <summary> converts our triangles into loopy faces </summary>
		public abstract IEnumerable<Geometry.LoopyFace> TrianglesToLoops(BSPUnits units);

		public class VisForm : Form
		{
			/// <summary>
			/// Optional viewing direction for the debug paint; null leaves the choice to the
			/// visualizer.
			/// </summary>
			public WideVector3? Normal { get; set; }
		}

		/// <summary> paints into the sender's client area </summary>
		public virtual void VisualizeForDebugger(object sender, PaintEventArgs e)
		{
			var graphics        = e.Graphics;
			// Throws when the sender isn't a Control, because the cast then yields null.
			var bounds          = (sender as Control).ClientRectangle;

			VisualizeForDebugger(sender, graphics, bounds);
		}

		/// <summary> draws our edges seen from above (X right, Y up), scaled to fill the bounds </summary>
		public virtual void VisualizeForDebugger(object sender, Graphics graphics, Rectangle bounds)
		{
			var box             = BoundingBox;
			if (box.IsEmpty)
				return;
			double scale        = 0.9 * Math.Min(bounds.Width / Math.Max(box.X.Size, 1e-9), bounds.Height / Math.Max(box.Y.Size, 1e-9));
			PointF Map(in WideVector3 p) => new PointF(
				(float)(bounds.Left + bounds.Width * 0.05 + (p.X - box.X.Min) * scale),
				(float)(bounds.Bottom - bounds.Height * 0.05 - (p.Y - box.Y.Min) * scale));
			foreach (var edge in Edges())
				graphics.DrawLine(Pens.Black, Map(edge.Start), Map(edge.End));
		}

		/// <summary> shows this geometry in a simple debugging form </summary>
		public void Show()
		{
			using (Form form = new Form())
			{
				form.FormBorderStyle            = FormBorderStyle.Sizable;
				form.Text                       = "contour inputs";
				form.Size                       = new Size(600, 600);
				form.Paint                      +=
					(object sender, PaintEventArgs e) =>
					{
						// Reset on every paint, so the window snaps back to the screen corner
						// whenever it repaints.
						form.Location           = new System.Drawing.Point(0, 0);
						VisualizeForDebugger(form, e);
					};
				form.ShowDialog();
			}
		}

		/// <summary> the colour of the face (of its first triangle, for a soup) </summary>
		public abstract uint Colour { get; set; }

		/// <summary> see <see cref="WideRange3"/> </summary>
		public abstract WideRange3 BoundingBox { get; }

		/// <param name="bbox"> grown to include our transformed vertices </param>
		public abstract void AddTransformedToBoundingBox(in Matrix44 objectRotation, ref Range3 bbox);

		/// <param name="bbox"> grown to include our transformed vertices </param>
		public abstract void AddTransformedToBoundingBox(in WideMatrix43 objectRotation, ref WideRange3 bbox);

		/// <summary> square of the longest triangle side </summary>
		internal abstract double LongestSideSquared();

		/// <summary> draws an outline inset towards the average point, labelling each vertex with its position </summary>
		public void DrawInset(DDC ddc, DisplayList displayList, double inset)
		{
			WideVector3 mid                 = AveragePoint();
			// Each vertex moves the fraction inset of the way towards the average point: 0 keeps
			// the outline, 1 collapses it onto the midpoint, 0.1 pulls it a tenth inwards.
			Vector3[] insetPoints           = VertexPositions().Select(v => v.pos.Lerp(mid, inset).Narrow).ToArray();
			// Repeats the first point at the end so the polyline closes; throws on a geometry with
			// no vertices.
			insetPoints                     = insetPoints.Concat(new[] {insetPoints[0]}).ToArray();
			displayList.PlacePolyLine(insetPoints, true);

			// Camera-to-world, used below so the labels face the camera.
			Matrix44 c2w                    = ((Matrix44)ddc.dc.WorldToCamera).Inverted;
			ddc.dc.FontSize                 = 0.006f;

			foreach (var p in VertexPositions())
				// place a label at each vertex
				ddc.StackTransform(() =>
				{
					// The label sits at the vertex position in the current transform while keeping
					// the camera's orientation.
					c2w.Translation         = ddc.dc.Transform.TransformCoord(p.pos.Narrow);

					// Nudges the label 0.1 along its local Z so it isn't hidden in the face it
					// labels.
					ddc.dc.Transform        = Matrix.Translate(0f, 0f, -0.1f, c2w);
					displayList.PlaceString(p.pos.ToString());
				});
		}

		/// <summary> writes our content image into SoupDump.bmp in the working directory </summary>
		public void DumpBitmap()
		{
			using (var bitmap = new Bitmap(1024, 1024))
			{
				// This Graphics is not disposed here; it lives only as long as the bitmap.
				var g                   = Graphics.FromImage(bitmap);
				g.Clear(Color.White);
				var clientArea          = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
				// A null sender tells overrides that no control owns the drawing surface.
				VisualizeForDebugger(null, g, clientArea );

				// Relative path, so the file lands in the working directory and each dump
				// overwrites the last.
				string filename = "SoupDump.bmp";
				bitmap.Save(filename);
			}
		}
	}
}

/*
 * Holds the switches, cached meshes and BSP trees behind the 3D viewport's debug drawing. Init
 * must run first, because the drawing paths dereference Portal, Plan and PlanView.
 * PlaceDebugSceneContents is the per-scene entry point: it pushes the display list, builds the
 * test solids on first use, runs CSGTest, and optionally places a line of text. CSGTest builds two
 * BSP operands on demand, combines them according to renderCSGType, keeps one result per type
 * slot, and can scatter random points classified against that result. The remaining public methods
 * recolour visible stubs by mesh size or on-screen size, and RayTests draws stored ray hits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MiviVan;

namespace Apex
{
	using static ColourExtensions;

	/// <summary>Runtime-tweakable controls for render-pipeline smoke testing and debug draws.</summary>
	internal partial class ViewPort3DRenderTests : Node
	{
		private Plan.View PlanView;
		private Plan Plan;
		private ViewPort3D Portal;

		[DontSerializeTest]
		private Random rnd = new Random();
		[DontSerializeTest]
		private bool
			angleTest,
			showDodeca,
			showConcaveBlob,
			prose;

		[DontSerializeTest]
		private RenderStyle
			renderCSGOp1,
			renderCSGOp2,
			renderCSGResult;
		[DontSerializeTest]
		private bool
			renderCSGPepper;
		[DontSerializeTest]
		private CSGType
			renderCSGType;

		/// <summary>
		/// Each of these five-slot arrays is indexed by (int)CSGType, with one slot for each of the
		/// five enum members.
		/// </summary>
		MeshWrapper[]
			cutPoly = new MeshWrapper[5];
		MeshWrapper[]
			csgMeshResult = new MeshWrapper[5];
		/// <summary>
		/// A null slot here is what makes buildResult in CSGTest compute that combination; a filled
		/// slot is reused as it is.
		/// </summary>
		BSPTree[]
			csgTreeResult = new BSPTree[5];

		/// <summary>
		/// Static, so the points build up across PepperBSP calls and instances until ResetPepper
		/// swaps in new lists.
		/// </summary>
		static List<WideVector3>
			insidePoints = new List<WideVector3>(),
			outsidePoints = new List<WideVector3>(),
			skinPoints = new List<WideVector3>();

		MeshWrapper
			csgMesh1,
			csgMesh2;
		BSPTree
			csgTree1,
			csgTree2;

		MeshWrapper
			tetraMesh,
			dodecaRightMesh,
			dodecaLeftMesh,
			concaveBlobMesh,
			grillMesh;
		Geometry
			concave2DGeom,
			dodecaWholeGeom,
			dodecaWholeGeomSmallerAndOffset;
		public static Geometry
			CorruptedGeom;
		/// <summary>
		/// Turns of one third and two thirds about the (1,1,1) diagonal; each cycles the x, y and z
		/// axes into one another.
		/// </summary>
		public static readonly WideMatrix43
			spinAxesPos = WideMatrix43.Rotated(System.Math.PI * 2 / 3, new WideVector3(1, 1, 1).Normalized, false),
			spinAxesNeg = WideMatrix43.Rotated(System.Math.PI * 4 / 3, new WideVector3(1, 1, 1).Normalized, false);

		/// <summary>
		/// Uniform scale applied to everything CSGTest draws; SetCsgTreeResult can change it.
		/// </summary>
		private float bspScale = 1;
		private FontWrapper
			spareFont;
		const string
			spareFontName = "Consolas";

		public RayTests Rays = new RayTests();

		public ViewPort3DRenderTests()
		{

		}

		public void Init(ViewPort3D portal)
		{
			Portal = portal;
			Plan = portal.Plan;
			PlanView = portal.PlanView;
		}

		[ApexResource(-5990)]
		[TypeConverter(typeof(YesNoConverter))]
		public bool ProseTest
		{
			get => prose;
			// Passes the same resource id as the attribute and asks for both property and render
			// invalidation.
			set => Transact(ref prose, value, this, -5990, Inval.Properties | Inval.Render);
		}
		bool rebuildCSGTest { get; set; }
		[ApexResource(6002)]
		[TypeConverter(typeof(EnumConverter))]
		public RenderStyle RenderCSGOp1
		{
			get => renderCSGOp1;
			set
			{
				Transact(ref renderCSGOp1, value, this, 6002, Inval.Properties | Inval.Render);
				rebuildCSGTest = true;
			}
		}
		[ApexResource(6003)]
		[TypeConverter(typeof(EnumConverter))]
		public RenderStyle RenderCSGOp2
		{
			get => renderCSGOp2;
			set
			{
				Transact(ref renderCSGOp2, value, this, 6003, Inval.Properties | Inval.Render);
				rebuildCSGTest = true;
			}
		}

		[ApexResource(6004)]
		[TypeConverter(typeof(EnumConverter))]
		public RenderStyle RenderCSGResult
		{
			get => renderCSGResult;
			set
			{
				Transact(ref renderCSGResult, value, this, 6004, Inval.Properties | Inval.Render);
				rebuildCSGTest = true;
			}
		}

		[ApexResource(6005)]
		[TypeConverter(typeof(YesNoConverter))]
		public bool RenderCSGPepper
		{
			get => renderCSGPepper;
			set
			{
				Transact(ref renderCSGPepper, value, this, 6005, Inval.Properties | Inval.Render);
				rebuildCSGTest = true;
				// Copies the flag into the portal, so Init must have set Portal before this setter
				// runs.
				Portal.RebuildEachFrame = renderCSGPepper;
			}
		}
		[ApexResource(6006)]
		[TypeConverter(typeof(EnumConverter))]
		public CSGType RenderCSGType
		{
			get => renderCSGType;
			set
			{
				Transact(ref renderCSGType, value, this, 6006, Inval.Properties | Inval.Render);
				rebuildCSGTest = true;
			}
		}

		/// <summary>
		/// Nulling these makes the next PlaceDebugSceneContents rebuild them: a null
		/// dodecaRightMesh reruns BIMFaceTestDodecahedron and a null spareFont makes a new font.
		/// CSG operands and results stay cached.
		/// </summary>
		public void ForgetTestResources()
		{
			spareFont = null;
			tetraMesh = null;
			dodecaRightMesh = null;
			dodecaLeftMesh = null;
			concaveBlobMesh = null;
			cutPoly = new MeshWrapper[5];
		}


		private void ResetPepper()
		{
			// Fresh lists are assigned rather than the old ones cleared, so any other holder of
			// the old lists keeps their contents.
			insidePoints = new List<WideVector3>();
			outsidePoints = new List<WideVector3>();
			skinPoints = new List<WideVector3>();
		}

		DisplayList PortalDebugList
		{
			get; set;
		}

		/// <summary>
		/// Each call draws 30 random points in the cube from -scope to scope on every axis. A point
		/// inside the tree is coloured blue and recorded. Otherwise, if a 0.5-radius sphere around
		/// it is not completely outside, it counts as a skin point and is coloured green. Every
		/// accumulated inside point is then redrawn in blue and every skin point in orange.
		/// </summary>
		private void PepperBSP(MeshCollection meshCollection,DDC ddc, BSPTree bsp, float scope)
		{
			Portal.RebuildEachFrame = true;
			IDC dc = ddc.dc;
			WideVector3
				xyz = new WideVector3();

			for(int i=0; i < 30; i++)
			{
				// With scope 10, a NextDouble of 0.25 gives 0.25*20-10 = -5, so each coordinate
				// falls in [-10, 10).
				xyz = new WideVector3(rnd.NextDouble() * (scope+scope) - scope, rnd.NextDouble() * (scope + scope) - scope, rnd.NextDouble() * (scope + scope) - scope);
				if (bsp.PointIsInside(in xyz))
				{
					ddc.Colour(System.Drawing.Color.Blue);
					insidePoints.Add(xyz);
				}
				else
				{
					WideSphere sphere = new WideSphere() { Centre= xyz,Radius=0.5 };
					// This treats points that lie just outside the solid but within 0.5 of its
					// boundary as skin.
					if (!bsp.SphereCompletelyOutside(ref sphere))
					{
						ddc.Colour(System.Drawing.Color.Green);
						skinPoints.Add(xyz);
					}
				}
				// The push/pop pair stops the per-point scale and translation from leaking into
				// later draws.
				dc.PushTransform(63);
				dc.Transform=Matrix.IdScale(0.2f).Translate(xyz.Narrow);
				PortalDebugList.PlaceUnitCircle(CircleType.Solid);
				dc.PopTransform(63);
			}
			ddc.Colour(System.Drawing.Color.Blue);

			foreach (WideVector3 p in insidePoints)
			{
				dc.PushTransform(64);
				dc.Transform = Matrix.IdScale(0.2f).Translate(p.Narrow);
				PortalDebugList.PlaceUnitCircle(CircleType.Solid);
				// The second circle is turned 90 degrees about Y against the first, so each marker
				// is a crossed pair that still shows when seen edge-on.
				dc.Transform = Matrix.IdRotateY(AngleExtensions.DegreesToRadians(90)) * dc.Transform;
				PortalDebugList.PlaceUnitCircle(CircleType.Solid);
				dc.PopTransform(64);
			}
			ddc.Colour(System.Drawing.Color.Orange);
			foreach (WideVector3 p in skinPoints)
			{
				dc.PushTransform(64);
				dc.Transform = Matrix.IdScale(0.2f).Translate(p.Narrow);
				PortalDebugList.PlaceUnitCircle(CircleType.Solid);
				dc.Transform = Matrix.IdRotateY(AngleExtensions.DegreesToRadians(90)) * dc.Transform;
				PortalDebugList.PlaceUnitCircle(CircleType.Solid);
				dc.PopTransform(64);
			}
		}
		/// <summary>
		/// Places an externally built tree in the Thingy slot. Because that slot is then non-null,
		/// buildResult reuses the tree instead of recomputing it. It writes the backing fields
		/// directly, which skips Transact and the Portal.RebuildEachFrame update.
		/// </summary>
		internal void SetCsgTreeResult(BSPTree bsp, float bspScale, DDC ddc)
		{
			renderCSGType = CSGType.Thingy;
			csgTreeResult[(int)renderCSGType] = bsp;
			csgMeshResult[(int)renderCSGType] = MeshEmitter.BuildMesh(ddc.Meshes, bsp, PlanView, "CSG result " + renderCSGType.ToString(), true);
			renderCSGPepper = true;
			this.bspScale = bspScale;
			
		}

		/// <summary>
		/// The wire and solid lists are the same list. The three lambdas build on demand: each
		/// operand is built only while its mesh is null, and the result only while its type slot is
		/// null.
		/// </summary>
		private void CSGTest(DDC ddc , DisplayList dList)
		{
			DisplayList
				dListLines = dList,
				dListSolid = dList;
			Action
				buildOp1 = () =>
				{
					if (csgMesh1 == null)
					{
						// Reseeding the shared generator before each construction makes the tree
						// build consume the same random sequence every time it runs.
						FlatGeometry.rnd = new Random(790925131);
						csgTree1 = new BSPTree(dodecaWholeGeomSmallerAndOffset, FlatGeometry.rnd,ddc.dc);
						this.Plan.AddDebugLine($"{csgTree1.AllNodes().Count().ToString()} bsp op1 nodes, {csgTree1.FacesInAllNodes().Count()} faces");
						csgMesh1 = MeshEmitter.BuildMesh(ddc.Meshes, csgTree1, PlanView, "csg operand 1", true);
					}
				},
				buildOp2 = () =>
				{
					if (csgMesh2 == null)
					{
						FlatGeometry.rnd = new Random(790925193);
						csgTree2 = new BSPTree(dodecaWholeGeom, FlatGeometry.rnd,ddc.dc);
						this.Plan.AddDebugLine($"{csgTree2.AllNodes().Count().ToString()} bsp op2 nodes");
						csgMesh2 = MeshEmitter.BuildMesh(ddc.Meshes, csgTree2, PlanView, "csg operand 2", true);
					}
				},
				buildResult = () =>
				{
					// Rebuilding the result first nulls both operand meshes, so the operand trees
					// are rebuilt from their seeds. It also clears the pepper points, which were
					// classified against the previous result.
					if (csgTreeResult[(int)renderCSGType] == null)
					{
						csgMesh1 = null;
						csgMesh2 = null;
						buildOp1();
						buildOp2();
						FlatGeometry.rnd = new Random(790925318);
						ResetPepper();
						BSPUnits
							units = new BSPUnits(1);
						// This local generator hides the field, and the combine operations get an
						// unseeded one.
						Random rnd = new Random();
						BSPTree
							result = null;

						switch (renderCSGType)
						{
							case CSGType.Union:
								result = csgTree1.Union(csgTree2, rnd, ddc.dc);
								break;
							case CSGType.Intersect:
								result = csgTree1.Intersect(csgTree2, rnd, ddc.dc);
								break;
							case CSGType.AMinusB:
								result = csgTree1.Subtract(csgTree2, rnd, ddc.dc);
								break;
							case CSGType.BMinusA:
								result = csgTree2.Subtract(csgTree1, rnd, ddc.dc);
								break;
							// Thingy is a sphere scaled 5 and moved 5 along x, unioned with
							// operand 1; operand 2 is then subtracted from that union.
							case CSGType.Thingy:
								WideVector3
									scale = new WideVector3(5, 5, 5),
									offset = new WideVector3(5, 0,0);
								Geometry
									thingyGeom = Solids.BuildSphere(WideMatrix43.Scaled(scale).Translate(offset), 
									System.Drawing.Color.Pink.ARGB(), 
									units, 1
									);
								BSPTree
									thingyBSP = new BSPTree(thingyGeom,rnd,ddc.dc);
								result = csgTree1.Union(thingyBSP, rnd, ddc.dc).Subtract(csgTree2,rnd, ddc.dc);
								break;
						}
						csgTreeResult[(int)renderCSGType] = result;
						this.Plan.AddDebugLine($"{result.AllNodes().Count().ToString()} bsp result nodes");
						csgMeshResult[(int)renderCSGType] = MeshEmitter.BuildMesh(ddc.Meshes, result, PlanView, "CSG result " + renderCSGType.ToString(), true);
					}
				};

			// Everything below is drawn at bspScale inside push/pop pair 65.
			ddc.dc.PushTransform(65);
			ddc.dc.Transform = Matrix.IdScale(bspScale);

			if(renderCSGOp1 != RenderStyle.None)
			{
				buildOp1();
				// In wire mode the face outlines are drawn and the mesh is still placed, with 100
				// passed as a second colour argument. In other modes the mesh is plain red.
				if (renderCSGOp1 == RenderStyle.Wire)
				{
					csgTree1.VisualizeFaceOutlines(ddc, dListLines, true);
					ddc.Colour(System.Drawing.Color.Red, 100);
				}
				else
				{
					ddc.Colour(System.Drawing.Color.Red);
				}
				dListSolid.PlaceMesh(csgMesh1);
			}

			if (renderCSGOp2 != RenderStyle.None)
			{
				buildOp2();
				if (renderCSGOp2 == RenderStyle.Wire)
				{
					csgTree2.VisualizeFaceOutlines(ddc, dListLines, true);
					ddc.Colour(System.Drawing.Color.Green, 100);
				}
				else
				{
					ddc.Colour(System.Drawing.Color.Green);
				}
				dListSolid.PlaceMesh(csgMesh2);
			}

			if (renderCSGResult != RenderStyle.None)
			{
				buildResult();
				if (renderCSGResult == RenderStyle.Wire)
				{
					csgTreeResult[(int)renderCSGType].VisualizeFaceOutlines(ddc, dListLines, true);
					ddc.Colour(System.Drawing.Color.Blue, 100);
				}
				else
				{
					ddc.Colour(System.Drawing.Color.Blue);
				}
				dListSolid.PlaceMesh(csgMeshResult[(int)renderCSGType]);
			}

			if(renderCSGPepper)
			{
				// Peppering builds the result even when RenderCSGResult is None, and samples
				// within plus or minus 10.
				buildResult();
				PepperBSP(ddc.Meshes, ddc, csgTreeResult[(int)renderCSGType], 10);
			}
			ddc.dc.PopTransform(65);
		}


		MeshWrapper BuildTetraMesh(DDC ddc)
		{
			// Builds the mesh once and returns the cached one after that.
			tetraMesh = tetraMesh ?? Solids.BuildTetraMesh(ddc);
			return tetraMesh;
		}

		/// <summary>
		/// Builds the test solid split into right and left halves, plus whole and scaled copies used as CSG operands.
		/// </summary>
		void BIMFaceTestDodecahedron(MeshCollection meshCollection, DDC ddc, uint colour)
		{
			BSPUnits
				units = new BSPUnits(1);
			List<WideVector3[]>
				fanPoints = Solids.CubeFaces(3);
			// The plane with normal (0,0,1) and offset 0 is z = 0. The solid is split there twice,
			// with the bool choosing which half is kept.
			Plane
				lr = new Plane(new Vector4(0, 0, 1, 0));
			WideVector3
				scale;
			Geometry
				rightGeom = new();
			rightGeom.AddFans(fanPoints, units, colour);
			Plan.View
				pv = this.PlanView;

			dodecaRightMesh = MeshEmitter.BuildMeshPossiblySmooth(meshCollection, rightGeom.SplitFaces(in lr, false,units,ddc.dc), pv, "dodecaRight", false, true);
			dodecaLeftMesh = MeshEmitter.BuildMeshPossiblySmooth(meshCollection, rightGeom.SplitFaces(in lr, true, units, ddc.dc), pv, "dodecaLeft", false, true);
			dodecaWholeGeom = new Geometry();
			dodecaWholeGeom.AddFans(fanPoints, units, colour);
			dodecaWholeGeomSmallerAndOffset = new Geometry();
			// Halving z gives the flattened copy that CSGTest uses as operand 1. It is also
			// published through the static CorruptedGeom.
			scale = new WideVector3(1, 1, 0.5);
			dodecaWholeGeomSmallerAndOffset.AddFans(fanPoints, units, colour, WideMatrix43.Scaled(scale)); 
			CorruptedGeom = dodecaWholeGeomSmallerAndOffset;
		}

		/// <summary>
		/// Five points: an apex at y = scale, three base points at y = -1/3, and ps[4] on the axis
		/// at 0.7*scale. The last three faces meet at ps[4] instead of closing the base, which
		/// dents the solid inwards. For scale 1, z = 2*sqrt(2)/3, about 0.943.
		/// </summary>
		private static List<WideVector3[]> DentedTetra(double scale)
		{
			float
				z = (float)(scale * 2 * System.Math.Sqrt(2) / 3);
			WideVector3[]
				ps = {
					new WideVector3( 0      ,               scale  ,  0 ),
					new WideVector3( z      , -1f / 3    ,  0 ),
					new WideVector3(  -z    , -1f / 3    ,  z ),
					new WideVector3(  -z    , -1f / 3    , -z ),
					new WideVector3(  0      ,              (scale * 0.7),  0 ),
				};		

			List<WideVector3[]>
				fanPoints = new List<WideVector3[]>
				{
					new WideVector3[] {ps[0], ps[3], ps[1]},
					new WideVector3[] {ps[0], ps[1], ps[2]},
					new WideVector3[] {ps[0], ps[2], ps[3]},
					new WideVector3[] {ps[3], ps[2], ps[4] },
					new WideVector3[] {ps[2], ps[1], ps[4] },
					new WideVector3[] {ps[1], ps[3], ps[4] },
				};
			return fanPoints;
		}

		/// <summary>
		/// Call this to launch a round of debug drawing whenever ViewPort3D.PlaceDebugScene is invoked
		/// </summary>
		internal void PlaceDebugSceneContents(RenderContext context, DisplayList dList)
		{
			// Returning before any push means there is nothing to unwind.
			if (dList is null) return;
			var portal = context.PlanView.Plan.Portal;
			DDC ddc = context.DDC;
			// PushDisplayList, Embed and PushTransform(60) are undone at the end in reverse order,
			// so they must stay matched.
			ddc.PushDisplayList(dList, context);
			IDC dc = ddc.dc;
			dc.ConsoleWriteLine("PlaceDebugScene");
			Plan plan = this.Plan;

			ddc.current = new IfcStub();
			context.Embed(ddc);
			if( spareFont == null)
				spareFont = ddc.NewFont(spareFontName);
			var dTick = plan?.DSceneTick;
			var fTick = plan?.FSceneTick;

			dc.PushTransform(60);

			dList.PlaceGrid(false, 10);

			// dodecaRightMesh stands in for all the dodecahedron data. CSGTest reads
			// dodecaWholeGeom and its scaled copy, so this must run before CSGTest.
			if (dodecaRightMesh == null)
				BIMFaceTestDodecahedron(ddc.Meshes, ddc, System.Drawing.Color.Pink.ARGB());

			if (angleTest)
			{
				if (tetraMesh == null)
				{
					tetraMesh = BuildTetraMesh(ddc);

				}

				ddc.Colour(System.Drawing.Color.Black);
				dc.LineWidth = portal.LineWidth;

				dc.PushTransform(61);
				if (showDodeca)
				{
					dList.PlaceMesh(dodecaRightMesh);
					// Raises the left half 0.1 in y above the right half so the two are told
					// apart.
					dc.Transform = Matrix.Translate(0, 0.1f, 0, dc.Transform);
					ddc.Colour(System.Drawing.Color.Brown);
					dList.PlaceMesh(dodecaLeftMesh);
				}
				if (showConcaveBlob)
				{
					dc.Transform = Matrix.IdScale(1);
					ddc.Colour(System.Drawing.Color.Orange);
					dList.PlaceMesh(concaveBlobMesh);
					ddc.Colour(System.Drawing.Color.Black);
					concave2DGeom.PlaceFaceEdges(dList);
				}
				dc.Transform = Matrix.IdTranslate(3, 15, -20);
				dc.PopTransform(61);

			} 
			CSGTest(ddc, dList);

			if (ProseTest)
			{
				ddc.DefaultFont.Use();
				for (int i = 0; i < 1; i++)
				{
					// Text is drawn at one tenth scale, and each line steps 0.015 along z.
					dc.Transform = Matrix.IdScale(0.1f, 0.1f, 0.1f).Translate(-0.006f, 0, i * 0.015f);
					ddc.Colour(System.Drawing.Color.Blue);
					ddc.SolidDisplayList.PlaceString("//0123456789 insert lots of (non-copyrighted) text here for testing purposes");

				}
			}
			dc.PopTransform(60);
			context.Unembed();
			ddc.PopDisplayList(context);
		}

		/// <summary>
		/// Draws 100-unit axes from the origin of xform: X red, Y green, Z blue. whiten moves each
		/// colour towards white, and 0 leaves it pure.
		/// </summary>
		private static void ShowAxes(DisplayList dList, DDC ddc, in WideMatrix43 xform, float whiten =0)
		{
			IDC dc = ddc.dc;
			dc.PushTransform(0);
			dc.SetDashStyle(0, 1, 0);
			dc.LineWidth = 5;
			dc.Transform = xform.Narrow;
			ddc.Colour(System.Drawing.Color.Red.InterpolateTowards(System.Drawing.Color.White,whiten));
			dList.PlaceLineSegment(Vector3.Zero, new Vector3(100, 0, 0));
			ddc.Colour(System.Drawing.Color.Green.InterpolateTowards(System.Drawing.Color.White, whiten));
			dList.PlaceLineSegment(Vector3.Zero, new Vector3(0, 100, 0));
			ddc.Colour(System.Drawing.Color.Blue.InterpolateTowards(System.Drawing.Color.White, whiten));
			dList.PlaceLineSegment(Vector3.Zero, new Vector3(0, 0, 100));
			dc.PopTransform(0);
		}

		static void SpiralTest(RenderContext context, DisplayList dList, double dtick)
		{
			MiviVan.IFC4x3rc3.IfcThirdOrderPolynomialSpiral spiral = new ();

			// The spiral is set up from the tick before it is drawn, so the drawn shape follows
			// the tick.
			spiral.TestSetup( dtick);

			spiral.TestDraw(context, dList, System.Drawing.Color.LightGreen);
		}

		/// <summary>Make a square that's completely bound between the near and far clipping plane. Place a line segment between each pair of corners</summary>
		private void DrawCenterSquare(DDC ddc, DisplayList dList)
		{
			IDC dc = ddc.dc;
			dc.PushTransform(0);
			ddc.Colour(System.Drawing.Color.Black);
			dc.LineWidth = 2;
			dc.SetDashStyle(0, 1, 0);
			// The square's corners come from the pick matrix in view space and are each mapped to
			// world space through viewToWorld. The transform is therefore reset to identity. The
			// loops draw all six pairs, (0,1) (0,2) (0,3) (1,2) (1,3) (2,3): four sides and both
			// diagonals.
			Vector3[] wcenterPoints = Frustum.CenterSquareViewSpace(new WideMatrix44(Portal.viewToPick)).Select(v => Portal.viewToWorld.TransformCoord(v.XY1)).ToArray();
			dc.Transform = Matrix.Identity;
			for (int i = 0; i < 3; i++)
				for (int j = i + 1; j < 4; j++)
					dList.PlaceLineSegment(wcenterPoints[i], wcenterPoints[j]);

			dc.PopTransform(0);
		}

		private void DrawSights(IDC dc)
		{
			dc.PushTransform(69);
			dc.PopTransform(69);
		}

		/// <summary>
		/// Turn complexity into a different colour override, but don't change the colour on the original.
		/// </summary>
		public void ColourStubsByComplexity(ViewPort3D portal)
		{
			foreach (var dlInfo in portal.MainDisplayLists(ViewPort3D.ListConstraint.Solids | ViewPort3D.ListConstraint.SingleCluster))
			{
				var cluster = dlInfo.Root as IfcQuickLoad;
				foreach (IfcStub stub in cluster.VisibleStubs)
				{
					int ct = stub.MeshIndexCount;
					double resultColour, complexity = System.Math.Log10(ct) * 0.2 - 0.1;
					resultColour = (1 - complexity.Clamp01()) * 255;
					stub.ColourAndAlphaOverride = System.Drawing.Color.Red.ARGB() | ((uint)resultColour * 257);
				}
			}
		}
		/// <summary>
		/// Debug: works out the forwards silhouette of every visible product, as the take-off
		/// statistics would, whether or not it is already stored.
		/// </summary>
		public static void SquashEverythingAsIfForwardsSilhouettes(RenderContext context, IDC dc)
		{
			// Counts each visible stub handed to the silhouette calculation, for the summary line.
			int count = 0;
			foreach (var dlInfo in context.PlanView.Plan.Portal.MainDisplayLists(ViewPort3D.ListConstraint.Solids | ViewPort3D.ListConstraint.SingleCluster))
			{
				foreach (IfcStub stub in (dlInfo.Root as IfcQuickLoad).VisibleStubs)
				{
					stub.GenerateComplicatedForwardSilhouetteStatsForAggregates(context, IfcStub.Calculate.Yes);
					count++;
				}
			}
			dc.ConsoleWriteLine($"forwards silhouettes of {count} products");
		}
		/// <summary>
		/// Draws a grid into a fresh debug display list between Begin and End, then requests a
		/// repaint. Each visible stub is coloured by its estimated on-screen size: cDimension =
		/// log10(size)/10, clamped. A size of 100 gives 0.2, then 51, then 51*257 in the low two
		/// bytes ORed onto red. sizeRange collects every size.
		/// </summary>
		public void ConsiderImpostorSizes(ViewPort3D portal)
		{
			Range1
				sizeRange = Range1.Empty;
			DisplayList
				debugDL = PlanView.NewDebugDisplayList;
			debugDL.Begin();
			DDC ddc = portal.Ddc;
			IDC dc = portal.Dc;
			dc.LineWidth = 1.5f;
			dc.SetDashStyle(0, 1, 0);
			dc.PushTransform(0);
			// The grid is placed using the inverse of the world-to-camera transform shifted 30
			// units along camera z.
			dc.Transform = Matrix.Inverse((Matrix)(portal.worldToCamera * Matrix.IdTranslate(0, 0, -30)));
			ddc.Colour(System.Drawing.Color.Black);
			debugDL.PlaceGrid(true, 10);
			Matrix 
				objToScreen = portal.worldToCamera.Inverted * (Matrix)portal.WorldToPick;
			var sides = Range3.BoundingBoxLineIndices;
			foreach (var dlInfo in portal.MainDisplayLists(ViewPort3D.ListConstraint.Solids | ViewPort3D.ListConstraint.SingleCluster))
			{
				var cluster = dlInfo.Root as IfcQuickLoad;
				foreach (IfcStub stub in cluster.VisibleStubs)
				{
					int
						ct = stub.MeshIndexCount;
					double
						complexity = System.Math.Log10(ct) * 0.2 - 0.1;
					complexity.Clamp01();
					ddc.Colour(System.Drawing.Color.Green);
					var range = new Range3(dc,stub.MeshPtr);
					double
						dimension = stub.VisibleSizeEstimate(portal, objToScreen),
						cDimension = (System.Math.Log10(dimension) / 10).Clamp01(),
						totalMetric = (System.Math.Log10(ct) / System.Math.Log10(dimension + 0.01) + 110) / 290;
					totalMetric.Clamp01();
					sizeRange.Include((float)dimension);
					stub.ColourAndAlphaOverride = System.Drawing.Color.Red.ARGB() | ((uint)(cDimension * 255) * 257);
				}
			}
			dc.PopTransform(0);
			debugDL.End(PlanView, false);
			PlanView.RequestRepaint();
		}
		/// <summary>
		/// None skips a shape. Wire draws face outlines plus the mesh. Solid draws the mesh alone.
		/// </summary>
		public enum RenderStyle
		{
			None,
			Wire,
			Solid
		}
		/// <summary>
		/// The values 0 to 4 double as the indexes into the CSG result arrays.
		/// </summary>
		public enum CSGType
		{
			Union, Intersect, AMinusB, BMinusA,Thingy
		}

		public class RayTests
		{
			List<RayTest> rayTests;

			struct RayTest
			{
				public Line3 ray;
				public Vector3? worldHit;

			}

			/// <summary>
			/// Only rays with a hit are drawn: a line from the start to the hit, a number at the
			/// start, and a hollow circle scaled 0.25 at the hit. hitNo counts hits only, so the
			/// labels are consecutive.
			/// </summary>
			public void DrawRayTests(DisplayList dList)
			{
				if (dList is null || rayTests is null)
					return;
				dList.dc.PushTransform(0);
				dList.dc.Transform = Matrix.Identity;
				dList.dc.GroundColour = System.Drawing.Color.Blue.ARGB();
				dList.dc.SetDashStyle(0, 1, 0);
				int
					hitNo = 0;
				foreach (var r in rayTests)
				{
					var
						rt = r;
					dList.dc.LineWidth = 1;

					if (rt.worldHit.HasValue)
					{
						dList.PlaceLineSegment(rt.ray.Start,  rt.worldHit.Value);
						dList.dc.LineWidth = 3;
						dList.dc.PushTransform(0);
						dList.dc.Transform = Matrix.IdTranslate(rt.ray.Start);
						dList.dc.FontSize = 0.050f;
						dList.PlaceString(hitNo.ToString(), null);
						if (rt.worldHit.HasValue)
						{
							dList.dc.Transform = Matrix.IdScale(0.25f).Translate(rt.worldHit.Value);
							dList.PlaceUnitCircle(CircleType.Hollow, 6.2831855f);
						}
						dList.dc.PopTransform(0);
						++hitNo;
					}
				}
				dList.dc.PopTransform(0);
			}
		}
	}

}

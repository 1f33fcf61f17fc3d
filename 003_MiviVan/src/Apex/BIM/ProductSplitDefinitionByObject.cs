using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MiviVan;

namespace Apex.BIM
{
	[ApexResource(ClassID.ProductSplitDefinitionByObject)]
    public partial class ProductSplitDefinitionByObject : ProductSplitDefinition
    {
		public override int DisplayVersion { get => serialisedAsVersion; }

		public enum CutAdjustment { Pre, Middle, Post }
		public enum ByObjectCutStyle
		{
			Line, // main band - enough information has been provided
			Plane, // fall back to planeMiddle objects only - may or may not be good enough
			Stack // fall back when cutter objects would appear to be stacked up on each other
		};

		public ProductSplitDefinitionByObject()
		{
		}

		public CutAdjustment CutType { get => cutType; set => cutType = value; }

		// To allow conversion if file has version <9
		private int serialisedAsVersion = ProductSplitDefinitions.Version;

		private int originationVersion = ProductSplitDefinitions.Version;

		private Guid[] cutters;

		/// <summary>
		/// Cutters must be set before this is read; a null array throws in Concat.
		/// </summary>
		public override IEnumerable<Guid> AllInputGuids { get => base.AllInputGuids.Concat(cutters); }

		public Guid[] Cutters { get => cutters; set => cutters = value; }

		private CutAdjustment cutType = CutAdjustment.Middle;

		private int partsUsed = 0;

		/// <summary>
		/// How many parts the last run used.
		/// </summary>
		public override int PartsUsed => partsUsed;

		/// <summary>
		/// How many parts were generated across all runs - each run may use only part of these.
		/// </summary>
		public override int PartsGenerated { get => partsGenerated; set => partsGenerated = value; }

		/// <summary>
		/// One cut per cutter gives at most one more part than cutters, e.g. 3 cutters give up to 4
		/// parts.
		/// </summary>
		public override int MaxSplits => Cutters.Length + 1;

		/// <summary>
		/// Splits the source object by the planes of the cutter objects, sortable cuts first and unsortable cuts after,
		/// then creates a divided copy of the source object for each resulting part.
		/// </summary>
		/// <param name="planView">The plan-view context for selection and coordinate space.</param>
		/// <param name="wasUseful">Supplies an out value to indicate whether the split managed to produce distinct new primitives.</param>
		/// <returns>The guids of the parts used.</returns>
		public override Guid[] Apply(Plan.View planView, out bool wasUseful)
		{
			wasUseful = false;
			partsUsed = 0;

			if (serialisedAsVersion > ProductSplitDefinitions.Version)
			{
				InstrumentCut(string.Format("futuristic version {0}", serialisedAsVersion), null);
			}

			IfcAllQuickLoads allLoads = planView.Plan.CombinedQuickLoads;
			IIfcProductRoot productsRoot = allLoads.Locate(SourceGuid, Meshness.Yes);
			if (productsRoot == null)
				return null;

			IfcStub cuttee = productsRoot.GuidToProduct(SourceGuid, Meshness.Yes) as IfcStub;

			if (cuttee == null || cuttee.IsSplit)
				return null;

			if (!cuttee.HasMesh)
				return null;

			if (cuttee.Parent == null)
				return null;

			BSPUnits units = new BSPUnits(cuttee.Scale);

			IDC dc = planView.DDC.dc;

			Vector3 cutteeDirectionEObjectSpace = default(Vector3);
			// Recalculate only when no cached planes exist at all; once planes are cached, re-runs
			// reuse them and the recorded hit flags so the same cuts and part count come out each
			// time.
			bool recalc = (sortableUnitPlanes?.Length ?? 0) + (unsortableUnitPlanes?.Length ?? 0) == 0;
			InitObjectSpaceConversions(cuttee, dc);

			if (recalc)
			{
				Rep cutteeRep = new Rep();

				Matrix44 cutteeObjectToWorld = cuttee.ObjectToWorldTransform;
				InstrumentCut("cuttee o2w (apply)", cutteeObjectToWorld.Wide);
				Vector3[] cutteeHullPointsRObject = Hull.GetConvexHullPoints(cuttee.MeshPtr, dc).ToArray();

				// The cuttee isn't considered a cutter, it serves as extent to a finite fit line.
				dc.ConsoleWriteLine("cuttee:");
				if (!cutteeRep.InitFromPoints(dc, cutteeHullPointsRObject, cutteeObjectToWorld, originationVersion, this))
					return null;

				// Kept so RearrangeSplits can order the parts along the cuttee's fitted line in
				// its own object space.
				cutteeDirectionEObjectSpace = cutteeObjectToWorld.Inverted.TransformNorm(cutteeRep.directionWorld);
				// Collect the cutter transforms and go into object space for the cuttee.
				// Use relative cutter-cuttee positions to get a better order.
				// Precalc everything so cutters don't have to change position between precalc and apply.

				// Find crosswise distances (dot of cutter planes with cuttee line or plane normal)
				List<SortableCut> cutOrder = GetSortedCuts(dc, allLoads, cuttee, cutteeHullPointsRObject, cutteeRep, cutType, units, originationVersion);

				CutByObjectDebugTool.Cuts = cutOrder;
				CutByObjectDebugTool.Cuttee = cuttee;

				// Lets precalc the planes too, so the SortableCuts don't need to know what space they live in and can't get out of sync with their planes.

				sortableUnitPlanes = cutOrder
					.Where(cut => cut.SortParameter < double.MaxValue)
					.Select(cut => ObjectToUnit(cut.ObjectSpacePlane))
					.ToArray();
				sortableKidGenerated = new bool[sortableUnitPlanes.Length + 1];

				unsortableUnitPlanes = cutOrder
					.Where(cut => cut.SortParameter == double.MaxValue)
					.Select(cut => ObjectToUnit(cut.ObjectSpacePlane))
					.ToArray();
				unsortableHits = new List<bool>();
			}

			List<Division> lumps = new List<Division>();

			// Sortable cuts run first and peel the mesh into ordered lumps; unsortable cuts then
			// split every lump produced so far.
			wasUseful = ApplySortableCuts(
				planView,
				cuttee,
				units,
				dc,
				recalc,
				sortableUnitPlanes,
				sortableKidGenerated,
				lumps,
				out bool hasColours);

			wasUseful |= ApplyUnsortableCuts(
				planView,
				units,
				dc,
				recalc,
				unsortableUnitPlanes,
				unsortableHits,
				ref lumps);

			// Both cut passes keep every face somewhere, so an empty result means the source mesh
			// had no faces to start with.
			if (lumps.Count == 0)
				throw new Exception("Mesh evaporated during split (by object)");

			cuttee.IsSelected = false;

			cuttee.HideMeshPtrForSplitting(this);

			planView.TexAndColourManager.TextureContext = cuttee;

			// chunkIndices is only written on the first run; later runs replay it so each part
			// keeps its guid even if chunk centres move.
			if (recalc)
			{
				// If we were too early to have a useful cutteeDirection, we must rerun anyway, so store it.
				chunkIndices = RearrangeSplits(lumps, cutteeDirectionEObjectSpace);
			}
			else
			{
				// We will otherwise never have worked out the indices into the permutation the ordering induced.

				// Recover lumps as they should be arranged on above run
				List<Division> persistentLumps = new List<Division>();
				// Assumes this run produced the same lump count as the recalculating run; the
				// cached hit flags are what keep the counts equal.
				for (int i = 0; i < chunkIndices.Length; i++)
				{
					int index = chunkIndices[i];
					persistentLumps.Add(lumps[index]);
				}
				lumps = persistentLumps;
			}

			int multiPartIndex = 0;
			foreach (Division lump in lumps)
			{
				List<FlatGeometry> mpiFaces = lump.Content;

				MeshWrapper mpiMeshWrapper = 
					MeshEmitter.BuildMeshPossiblySmooth(
						productsRoot.Meshes, 
						mpiFaces, 
						planView, 
						"osplit", 
						smooth: false, 
						hasColours: hasColours);

				// Parts are reused by index across runs and only appended, so earlier guids stay
				// stable and partsGenerated only grows.
				if (multiPartIndex >= parts.Count)
				{
					ProductSplitDefinition.Part newPart = new ProductSplitDefinition.Part(cuttee, null);
					parts.Add(newPart);
					partsGenerated = parts.Count;
				}

				IfcStub subStub = cuttee.MakeDividedCopy(mpiMeshWrapper, parts[multiPartIndex].guid, planView.Plan, cuttee);
				parts[multiPartIndex].ApplyAttributesTo(subStub);
				// Alternate parts are selected, e.g. parts 0, 2, 4, so neighbours can be told
				// apart.
				subStub.IsSelected = (multiPartIndex & 1) == 0;

				MeshReduction.ReduceMesh(null, subStub, allowConsolidation: true, propagateToParents: true);

				cuttee.CauseRebuild();

				multiPartIndex++;
			}

			partsUsed = multiPartIndex;
			Applied = true;

			return UsedPartGuids().ToArray();
		}

		/// <summary>
		/// A basic sanity check for the zero-epsilon distance equality test with the unsorted mesh coordinates.
		/// </summary>
		private void RandomlyDegradePlaneQuality()
        {
			Random rnd = new Random();
			WideVector3 halfTip = new WideVector3( 0.15, 0.15, 0.15 );
			Func<Plane, Plane> deltaWeirdCoordinate = p =>
			{
				// Don't deliberately alter sign or shape, just make distance that zero epsilon match very unlikely.
				WideVector3 trinkets = new WideVector3(
					rnd.NextDouble() * halfTip.x + 1.0,
					rnd.NextDouble() * halfTip.y + 1.0,
					rnd.NextDouble() * halfTip.z + 1.0
					);
				WideVector3 normal = p.Normal;
				normal *= trinkets;
				return new Plane(ref normal, p.d);
			};

			// Challenge count equality, but not order equality.
			for (int i = 0; i < this.sortableUnitPlanes.Length; i++)
			{
				sortableUnitPlanes[i] = deltaWeirdCoordinate(sortableUnitPlanes[i]);
			}
			for (int i = 0; i < this.unsortableUnitPlanes.Length; i++)
			{
				unsortableUnitPlanes[i] = deltaWeirdCoordinate(unsortableUnitPlanes[i]);
			}
		}

		/// <summary>
		/// Splits every division so far by each of the unsortable planes in turn.
		/// </summary>
		/// <param name="planView"></param>
		/// <param name="units"></param>
		/// <param name="dc"></param>
		/// <param name="recalc"></param>
		/// <param name="unsortablePlanes"></param>
		/// <param name="unsortableHits"></param>
		/// <param name="divisionsSoFar"></param>
		/// <returns>true if any cut produced non-degenerate geometry on both sides.</returns>
		private bool ApplyUnsortableCuts(Plan.View planView, BSPUnits units, IDC dc,
			bool recalc,
			Plane[] unsortablePlanes,
			List<bool> unsortableHits,
			ref List<Division> divisionsSoFar)
        {
			bool anythingDidIntersect = false;
			if (recalc)
				unsortableHits.Clear();

			int uhIndex = 0;
			for (int unsortableCutIndex = 0; unsortableCutIndex < unsortablePlanes.Length; unsortableCutIndex++)
			{
				// Swap items from divisions so far to generate ones to live here
				List<Division> intersectingDivisions = new List<Division>();
				foreach (Division pathItem in divisionsSoFar)
				{
					List<FlatGeometry> faces = pathItem.Content;
					// uhIndex walks unsortableHits in the same nested order it was filled on
					// recalc: plane by plane, then division by division. Changing either loop
					// order breaks replay.
					if (!recalc && !unsortableHits[uhIndex++])
                    {
						Division materialDisc = new Division(faces);
						intersectingDivisions.Add(materialDisc);
						continue;
					}

					Geometry heavyComponent = new Geometry(faces, null);

					SplitIntoPiles(
						false,
						planView,
						units,
						dc,
						heavyComponent,
						unsortablePlanes[unsortableCutIndex],
						out List<FlatGeometry> leftFaces,
						out List<FlatGeometry> rightFaces 
					);

					// This can be combined into SplitIntoPiles when not recalc
					bool genuineIntersection = !recalc || leftFaces.Any() == rightFaces.Any();

					if (genuineIntersection)
					{
						Division left = new Division(leftFaces);
						intersectingDivisions.Add(left);

						Division right = new Division(rightFaces);
						intersectingDivisions.Add(right); 

						if (!anythingDidIntersect && FlatGeometry.AnythingNonDegenerate(leftFaces) && FlatGeometry.AnythingNonDegenerate(rightFaces))
							anythingDidIntersect = true;
					}
					else
						intersectingDivisions.Add(pathItem);

					// One flag is recorded per division per plane, so the list length equals the
					// sum of division counts seen by each plane.
					if (recalc)
						unsortableHits.Add(genuineIntersection);
				}
				divisionsSoFar = intersectingDivisions;
			}

			return anythingDidIntersect;
		}

		/// <summary>
		/// Cuts the source mesh by the sorted planes in order, peeling off one division per plane.
		/// </summary>
		/// <param name="planView"></param>
		/// <param name="cuttee"></param>
		/// <param name="units"></param>
		/// <param name="dc"></param>
		/// <param name="recalc"></param>
		/// <param name="sortedUnitPlanes"></param>
		/// <param name="sortedKidGenerated"></param>
		/// <param name="divisions"></param>
		/// <param name="hasColours"></param>
		/// <returns>true if any cut produced non-degenerate geometry on both sides.</returns>
		private bool ApplySortableCuts(Plan.View planView, IfcStub cuttee, BSPUnits units, IDC dc,
			bool recalc, 
			Plane[] sortedUnitPlanes,
			bool[] sortedKidGenerated, 
			List<Division> divisions, out bool hasColours)
		{
			bool anythingDidIntersect = false;
			// Could re-find the cuttee but it hasn't been stored here anyway
			Geometry remainingGeom = MeshWrapper.ToGeometry(dc, cuttee.MeshPtr, out hasColours);
			// One more slot than planes: the last slot is the remainder left after the final cut,
			// matching sortableKidGenerated.
			int internalSortedCutCount = sortedUnitPlanes.Length + 1;

			// When first generating, trace divides right until they hit an intersect false.
			// When re-running, trace divides right until you reach the last one that intersects true.
			int next = internalSortedCutCount - 1;
			// On replay, the loop stops at the last slot that produced a piece, so trailing cuts
			// that gave nothing before are skipped again.
			if (!recalc)
			{
				for (int pi = next; pi >= 0; pi--)
				{
					if (sortedKidGenerated[pi])
					{
						next = pi;
						break;
					}
				}
			}

			for (int sci = 0; sci < internalSortedCutCount; sci++)
			{
				if (recalc || sortedKidGenerated[sci])
				{
					// Calculate a split
					if (sci == next)
					{
						// The remainder becomes the final lump; on recalc an empty remainder adds
						// no lump and is recorded as not generated.
						bool hit = recalc ? remainingGeom.Faces.Any() : true;
						if (hit)
						{
							Division lump = new Division(remainingGeom.Faces);
							divisions.Add(lump);
						}

						if (recalc)
							sortedKidGenerated[sci] = hit;

						return anythingDidIntersect;
					}


					List<FlatGeometry> onLeft, onRight;
					SplitIntoPiles(
						true,
						planView,
						units,
						dc,
						remainingGeom,
						sortedUnitPlanes[sci],
						out onLeft,
						out onRight
					);
					if (!anythingDidIntersect && FlatGeometry.AnythingNonDegenerate(onLeft) && FlatGeometry.AnythingNonDegenerate(onRight))
						anythingDidIntersect = true;

					// On replay every recorded cut is assumed to produce a left piece, so the lump
					// count matches the first run.
					bool hasLeft = recalc ? onLeft.Any() : true;
					if (hasLeft)
					{
						// Push new division
						Division nonLregionFaceLumps = new Division(onLeft);
						divisions.Add(nonLregionFaceLumps);
					}
					else
					{
						// Keep the left faces with the right ones
						onRight.AddRange(onLeft);
					}

					if (recalc)
						sortedKidGenerated[sci] = hasLeft;

					remainingGeom = new Geometry(onRight, null);
				}
			}
			// If we got here, is a bug.
			return anythingDidIntersect;
		}

		/// <summary>
		/// Splits the geometry by the plane converted to object space, capping both sides of the cut.
		/// </summary>
		/// <param name="fromSortableCut"></param>
		/// <param name="planView"></param>
		/// <param name="units"></param>
		/// <param name="dc"></param>
		/// <param name="remainingGeom"></param>
		/// <param name="unitSpacePlane"></param>
		/// <param name="leftFaces"></param>
		/// <param name="rightFaces"></param>
		/// <param name="addCaps"></param>
		/// <returns>The cap, or null if it has no vertices.</returns>
		private FlatGeometry SplitIntoPiles(bool fromSortableCut, 
			Plan.View planView, 
			BSPUnits units, 
			IDC dc, 
			Geometry remainingGeom, 
			Plane unitSpacePlane, 
			out List<FlatGeometry> leftFaces, 
			out List<FlatGeometry> rightFaces, 
			bool addCaps = true)
		{
			Plane objectSpacePlane = UnitToObject(unitSpacePlane);
			InstrumentCut($"by object, {(fromSortableCut ? "sortable" : "unsortable")}", objectSpacePlane);

			List<Edge> halfLayer = remainingGeom.NonCSGSplitFacesLeftRight(
				in objectSpacePlane,
				out leftFaces,
				out rightFaces,
				units,
				dc
			);
			FlatGeometry cap = ProductSplitDefinition.CapPairsToFaces(planView.DDC, halfLayer, objectSpacePlane.Normal, planView);
			if (addCaps && cap.VertexCount > 0)
			{
				
				leftFaces.Add(cap.Reversed);
				rightFaces.Add(cap);
			}

			// Callers here ignore the return value; a cap with no vertices yields null.
			if (cap.VertexCount <= 0)
				return null;
			return cap;
		}


		private class Division
        {
			public bool HistoricPart { get; private set; }
			public int GuidStreamIndex { get; private set; }
			public List<FlatGeometry> Content { get; private set; }

			/// <summary>
			/// Without a stream index the division is marked historic; this file never passes one.
			/// </summary>
			public Division(List<FlatGeometry> content, int? streamIndex = null)
            {
				Content = content;
				if (streamIndex.HasValue)
                {
					GuidStreamIndex = streamIndex.Value;
				}
				else
					HistoricPart = true;
			}
        }

		private class Chunk : IComparable
        {
			public Division Division;
			public WideVector3 Pos;
			public int ChunkNo;

			/// <summary>
			/// Shared static state for CompareTo; it must only be set and used while holding Lock.
			/// </summary>
			public static WideVector3 SortContext_Direction;

			public Chunk(Division division, int chunkNo)
			{
				Division = division;
				ChunkNo = chunkNo;
				// A division with no faces keeps Pos at its default, so it sorts as if centred at
				// the origin.
				if (division.Content.Count > 0)
				{
					WideRange3 bbox = WideRange3.Empty;
					foreach (FlatGeometry volume in division.Content)
					{
						WideRange3 volBox = volume.BoundingBox;
						bbox.Include(in volBox);
					}
					Pos = bbox.Mid;
				}
			}

			public override string ToString()
            {
				return "pos " + Pos.ToString() + ", face count " + Division.Content.Count.ToString();
            }

			/// <summary>
			/// Orders by projection onto the shared direction, then by X, Y, Z so ties still give a
			/// deterministic order; returns 0 only for identical centres.
			/// </summary>
			public int CompareTo(object other)
			{
				Chunk c = (Chunk)other;

				double oa = SortContext_Direction.Dot(Pos);
				double ob = SortContext_Direction.Dot(c.Pos);
				double dot = oa - ob;
				if (dot != 0)
					return Math.Sign(dot);

				int xorder = Math.Sign(Pos.X - c.Pos.X);
				if (xorder != 0)
					return xorder;

				int yorder = Math.Sign(Pos.Y - c.Pos.Y);
				if (yorder != 0)
					return yorder;

				int zorder = Math.Sign(Pos.Z - c.Pos.Z);
				if (zorder != 0)
					return zorder;

				return 0;
			}
			public static object Lock = new object();
		}

		private class Rep
		{
			public Vector3 originWorld, directionWorld;
			public double lineWobbliness;
			public Plane planeWorld;
			public double planeWobbliness;

			public override string ToString()
            {
				return string.Format("Rep line or {0}, dir {1}, wob {2}. plane {3}, wob {4}", originWorld, directionWorld, lineWobbliness, planeWorld, planeWobbliness);
			}
			/// <summary>
			/// Fits a line and a plane to the points.
			/// </summary>
			/// <param name="dc"></param>
			/// <param name="points"></param>
			/// <param name="o2w"></param>
			/// <param name="splitDefsSerialisationVersion"></param>
			/// <param name="split"></param>
			/// <returns>true if operation got as far as initialising the Rep with points and a line/plane rep.</returns>
			public bool InitFromPoints(IDC dc, Vector3[] points, Matrix44 o2w, int splitDefsSerialisationVersion, ProductSplitDefinition split)
            {
				Vector4 plane4 = default(Vector4);
				if (!dc.InvestigatePoints(points, points.Length, out this.planeWobbliness, ref plane4, out this.lineWobbliness, ref this.originWorld, ref this.directionWorld, ref o2w))
					return false;

				this.planeWorld = new Plane(plane4);

				// From version 8 both direction and plane are flipped to a canonical side so the
				// cut order doesn't depend on how the fit came out; older definitions keep the
				// unflipped fit to reproduce their results.
				if (splitDefsSerialisationVersion >= 8)
				{
					this.directionWorld = this.directionWorld.SunnySideUp;
					split.InstrumentCut(
						$"make sunny side up d (ver {splitDefsSerialisationVersion} >= 8)",
						new Plane(directionWorld.Wide, default(WideVector3)));

					this.planeWorld = this.planeWorld.SunnySideUp;
					split.InstrumentCut(
						$"make sunny side up p (ver {splitDefsSerialisationVersion} >= 8)",
						this.planeWorld);
				}

				return true;
			}

			public bool ProbablyPlanar()
            {
				// Planar when the plane fit is tight outright, or tighter than the line fit.
				return planeWobbliness < 0.2 || planeWobbliness < lineWobbliness;
			}
		}

		internal partial class SortableCut
        {
			private Plane objectSpacePlane;
			public bool Stacked;
			public Plane ObjectSpacePlane { get => objectSpacePlane; set => objectSpacePlane = value; }
			public double SortParameter { get; set; }
			public ByObjectCutStyle CutStyle { get; set; }

			public override string ToString()
            {
				return $"{GetType()}: plane {ObjectSpacePlane}, sort param {SortParameter}, style {CutStyle}";
			}

			/// <summary>
			/// Orders cuts by their sort parameter, smallest first (unsortable ones, at
			/// double.MaxValue, last).
			/// </summary>
			public static int Compare(SortableCut a, SortableCut b) => a.SortParameter.CompareTo(b.SortParameter);

			public bool SamePlaneAs(SortableCut other, double epsilon = 1e-5, bool reproduceBrokenResults = false)
			{
				// With reproduceBrokenResults every plane counts as the same, as version 7's
				// comparison with a default plane gave; this keeps version 7 files cutting as before.
				double planeDistance = reproduceBrokenResults ? 0 : ObjectSpacePlane.DistanceSquared(other.objectSpacePlane);
				// Squared distance compared to epsilon squared, so the default 1e-5 accepts
				// distances under 1e-10.
				return planeDistance < epsilon * epsilon;
			}
			internal void DebugDraw(DDC ddc, DisplayList tool3DDisplayList)
			{
				switch (CutStyle)
				{
					case ByObjectCutStyle.Line:
						ddc.Colour(Color.Black);
						break;
					case ByObjectCutStyle.Plane:
						ddc.Colour(Color.LightBlue);
						break;
					case ByObjectCutStyle.Stack:
						ddc.Colour(Color.Orange);
						break;
				
				}
				ObjectSpacePlane.Render(ddc, ddc.Tool3DDisplayList);
			}
		}

		/// <summary>
		/// Unit object space is the cuttee's object-space box scaled to the unit cube, so the
		/// cached planes keep their meaning when the cuttee's mesh is rebuilt at another scale.
		/// </summary>
		private void InitObjectSpaceConversions(IfcStub cuttee, IDC dc)
		{
			var box = new Range3(dc, cuttee.MeshPtr);
			var size = box.Size;
			var scale = new WideVector3(size.X == 0 ? 1 : size.X, size.Y == 0 ? 1 : size.Y, size.Z == 0 ? 1 : size.Z);
			unitObjToObj = WideMatrix43.Scaled(scale).Translate(box.Min.Wide);
			objToUnitObj = unitObjToObj.Inverted;
		}

		/// <summary>
		/// The world plane moved along its normal to the cutter's near side (Pre), middle or far
		/// side (Post), measured on the cutter's vertices (object space) in the world.
		/// </summary>
		private static Plane NudgePlaneToSideOfCutter(IDC dc, IfcStub cutter, Vector3[] vertices, CutAdjustment kind, Plane worldPlane)
		{
			double length = worldPlane.Normal.Length;
			var unit = new Plane(worldPlane.Normal * (1 / length), worldPlane.d / length, false);
			WideMatrix43 objectToWorld = cutter.ObjectToWorldTransform.Wide;
			Vector3[] worldVertices = vertices.Select(v => objectToWorld.TransformCoord(v.Wide).Narrow).ToArray();
			NudgePlaneToMeshExtent(worldVertices, unit, out double min, out double max);
			if (min > max)
				return unit;
			double offset = kind == CutAdjustment.Pre ? min : kind == CutAdjustment.Post ? max : (min + max) * 0.5;
			return new Plane(unit.Normal, unit.d - offset, false);
		}

		/// <summary>
		/// The cutter's plane in the cuttee's object space: across the cuttee's fitted line
		/// through the cutter (nudged to the side the adjustment asks for), or the cutter's own
		/// fitted plane when the cuttee is flat. The sort parameter is the cutter's place along the
		/// cuttee's line. Null when the plane misses the cuttee's hull.
		/// </summary>
		private Plane? GetCutterPlane(IDC dc, IfcStub cutter, IfcStub cuttee, Vector3[] cutteeHullPoints, Rep cutteeRep, out double sortParameter,
			CutAdjustment kind, BSPUnits units)
		{
			sortParameter = double.MaxValue;
			cutter.GetMeshData(out uint[] _, out Vector3[] vertices);
			if (vertices.Length == 0)
				return null;
			WideMatrix43 cutterToWorld = cutter.ObjectToWorldTransform.Wide;
			var box = new Range3(vertices);
			var centre = ((box.Min + box.Max) * 0.5f).Wide;
			var centreWorld = cutterToWorld.TransformCoord(centre);
			Plane worldPlane;
			if (cutteeRep.ProbablyPlanar())
			{
				var cutterRep = new Rep();
				if (!cutterRep.InitFromPoints(dc, Hull.GetConvexHullPoints(cutter.MeshPtr, dc).ToArray(), cutter.ObjectToWorldTransform, originationVersion, this))
					return null;
				worldPlane = cutterRep.planeWorld;
			}
			else
			{
				var direction = cutteeRep.directionWorld.Wide.Normalized;
				worldPlane = NudgePlaneToSideOfCutter(dc, cutter, vertices, kind, new Plane(direction, centreWorld, false));
				sortParameter = (centreWorld - cutteeRep.originWorld.Wide).Dot(direction);
			}
			WideMatrix43 cutteeToWorld = cuttee.ObjectToWorldTransform.Wide;
			Plane objectPlane = worldPlane.Transform(cutteeToWorld.Inverted, true, cutteeToWorld);
			return objectPlane.CutsHull(cutteeHullPoints) ? objectPlane : (Plane?)null;
		}

		private Plane ObjectToUnit(Plane plane)
		{
			return plane.Transform(objToUnitObj, true, unitObjToObj);
		}
		private Plane UnitToObject(Plane plane)
		{
			return plane.Transform(unitObjToObj, true, objToUnitObj);
		}

		private WideMatrix43 unitObjToObj;
		private WideMatrix43 objToUnitObj;

		private Plane[] sortableUnitPlanes;
		private bool[] sortableKidGenerated; // corresponds n-1 to the above; n is the final remaining chunk.

		private Plane[] unsortableUnitPlanes;
		private List<bool> unsortableHits;

		private int[] chunkIndices;

		private int[] RearrangeSplits(List<Division> lumps, in Vector3 cutteeDirectionEObjectSpace)
        {
			int n = lumps.Count;
			List<Chunk> chunks = new List<Chunk>(n);
			for (int index = 0; index < n; index++)
			{
				chunks.Add(new Chunk(lumps[index], index));
			}

			// The lock only keeps the static sort direction from changing mid-sort; it doesn't
			// guard the lumps list.
			lock (Chunk.Lock)
			{
				Chunk.SortContext_Direction = new WideVector3(cutteeDirectionEObjectSpace);
				chunks.Sort();
			}
			int[] indices = new int[n];
			for (int i = 0; i < n; i++)
			{
				// Reorders lumps in place and records each new slot's original index, e.g. indices
				// {2,0,1} means slot 0 holds the old lump 2.
				lumps[i] = chunks[i].Division;
				indices[i] = chunks[i].ChunkNo;
			}

			return indices;
		}

		private List<SortableCut> GetStackedCuts(IDC dc,
			IIfcProductRoot productsRoot, 
			IfcStub cuttee, 
			CutAdjustment kind)
		{
			List<Vector3> midCenters = new List<Vector3>(Cutters.Length);
			List<IfcStub> kidStubs = new List<IfcStub>(Cutters.Length);

			foreach (Guid guid in Cutters)
			{
				// This is like "GuidToPoints" but wants the stub
				IfcStub midStub = productsRoot.GuidToProduct(guid, Meshness.Yes) as IfcStub;
				if (midStub == null)
					return null;
				kidStubs.Add(midStub);
				Vector3 centroid = midStub.GetCentreWorld(dc);
				midCenters.Add(centroid);
			}

			// Stacking needs at least two cutters to fit a direction; any unresolvable cutter
			// already returned null above.
			if (midCenters.Count < 2)
				return null; // Above loop does too much in partial failures sadly.

			Vector3 stackDirection = default(Vector3);
			Matrix44 stackOrigin = Matrix.Identity;
			double variationStack;
			Vector4 devNull = default(Vector4);
			Vector3 devNull2 = default(Vector3);

			// Run this to get an estimate of the line direction.
			dc.InvestigatePoints(midCenters.ToArray(), midCenters.Count, out variationStack, ref devNull, out double _, ref devNull2, ref stackDirection, ref stackOrigin);

			// Convert the points into the target object space.
			WideMatrix43 cutteeLocalToWorld = cuttee.ObjectToWorldTransform.Wide;
			WideMatrix43 cutteeWorldToLocal = cutteeLocalToWorld.Inverted;

			List<SortableCut> cuts = new List<SortableCut>();
			for (int i = 0; i < midCenters.Count; i++)
			{
				Vector3 midCenter = midCenters[i];
				Plane cutterPlane = new Plane(stackDirection, midCenter);

				kidStubs[i].GetMeshData(out uint[] indices, out Vector3[] vertices);

				Plane adjustedPlane = NudgePlaneToSideOfCutter(dc, kidStubs[i], vertices, kind, cutterPlane);

				// The finite nature of the cutter is not modelled.
				Plane kidObjectSpacePlane = adjustedPlane.Transform(cutteeWorldToLocal, true, cutteeLocalToWorld);
				SortableCut cut = new SortableCut()
				{
					ObjectSpacePlane = kidObjectSpacePlane,
					SortParameter = adjustedPlane.d,
					CutStyle = ByObjectCutStyle.Stack,
					Stacked = true
				};
				cuts.Add(cut);
			}

			InstrumentCut($"stacked, direction {stackDirection}", null);

			return cuts;
		}

		private List<SortableCut> GetSortedCuts(
			IDC dc,
			// For cutter lookup
			IIfcProductRoot productsRoot,
			// For transform to calculate cutters' object space planes
			IfcStub cuttee, Vector3[] cutteeHullPoints, Rep cutteeRep, 
			CutAdjustment kind,
			// For split tuning
			BSPUnits units, int rulesVersion)
        {
			bool cutteeProbablyPlanar = cutteeRep.ProbablyPlanar();
			List<SortableCut> cutOrder = new List<SortableCut>();

			foreach (Guid guid in Cutters)
			{
				if (productsRoot.GuidToProduct(guid, Meshness.Yes) is IfcStub midStub)
				{
					double sortParameter;
					Plane? sortableObjectSpacePlane = GetCutterPlane(dc, midStub, cuttee, cutteeHullPoints, cutteeRep, out sortParameter, kind, units);
					if (sortableObjectSpacePlane != null)
					{
						// Might need a degenerate case for point and line
						if (cutteeProbablyPlanar)
						{
							// Adds support for non-sortable cutters, since line cut may partly lie in plane. Also indicates plane cutting adjustment accuracy vs a bounding box's centre.
							sortParameter = double.MaxValue;
						}
						SortableCut addMe = new SortableCut() { 
							ObjectSpacePlane = sortableObjectSpacePlane.Value, 
							SortParameter = sortParameter,
							CutStyle = sortParameter == double.MaxValue ? ByObjectCutStyle.Plane : ByObjectCutStyle.Line
						};
						cutOrder.Add(addMe);
					}
				}
			}

			// 7 is where we added duplicate plane detection
			// 8 is where we tried fixing it.
			if (rulesVersion >= 7)
			{
				// Discard cutters only is a good idea if they are lining up along their cuttee.
				if (cutOrder.Count > 1)
				{
					// Disgard them all if all cutter's planes are the same
					// broken version discarded the source plane's transform, which was always a zero ordinate plane, so just compared normals.
					bool useBrokenStackingTest = rulesVersion < 8;
					// When every cutter gives the same plane they cannot separate anything, so all
					// are dropped and stacking is tried instead.
					if (cutOrder.All(cut => cut.SamePlaneAs(cutOrder.First(), reproduceBrokenResults: useBrokenStackingTest)))
						cutOrder.Clear();
				}

				// Add stacking cut if no others
				if (!cutOrder.Any())
				{
					// A failed stacking attempt leaves an empty list, which later gives a single
					// lump of the whole mesh.
					cutOrder = GetStackedCuts(dc, productsRoot, cuttee, kind) ?? new List<SortableCut>();
				}
			}

			cutOrder.Sort(SortableCut.Compare);

			return cutOrder;
		}

		private static void NudgePlaneToMeshExtent(Vector3[] vertices, Plane centralCuttingPlaneRObjectSpace, out double minSignedDistance, out double maxSignedDistance)
		{
			int vc = vertices.Length;
			// For an empty vertex array min stays double.MaxValue and max double.MinValue.
			minSignedDistance = double.MaxValue;
			maxSignedDistance = double.MinValue;
			for (int vi = 0; vi < vc; vi++)
			{
				double signedDistance = centralCuttingPlaneRObjectSpace.SignedDistanceToPoint(vertices[vi]);
				if (signedDistance < minSignedDistance)
					minSignedDistance = signedDistance;
				if (signedDistance > maxSignedDistance)
					maxSignedDistance = signedDistance;
			}
		}

		private int partsGenerated = 0;

        public override string ToString()
        {
            return String.Format("Split by {0} objects ({1}, {2} child guids)",cutters.Length,cutType,partsGenerated);
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize (ar);

			// Saving an old-version definition upgrades it: the old version is kept as
			// originationVersion so cutting rules stay as first run, and the stored version
			// becomes current so the cached planes below get written.
			if (ar.Storing && serialisedAsVersion < 9)
            {
				originationVersion = serialisedAsVersion;
				serialisedAsVersion = ProductSplitDefinitions.Version;
            }

			ar.Serialize(ref serialisedAsVersion);

			// Cached planes, hit flags and chunk order exist only from version 9 on; older files
			// leave them null, which makes Apply recalculate.
			if (serialisedAsVersion >= 9)
			{
				ar.Serialize(ref originationVersion);
				ar.SerializeStructArray(ref sortableUnitPlanes);
				ar.Serialize(ref sortableKidGenerated);
				ar.SerializeStructArray(ref unsortableUnitPlanes);
				ar.Serialize(ref unsortableHits);
				ar.Serialize(ref chunkIndices);
			}
			else if (!ar.Storing)
            {
				// Version .0 of this serialisation (the original initial version) doesn't indicate downlevel
				// origination, so we use this as a fallback for the load.
				originationVersion = serialisedAsVersion;
            }
			// Written for every version, after the version block; the order of these fields is the
			// file format, so reads and writes must stay in this exact sequence.
			ar.Serialize(ref sourceGuid);
			ar.Serialize(ref cutters);
			// The enum is stored as one byte; values beyond byte range would not round-trip.
			byte cutflag = (byte)cutType;
			ar.Serialize(ref cutflag);
			cutType = (CutAdjustment)cutflag;
			ar.Serialize(ref partsGenerated);

			// Rejects a zero count as well as implausibly large ones, so a definition must always
			// own at least one part before it is saved or after it is loaded.
			if (partsGenerated < 1 || partsGenerated > 999999)
				throw new Exception("Bad parts generated count");

			// On load the parts list is rebuilt empty at the stored size so each part can read
			// itself in place below.
			if (!ar.Storing)
			{
				parts = new List<ProductSplitDefinition.Part>(partsGenerated);
				for (int i = 0; i < partsGenerated; i++)
					parts.Add(new ProductSplitDefinition.Part());
			}

			IIfcProductRoot productsRoot = ar.Storing ? OwningPlanView.Plan.CombinedQuickLoads : null;
			for (int i = 0; i < partsGenerated; i++)
				parts[i].Serialize(ar, productsRoot, serialisedAsVersion);
		}
	}
}

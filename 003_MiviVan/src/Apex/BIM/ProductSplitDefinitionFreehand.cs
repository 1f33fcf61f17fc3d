using System;
using System.Collections.Generic;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

using MiviVan;
using Color = System.Drawing.Color;

namespace Apex.BIM {
	/// <summary>
	/// An object keeping track of a freehand split of products.
	/// </summary>
	[ApexResource(ClassID.ProductSplitDefinitionFreehand)]
	public partial class ProductSplitDefinitionFreehand : ProductSplitDefinition {
		int serialisedAsVersion = ProductSplitDefinitions.Version;
		/// <summary>
		/// Units used when splitting geometry.
		/// </summary>
		BSPUnits units = new BSPUnits(1.0d);
		public override int DisplayVersion {
			get {
				return serialisedAsVersion;
			}
		}
		WideVector2[] cuttingPoints;
		/// <summary>
		/// The first cutter built by the last apply.
		/// </summary>
		Cutter firstCutter;
		Guid[] sourceGuids;
		/// <summary>
		/// Tracks which parts are used, parallel to the parts list.
		/// </summary>
		List<bool> partUsed;
		Dictionary<Guid, Guid[]> inputToOutput;
		static StringBuilder sPrev;
		Matrix44 rotationWorld;
		Matrix44 lastObbTransform;
		List<WideVector3> loopBreaks = new List<WideVector3>();

		public DisplayList DisplayList { get; set; }

		public int FaceCount { get; private set; }


		/// <summary>
		/// Specifies an additional rotation transform around which the 2D part of the
		/// cut is performed. It's around the world origin.
		/// </summary>
		public Matrix44 RotationWorld {
			get { return rotationWorld; }
			set { rotationWorld = value; }
		}

		public override Guid[] SourceGuids {
			get { return (Guid[])sourceGuids.Clone(); }
			set { sourceGuids = (Guid[])value.Clone(); }
		}

		/// <summary>
		/// Linear in the number of sources and their outputs. Returns null when no source lists the
		/// product among its outputs, including after Unapply clears the map.
		/// </summary>
		Guid? FindSourceGuid(in Guid productID) {
			if (inputToOutput == null) {
				return null;
			}
			foreach (Guid sourceGuid in sourceGuids) {
				if (inputToOutput.TryGetValue(sourceGuid, out Guid[] outputs)) {
					if (outputs.Contains(productID)) {
						return sourceGuid;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Moves the parts coming from the sources of the wanted results into a new definition and
		/// keeps the rest here. Both this object and the result are changed. Returns null if any
		/// wanted result has no source, or if either side would end up empty, and in those cases
		/// nothing is modified.
		/// </summary>
		public ProductSplitDefinitionFreehand Individuate(DDC ddc, Guid[] wantedResults) {
			Guid?[] desiredSourceIDs = wantedResults
				.Select(wantedProduct => FindSourceGuid(wantedProduct))
				.Distinct().ToArray();
			// A null entry means some wanted product came from no source this split produced, so
			// the split cannot be individuated.
			if (desiredSourceIDs.Contains(null)) {
				return null;
			}
			List<Part> moveParts = new List<Part>();
			List<bool> moveUsed = new List<bool>();
			List<Part> remainingParts = new List<Part>();
			List<bool> remainingUsed = new List<bool>();
			int count = partUsed.Count;
			Part part;
			Guid? sourceGuid;
			for (int i = 0; i < count; i++) {
				part = parts[i];
				sourceGuid = FindSourceGuid(part.guid);
				if (sourceGuid.HasValue && desiredSourceIDs.Contains(sourceGuid)) {
					moveParts.Add(part);
					moveUsed.Add(partUsed[i]);
				} else {
					remainingParts.Add(part);
					remainingUsed.Add(partUsed[i]);
				}
			}
			// Splitting into an empty half would leave one definition with no parts, so both sides
			// must be non-empty.
			if (!moveParts.Any() || !remainingParts.Any()) {
				return null;
			}
			// MemberwiseClone shares every reference field with this object. Each list, array and
			// dictionary that must differ is reassigned below before the result is returned.
			ProductSplitDefinitionFreehand result = (ProductSplitDefinitionFreehand)MemberwiseClone();
			result.Nodes = new INode[0];
			Guid[] moveSourceGuids = desiredSourceIDs.Select(source => source.Value).ToArray();
			Guid[] remainingSourceGuids = sourceGuids.Except(moveSourceGuids).ToArray();

			Range3 allTransform;
			this.GetTransforms(ddc, in rotationWorld, sourceGuids.GuidsToMeshyProducts(PlanView).OfType<IfcStub>(), out WideMatrix43 worldToMoveSpace, out WideMatrix43 moveSpaceToWorld, out allTransform);

			Range3 moveTransform;
			// The out arguments here are in a different order from the other two calls. Only the
			// Range3 bounds are read afterwards, so the matrices are discarded.
			this.GetTransforms(ddc, in rotationWorld, moveSourceGuids.GuidsToMeshyProducts(PlanView).OfType<IfcStub>(), out moveSpaceToWorld, out worldToMoveSpace, out moveTransform);

			Range3 remainingTransform;
			this.GetTransforms(ddc, in rotationWorld, remainingSourceGuids.GuidsToMeshyProducts(PlanView).OfType<IfcStub>(), out worldToMoveSpace, out moveSpaceToWorld, out remainingTransform);

			result.cuttingPoints = new WideVector2[cuttingPoints.Length];
			WideVector2[] remainingCutPoints = new WideVector2[cuttingPoints.Length];
			WideRange2 allCutSpaceBounds = allTransform.XY.Wide;
			WideRange2 moveCutSpaceBounds = moveTransform.XY.Wide;
			WideRange2 remainingCutSpaceBounds = remainingTransform.XY.Wide;

			// note that this point finding relies on all three transforms translating the geometry the same way
			// so we don't have to lerp into one cut region and delerp out of it.
			for (int i = 0; i < cuttingPoints.Length; i++) {
				WideVector2 worldPoint = allCutSpaceBounds.Lerp(cuttingPoints[i]);
				result.cuttingPoints[i] = moveCutSpaceBounds.Delerp(worldPoint);
				remainingCutPoints[i] = remainingCutSpaceBounds.Delerp(worldPoint);
			}
			cuttingPoints = remainingCutPoints;

			result.parts = moveParts;
			result.partUsed = moveUsed;
			parts = remainingParts;
			partUsed = remainingUsed;

			// A fresh BSPUnits keeps the result from sharing a mutable units object with this
			// definition.
			result.units = new BSPUnits(units.ModelScale);
			result.firstCutter = null;
			result.sourceGuids = moveSourceGuids;
			sourceGuids = remainingSourceGuids;
			result.inputToOutput = new Dictionary<Guid, Guid[]>(GuidHasher.Instance);
			// Each moved source's outputs move with it, so one output is never listed by both
			// definitions.
			foreach (Guid moveSourceGuid in moveSourceGuids) {
				result.inputToOutput[moveSourceGuid] = inputToOutput[moveSourceGuid];
				inputToOutput.Remove(moveSourceGuid);
			}
			return result;
		}

		public override int PartsUsed {
			get {
				int result = 0;
				int count = partUsed.Count;
				for (int i = 0; i < count; i++) {
					if (partUsed[i]) {
						result++;
					}
				}
				return result;
			}
		}

		public override int PartsGenerated {
			get {
				return 0;
			}
			set {
				throw new Exception();
			}
		}

		public override int MaxSplits {
			get {
				throw new Exception();
			}
		}

		public WideVector2[] SetCuttingPoints(WideVector2[] points) {
			cookieCutter = new CookieCutter(this, PlanView.Plan.Portal);
			cookieCutter.Points = points.ToList();
			cuttingPoints = cookieCutter.Points.ToArray();
			return cuttingPoints;
		}

		public override IEnumerable<Guid> UsedPartGuids() {
			int partCount = partUsed.Count;
			for (int i = 0; i < partCount; i++) {
				if (partUsed[i]) {
					yield return parts[i].guid;
				}
			}
		}

		/// <summary>
		/// Two parts are added per source stub, one for each side of the cut. partUsed is left
		/// empty here and rebuilt by Apply.
		/// </summary>
		public override void CreateGuids(Plan plan) {
			parts = new List<Part>();
			partUsed = new List<bool>();

			foreach (IfcStub sourceStub in SourceStubs(plan)) {
				parts.Add(new Part(sourceStub));
				parts.Add(new Part(sourceStub));
			}
		}

		public bool CompleteByExtension => PlanView.FreeHandExtendLines;

		/// <summary>
		/// The end modification runs on a copy of the points, and the original list is restored
		/// afterwards. Validation therefore never changes the cookie cutter, and only updates
		/// cuttingPoints when the line has no self-intersections.
		/// </summary>
		public override bool Validate() {
			bool intersect = true;
			List<WideVector2> origPoints = cookieCutter.Points;

			List<WideVector2> removable = new List<WideVector2>(cookieCutter.Points);
			cookieCutter.Points = removable;
			cookieCutter.ModifyEnds(null, CompleteByExtension);
			intersect = !cookieCutter.Intersections.Any();
			if (intersect) {
				cuttingPoints = cookieCutter.Points.ToArray();
				// The points are stored counter-clockwise so that later inside/outside assignment
				// is consistent.
				if (new Loop2D(cuttingPoints).IsClockwise()) {
					Array.Reverse(cuttingPoints);
				}
			}

			cookieCutter.Points = origPoints;
			return intersect;
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			// Stores written from a definition loaded below version 9 are upgraded to the current
			// version. Version 9 and later are written as they were loaded.
			if (ar.Storing && serialisedAsVersion < 9) {
				serialisedAsVersion = ProductSplitDefinitions.Version;
			}
			ar.Serialize(ref serialisedAsVersion);
			ar.Serialize(ref sourceGuids);
			rotationWorld.Serialize(ar);
			ar.SerializeStructArray(ref cuttingPoints);
			// When loading, the count is read from the archive, and parts and partUsed are
			// allocated to match before the loop runs.
			int partCount = ar.Storing ? parts.Count : 0;
			ar.Serialize(ref partCount);
			if (!ar.Storing) {
				parts = new List<Part>(partCount);
				partUsed = new List<bool>(partCount);
				for (int i = 0; i < partCount; i++) {
					parts.Add(new Part());
				}
			}
			// Quick loads are only available and needed while storing. Loading passes null.
			MiviVan.IIfcProductRoot quickLoads = ar.Storing ? OwningPlanView.Plan.CombinedQuickLoads : null;
			for (int i = 0; i < partCount; i++) {
				parts[i].Serialize(ar, quickLoads, serialisedAsVersion);
				bool used = false;
				// partUsed may be shorter than parts, for example straight after CreateGuids, and
				// missing entries are stored as false.
				if (ar.Storing && partUsed.Count > i) {
					used = partUsed[i];
				}
				ar.Serialize(ref used);
				if (!ar.Storing) {
					partUsed.Add(used);
				}
			}
		}

		internal void DrawCapEdges(DDC ddc, DisplayList displayList) {
			if (debugCapEdges == null) { return; }
			int capEdges = debugCapEdges.Count;
			if (capEdges == 0) { return; }
			Matrix44 cameraToWorld = PlanView.Plan.Portal.worldToCamera.Inverted;
			IDC dc = ddc.dc;
			ddc.StackTransform(
				() => {
					dc.FontSize = 0.13f;
					for (int i = 0; i < capEdges; i++) {
						dc.LineWidth = 10.0f;
						dc.SetDashStyle(0.0f, 1.0f, 0.0f, 0.0f);
						ddc.Colour(Color.CornflowerBlue);
						displayList.PlaceLineSegment(debugCapEdges[i].line.Start.Narrow, debugCapEdges[i].line.End.Narrow);
						dc.LineWidth = 7.0f;
						ddc.Colour(Color.Brown);
						_ = debugCapEdges[i].line.Length;
						ddc.StackTransform(() => {
							if (debugCapEdges[i] is CapLine capLine) {
								Vector3 pos = capLine.line.Lerp(0.5).Narrow;
								cameraToWorld.Translation = ddc.dc.Transform.TransformCoord(pos);
								dc.Transform = Matrix.Translate(0, 0, -0.1f, (Matrix)cameraToWorld);
								string lab = capLine.Label.ToString();
								displayList.PlaceString(lab, null, true);
							}
						});
						ddc.StackTransform(() => {
							dc.LineWidth = 10.0f;
							ddc.Colour(Color.LightBlue);
							dc.Transform = Matrix.IdTranslate(debugCapEdges[i].line.Start.Narrow) * dc.Transform;
							displayList.PlaceUnitSpriteCircle(false, dc.LineWidth);
						});
						ddc.StackTransform(() => {
							dc.LineWidth = 5.0f;
							ddc.Colour(Color.LightGreen);
							dc.Transform = Matrix.IdTranslate(debugCapEdges[i].line.End.Narrow) * dc.Transform;
							displayList.PlaceUnitSpriteCircle(false, dc.LineWidth);
						});
					}
					dc.LineWidth = 1.0f;
				}
			);
		}

		internal void DrawInsideOutside(DDC ddc, DisplayList displayList) {
			if (PlanView == null) { return; }
			ddc.StackTransform(() => {
				if (Root == null) {
					// should be drawing it in this plan
					// touch the bits, so frame rate doesn't stay at zero forever:
					PlanView.RequestRepaint();
					return;
				}
				if (sPrev == null || sPrev.ToString() != ddc.debugString.ToString()) {
					sPrev = ddc.debugString;
				}
			});
			return;
		}

		/// <summary>
		/// Draws the cutting line and its grab handles into the tool list, in the 0..1 space
		/// (kept as lastObbTransform for picks on them): the work space's X and Y, and Z from 0 to 1
		/// over the sources' depth. Only as the tool list is built (the plan's own pass has no list).
		/// </summary>
		protected override void Render(RenderContext context) {
			DDC ddc = context.DDC;
			if (cookieCutter == null || ddc.DisplayList == null) { return; }
			Range3 box = GetTransforms(ddc, out _, out WideMatrix43 workSpaceToWorld);
			ddc.StackTransform(() => {
				ddc.dc.Transform = (Matrix)WideMatrix43.Scaled(1, 1, box.Size.Z).Translate(0, 0, box.Min.Z).Then(workSpaceToWorld).Narrow;
				lastObbTransform = (Matrix44)ddc.dc.Transform;
				cookieCutter.Render(ddc, ddc.DisplayList, CompleteByExtension, null, null, 0);
			});
		}

		public override string ToString() {
			return String.Format(
				"freehand {0} points, {1} in, up to {2} out",
				cuttingPoints.Length, SourceGuids.Length, parts.Count);
		}

		List<Edge> debugCapEdges;

		CookieCutter cookieCutter;

		/// <summary>
		/// Clearing the map makes FindSourceGuid, and so Individuate, find no sources until the
		/// next Apply.
		/// </summary>
		public override bool Unapply(Plan.View planView) {
			inputToOutput = null;
			return base.Unapply(planView);
		}

		public override Guid[] Apply(Plan.View planView, out bool wasUseful) {
			wasUseful = false;
			if (Applied) { return null; }

			// A definition saved by a newer format is still applied, but the event is reported.
			if (this.serialisedAsVersion > ProductSplitDefinitions.Version) {
				InstrumentCut("futuristic version " + this.serialisedAsVersion);
			}

			DDC ddc = planView.DDC;

			StringBuilder debugString = null;
			// Splitting planes are given a thickness of one micron in model units.
			units.PlaneThickness = units.Micron;
			if (PlanView == null) {
				// may not have specified a target since it thought it could use strikework and didn't have to
				OwningPlanView = planView;
			}

			this.GetTransforms(ddc, out WideMatrix43 worldToWorkSpace, out WideMatrix43 workSpaceToWorld);
			debugString?.AppendLine("work " + workSpaceToWorld.ToStringFull());

			// Each consecutive pair of points forms one cutter, so n points give n-1 cutters. With
			// fewer than two points there are no cutters, and cutters[0] throws.
			int cutterCount = cuttingPoints.Length - 1;
			List<Cutter> cutters = new List<Cutter>(cutterCount);
			for (int i = 0; i < cutterCount; i++) {
				Cutter cutter = new Cutter(new WideLine2(cuttingPoints[i], cuttingPoints[i + 1])) {
					Index = i
				};
				cutters.Add(cutter);
				InstrumentCut("freehand cut", cutter.CutPlane);
			}
			firstCutter = cutters[0];
			Plan plan = planView.Plan;
			partUsed = new List<bool>(parts.Count);
			// All sources must share exactly one products root. Otherwise nothing is split.
			MiviVan.IIfcProductRoot[] roots = SourceStubs(plan).Select(stub => stub.ProductsRoot).Distinct().ToArray();
			if (roots.Length != 1) { return null; }
			MiviVan.IIfcProductRoot root = roots[0];
			if (root == null) { return null; }
			debugCapEdges = new List<Edge>();

			int partIndex = 0;
			List<Guid> newProducts = new List<Guid>();
			Dictionary<Guid, Guid[]> result = new Dictionary<Guid, Guid[]>(GuidHasher.Instance);
			foreach (IfcStub sourceStub in SourceStubs(plan)) {
				List<Guid> localNewProducts = new List<Guid>();
				// Stubs that are already split are skipped so that a product is not cut twice.
				if (!sourceStub.IsSplit) {
					wasUseful |= this.SplitStub(planView, debugString, ddc, in worldToWorkSpace, in workSpaceToWorld, cutters, plan, ref partIndex, localNewProducts, sourceStub);
					if (localNewProducts.Any()) {
						result[sourceStub.GlobalId] = localNewProducts.ToArray();
						newProducts.AddRange(localNewProducts);
					}
				}
			}
			inputToOutput = new Dictionary<Guid, Guid[]>(result, GuidHasher.Instance);

			sPrev = debugString;

			// The definition only counts as applied when at least one new product resulted.
			if (newProducts.Any()) {
				Applied = true;
			}

			return newProducts.ToArray();
		}

		/// <summary>
		/// <see cref="Cutter"/> holds a bunch of cuts and a line segment.
		/// </summary>
		internal partial class Cutter {
			public WideLine2 segment;
			public double SegmentLength { get; private set; }
			public Plane CutPlane { get; private set; }
			public double UnfoldedOffset { get; set; }
			public int Index { get; set; }

			public List<Edge> cutsMade;
			public WideRange2 Bounding;

			/// <summary>
			/// A cutter along the segment (in work space X and Y): its cut plane stands on the
			/// segment, facing left of it.
			/// </summary>
			public Cutter(in WideLine2 segment) {
				this.segment = segment;
				SegmentLength = segment.Length;
				var along = segment.End - segment.Start;
				var left = new WideVector3(-along.Y, along.X, 0).Normalized;
				CutPlane = new Plane(left, segment.Start.XY0, false);
				cutsMade = new List<Edge>();
				Bounding = new WideRange2(segment.Start);
				Bounding.Include(segment.End);
			}

			public void ClearCuts() {
				cutsMade.Clear();
			}

			public void AddCaps(List<WideVector3> caps, FlatGeometry face) {
				int capsCount = caps.Count;
				// Caps come in start/end pairs, so the count must be even or the last index
				// overflows.
				for (int i = 0; i < capsCount; i += 2) {
					var edge = new CapLine(caps[i], caps[i + 1], face) { Cutter = this };
					cutsMade.Add(edge);
				}
			}

			/// <summary>
			/// Finds the cutter whose unfolded span contains the requested offset.
			/// </summary>
			/// <returns>The cutter.</returns>
			/// <param name="cutters">The cutters.</param>
			/// <param name="findOffset">The unfolded offset.</param>
			public static Cutter FindCutterForRollOffset(List<Cutter> cutters, double findOffset) {
				// Offsets are assumed ascending, as FillCaps assigns them. An offset at or beyond
				// the last cutter's start falls to the last cutter, and an offset below the second
				// cutter's start falls to the first. An empty list throws.
				int lensCount = cutters.Count;
				for (int j = 1; j < lensCount; j++) {
					if (cutters[j].UnfoldedOffset > findOffset) {
						return cutters[j - 1];
					}
				}
				return cutters[lensCount - 1];
			}

			public override string ToString() {
				StringBuilder result = new StringBuilder($"cutsMade {cutsMade.Count} ");
				foreach (Edge edge in cutsMade) {
					result.Append("Edge {edge}. ");
				}
				return $"seg {segment}, cutsMade {cutsMade.Count}, bbox {Bounding}, seg len {SegmentLength}, cutplane {CutPlane}, unfolded offs {UnfoldedOffset}, index {Index}";
			}
		}

		internal class CapLine : Edge {
			public Cutter Cutter { get; set; }
			public double UnfoldedXFrom { get; set; }
			public double UnfoldedXTo { get; set; }
			public int Label { get; set; }

			public CapLine(in WideVector3 from, in WideVector3 to, FlatGeometry face) : base(from, to, face) { }
			public CapLine(CapLine other) : base(other) {
				Cutter = other.Cutter;
				UnfoldedXFrom = other.UnfoldedXFrom;
				UnfoldedXTo = other.UnfoldedXTo;
				Label = other.Label;
			}

			public void CalculateUnfoldingCoords() {
				WideVector2 start = line.Start.XY;
				WideVector2 end = line.End.XY;
				double startEdgeT = Cutter.segment.NearestT(in start);
				double endEdgeT = Cutter.segment.NearestT(in end);
				// Cap ends that project beyond the segment are pinned to its ends, so unfolded X
				// stays within this cutter's span.
				Clamp01(ref startEdgeT, ref endEdgeT);
				// Maps the projection onto the unrolled strip. With an offset of 4, a length of 2
				// and t of 0.25, the result is 4.5.
				UnfoldedXFrom = Cutter.UnfoldedOffset.Lerp(Cutter.UnfoldedOffset + Cutter.SegmentLength, startEdgeT);
				UnfoldedXTo = Cutter.UnfoldedOffset.Lerp(Cutter.UnfoldedOffset + Cutter.SegmentLength, endEdgeT);
			}

			public override void Reverse() {
				base.Reverse();
				double t = UnfoldedXFrom;
				UnfoldedXFrom = UnfoldedXTo;
				UnfoldedXTo = t;
			}

			public override string ToString() {
				return $"{Cutter}, ufxf {UnfoldedXFrom}, ufxt {UnfoldedXTo} : {base.ToString()}";
			}
		}

		class LoopBreakdown : Loop2D {
			public List<Loop2D> Partitions { get; private set; }

			public LoopBreakdown(List<Edge> sourceLoop) : base(null) {
				Partitions = new List<Loop2D>();
				int count = sourceLoop.Count;
				Points = new WideVector2[count];
				for (int i = 0; i < count; i++) {
					var capLine = sourceLoop[i] as CapLine;
					Points[i] = new WideVector2(capLine.UnfoldedXFrom, capLine.line.Start.Z);
				}
			}

			internal void AddPartition(List<CapLine> subLoop) {
				Loop2D partition = new Loop2D(subLoop.Select(cl => new WideVector2(cl.UnfoldedXFrom, cl.line.Start.Z)).ToArray());
				Partitions.Add(partition);
			}

			public override void Reverse() {
				base.Reverse();
				foreach (Loop2D partition in Partitions) {
					partition.Reverse();
				}
			}
		}

		/// <summary>
		/// Walks one loop in unfolded X. Crossing from the last cutter to cutter 0 counts as one
		/// more revolution, and crossing the other way counts as one less. Each revolution gets its
		/// own partition, and X is shifted by revolution times the total length so the loop is
		/// continuous. A loop whose X only moves one way and spans no more than one roll-out is
		/// horizontal, and it is returned whole as a single partition.
		/// </summary>
		static List<List<CapLine>> PartitionCircuit(List<Edge> loop, int loopLabel, double totalUnfoldedLength, int lastValidCutter, out bool horizontal, StringBuilder debugString) {
			const int CurrentPartitionIndex = 0;
			bool goingPositive = false, goingNegative = false;
			var partitions = new Dictionary<int, List<CapLine>>();

			List<CapLine> currentPartition = new List<CapLine>();
			partitions.Add(CurrentPartitionIndex, currentPartition);
			int revolution = 0;
			CapLine previous = loop[loop.Count - 1] as CapLine;
			double minX = double.MaxValue, maxX = double.MinValue;
			int loopPrevCutter = previous.Cutter.Index;
			double previousX = previous.UnfoldedXFrom;

			Action<CapLine> setCutterAndRevoluteIfRequired = capLine => {
				capLine.Label = loopLabel;
				int cutterIndex = capLine.Cutter.Index;
				int newRevolution = revolution;
				if (loopPrevCutter != cutterIndex) {
					if (loopPrevCutter == 0 && cutterIndex == lastValidCutter) {
						newRevolution--;
					}
					if (loopPrevCutter == lastValidCutter && cutterIndex == 0) {
						newRevolution++;
					}
					loopPrevCutter = cutterIndex;
				}
				if (newRevolution != revolution) {
					// A null entry marks the break where the loop leaves one revolution's
					// partition and enters another. Both sides get a marker.
					currentPartition.Add(null);
					revolution = newRevolution;
					if (!partitions.TryGetValue(revolution, out currentPartition)) {
						currentPartition = partitions[revolution] = new List<CapLine>() { };
					}
					currentPartition.Add(null);
				}
			};
			foreach (CapLine capLine in loop) {
				setCutterAndRevoluteIfRequired(capLine);
				// The shift accumulates on the cap line itself, so the edge objects are mutated.
				capLine.UnfoldedXFrom += revolution * totalUnfoldedLength;
				capLine.UnfoldedXTo += revolution * totalUnfoldedLength;
				currentPartition.Add(capLine);

				double x = capLine.UnfoldedXFrom;
				if (x > maxX) { maxX = x; }
				if (x < minX) { minX = x; }
				if (x > previousX) {
					goingPositive = true;
				} else if (x < previousX) {
					goingNegative = true;
				}
				previousX = x;
			}

			// X moving both ways, or neither way, means the loop turned back or never moved. Such
			// a loop is not treated as horizontal.
			bool interruptedPositive = goingPositive == goingNegative;
			horizontal = !interruptedPositive && (maxX - minX) <= totalUnfoldedLength;
			if (horizontal) {
				// close enough to horizontal (diff is less than one roll-out) (special case shortcut)
				return new List<List<CapLine>>() { loop.Cast<CapLine>().ToList() };
			}
			debugString?.AppendLine($"{partitions.Count} partitions, {loop.Count} loop len");

			// not horizontal, but we need it to be to report found caps. build explicit partitions
			foreach (var kvp in partitions) {
				// Each partition is shifted back into the base roll-out before it is sealed.
				double translate = kvp.Key * totalUnfoldedLength;
				foreach (CapLine edge in kvp.Value) {
					if (edge != null) {
						edge.UnfoldedXFrom -= translate;
						edge.UnfoldedXTo -= translate;
					}
				}
				SealPartition(kvp.Value, lastValidCutter, debugString);
			}

			return partitions.Values.ToList();
		}

		/// <summary>
		/// Sorts the loops by mean mid-height Z, ascending, using an in-place bubble sort that
		/// moves the list entries along with their keys. An empty loop counts as height 0.
		/// </summary>
		static void StackHorizontalLoops(List<List<CapLine>> loops) {
			double[] yPositions = new double[loops.Count];
			int i = 0;
			foreach (List<CapLine> loop in loops) {
				double sum = 0;
				int count = loop.Count;
				if (count > 0) {
					sum = loop.Sum(capLine => capLine.line.LerpZ(0.5)) / count;
				}
				yPositions[i++] = sum;
			}
			bool hadSwap;
			do {
				hadSwap = false;
				i = 1;
				for (; i < loops.Count; i++) {
					if (yPositions[i - 1] > yPositions[i]) {
						double t = yPositions[i - 1];
						yPositions[i - 1] = yPositions[i];
						yPositions[i] = t;
						loops.Insert(i - 1, loops[i]);
						loops.RemoveAt(i + 1);
						hadSwap = true;
					}
				}
			} while (hadSwap);
		}

		static void ConnectHorizontalLoops(List<Edge> allCapEdges, List<List<CapLine>> horizontalLoops) {
			// working on one circuit, upper/lower interiors separated and linked by capping caps.
			StackHorizontalLoops(horizontalLoops);
			int i = 0;
			// Adjacent loops are paired, lower with upper, through the first edge of the lower
			// loop and the first edge of the upper loop on the same cutter. If there is no match,
			// the first two loops are dropped.
			while (i + 1 < horizontalLoops.Count) {
				CapLine source = horizontalLoops[i][0];
				bool hit = false;
				foreach (CapLine dest in horizontalLoops[i + 1]) {
					var cap = dest as CapLine;
					if (cap.Cutter == source.Cutter) {
						ConnectHorizontalLoops(allCapEdges, source, cap);
						hit = true;
						break;
					}
				}
				if (hit) {
					i += 2;
				} else {
					horizontalLoops.RemoveRange(0, 2);
				}
			}
		}

		/// <summary>
		/// Assuming that the upper and lower loops are at the different z levels we expect, but do have the same xs
		/// and cutter and are on different y sides of the mid plane, add faces to them to cover the region.
		/// </summary>
		/// <param name="top"></param>
		/// <param name="bottom"></param>
		static void ConnectHorizontalLoops(List<Edge> allCapEdges, CapLine top, CapLine bottom) {
			WideVector3 topFrom = top.line.Start, bottomTo = bottom.line.Start;
			CapLine capA = new CapLine(topFrom, bottomTo, null) { Cutter = top.Cutter };
			CapLine capB = new CapLine(topFrom, bottomTo, null) { Cutter = top.Cutter };
			capA.UnfoldedXFrom = top.UnfoldedXFrom;
			capA.UnfoldedXTo = bottom.UnfoldedXFrom;
			capB.UnfoldedXFrom = top.UnfoldedXFrom;
			capB.UnfoldedXTo = bottom.UnfoldedXFrom;

			foreach (Edge genericEdge in allCapEdges) {
				var edge = genericEdge as CapLine;
				// Edges that continue the new vertical cap are marked raised at the end they share
				// with it, depending on their unfolded direction.
				if (capA.IsExtendedBy(edge) || capA.IsReversedExtendedBy(edge)) {
					if (edge.UnfoldedXTo > edge.UnfoldedXFrom) {
						edge.startRaised = true;
					}
				}
				if (capA.IsExtendedByReversed(edge) || capA.IsReversedExtendedByReversed(edge)) {
					if (edge.UnfoldedXFrom > edge.UnfoldedXTo) {
						edge.endRaised = true;
					}
				}
			}
			capA.startRaised = true;
			capA.endRaised = true;

			allCapEdges.Add(capA);
			allCapEdges.Add(capB);
			// Unfolding coordinates are recomputed for every edge, because the new caps and the
			// shifted edges need values in the base roll-out.
			foreach (Edge edge in allCapEdges) {
				(edge as CapLine).CalculateUnfoldingCoords();
			}
		}

		/// <summary>
		/// Inserts a cap line so that no two edges on the same or adjacent cutters overlap. The
		/// wrap from the last cutter to the first also counts as adjacent. An overlapping new line
		/// is split into the parts before and after the overlap, each inserted recursively. The
		/// existing edge is then swap-removed and reinserted, so it gets split against the pieces
		/// in turn.
		/// </summary>
		static void AddCutFixingOverlaps(List<Edge> existingEdges, CapLine capLine, int cuttersCount) {
			int capsCount = existingEdges.Count;
			for (int i = 0; i < capsCount; i++) {
				var other = existingEdges[i] as CapLine;
				int cutterDistance = Math.Abs(capLine.Cutter.Index - other.Cutter.Index);
				if (cutterDistance > 1 && cutterDistance != cuttersCount - 1) {
					// not adjacent cutter, they can't overlap
					continue;
				}

				if (!capLine.line.GetSegmentOverlap(in other.line, out double ourT, out double otherT)) {
					// no overlap
					continue;
				}
				{
					// overlap, split the input (we'll split an existing cut when this new one
					// gets sorted through the same process)

					if (ourT > 0.0d) {
						var lineA = new CapLine(capLine.line.Start, capLine.line.Lerp(ourT), null) {
							Cutter = capLine.Cutter
						};
						AddCutFixingOverlaps(existingEdges, lineA, cuttersCount);
					}
					if (otherT < 1.0d) {
						var lineB = new CapLine(capLine.line.Lerp(otherT), capLine.line.End, null) {
							Cutter = capLine.Cutter
						};
						AddCutFixingOverlaps(existingEdges, lineB, cuttersCount);
					}
					// take the overlapped edge out of the list and sort it back in
					capsCount = existingEdges.Count - 1;
					// A swap-removal keeps this O(1). The order of existingEdges is not preserved.
					existingEdges[i] = existingEdges[capsCount];
					existingEdges.RemoveAt(capsCount);
					i--;
					AddCutFixingOverlaps(existingEdges, other, cuttersCount);
					return;
				}
			}

			existingEdges.Add(capLine);
		}

		List<FlatGeometry> inside, outside, original;

		List<FlatGeometry> CreaseTessellatedFaces(FlatTriangleSoup soup, List<Cutter> cutters, int minRevolution, int maxRevolution, double revolutionLength, IDC dc) {
			Geometry result = new Geometry();
			Geometry work = new Geometry { soup }, next;
			// The tessellated strip is sliced at every cutter boundary for each revolution, so
			// every output face lies within one cutter's span and can be refolded flat onto that
			// segment. Slicing stops early once nothing is left to cut.
			for (int rev = minRevolution; rev <= maxRevolution; rev++) {
				foreach (Cutter cutter in cutters) {
					// cut plane is x aligned and moves with the y part of the results
					double slideBy = cutter.UnfoldedOffset + rev * revolutionLength;
					Plane slideCut = new Plane(new WideVector3(1.0d, 0.0d, 0.0d), -slideBy, false);
					next = new Geometry();
					foreach (FlatGeometry geom in work) {
						geom.GenerateSplitsAcrossPlane(slideCut, next, result, SplitFlags.None, units, dc: dc);
					}
					work = next;
					if (work.Count == 0) {
						return result;
					}
				}
			}
			result.AddRange(work);
			return result;
		}

		/// <summary>
		/// Assuming we have a set of cap lines that form a bunch of loops, partition those loops into
		/// the inside/outside lists.
		/// There's a lot of complexity in here because we have to merge loops that are separated because
		/// they straddle the first/last cut boundary.
		/// </summary>
		void FillCaps(DDC ddc, List<Cutter> cutters, Plan.View planView, StringBuilder debugString) {
			debugString?.AppendLine("start FillCaps");

			// Cutters are laid end to end along X. For lengths 3 and 2 the offsets are 0 and 3,
			// and the total is 5.
			double totalLength = 0.0d;
			foreach (Cutter cutter in cutters) {
				cutter.UnfoldedOffset = totalLength;
				totalLength += cutter.SegmentLength;
			}

			var allCapEdges = new List<Edge>();
			foreach (Cutter cutter in cutters) {
				debugString?.AppendLine("Cutter:" + cutter);
				foreach (CapLine cap in cutter.cutsMade) {
					// Rounding to 6 places and ordering the endpoints lets matching endpoints from
					// neighbouring faces compare equal during overlap removal and loop finding.
					cap.line.Start = cap.line.Start.Round(6);
					cap.line.End = cap.line.End.Round(6);
					if (cap.line.Start.CompareTo(cap.line.End) > 0) {
						WideVector3 swap = cap.line.Start;
						cap.line.Start = cap.line.End;
						cap.line.End = swap;
					}
					AddCutFixingOverlaps(allCapEdges, cap, cutters.Count);
				}
			}

			foreach (Edge edge in allCapEdges) {
				(edge as CapLine).CalculateUnfoldingCoords();
			}

			int lastValidCutter = cutters.Count - 1;
			int maxRevolution = 0, minRevolution = 0;
			var horizontalLoopsNeedingLink = new List<List<CapLine>>();
			var nonHorizontalNeedingResolution = new List<Loop2D>();
			int iterations = 0;
			// Connecting horizontal loops adds edges, so the loops are found again until at most
			// one horizontal loop remains.
			do {
				iterations++;
				int loopLabel = 0;
				nonHorizontalNeedingResolution.Clear();
				horizontalLoopsNeedingLink.Clear();
				foreach (List<Edge> loop in FindLoopsUndirected(allCapEdges, planView, debugString)) {
					debugString?.AppendLine($"found loop {loop.Count} long");
					foreach (Edge edge in loop) {
						debugString?.AppendLine(edge.ToString());
					}
					loopLabel++;
					List<List<CapLine>> partitions = PartitionCircuit(loop, loopLabel, totalLength, lastValidCutter, out bool horizontal, debugString);
					if (horizontal) {
						horizontalLoopsNeedingLink.Add(partitions[0]);
					} else {
						// not horizontal, build loops from the partitions
						var source = new LoopBreakdown(loop);
						foreach (List<CapLine> subLoop in partitions) {
							source.AddPartition(subLoop);
						}
						nonHorizontalNeedingResolution.Add(source);
					}
				}

				if (horizontalLoopsNeedingLink.Count > 1) {
					ConnectHorizontalLoops(allCapEdges, horizontalLoopsNeedingLink);
				}
			} while (horizontalLoopsNeedingLink.Count > 1);
			NestableLoop.CorrectLoopWindings(nonHorizontalNeedingResolution, true);
			var arrangedLoops = new List<Loop2D>();
			foreach (LoopBreakdown source in nonHorizontalNeedingResolution) {
				arrangedLoops.AddRange(source.Partitions);
			}
			FlatTriangleSoup soup = Tessellate(ddc, arrangedLoops);
			List<FlatGeometry> triFaces = CreaseTessellatedFaces(soup, cutters, minRevolution, maxRevolution, totalLength, ddc.dc);
			foreach (FlatGeometry outputGeom in triFaces) {
				var outFlatFace = new Geometry.LoopyFace(4) { Colour = outputGeom.Colour };
				foreach (Geometry.Vertex originalVertexPosition in outputGeom.VertexPositions()) {
					WideVector3 refolded = Refold(cutters, totalLength, originalVertexPosition.pos, debugString);
					outFlatFace.undupedVertices.Add(new Geometry.Vertex(refolded));
				}
				// Each refolded face is added as both the outside cap and its reversed copy for
				// the inside.
				inside.Add(outFlatFace.Reversed);
				outside.Add(outFlatFace);
			}
		}

		/// <summary>
		/// The inverse of unfolding. Y becomes height, X is wrapped into 0 to totalLength, and the
		/// point is placed along the matching cutter segment. With a total of 5 and X at -1, X
		/// becomes 4, which gives t of 0.5 on a cutter at offset 3 with length 2.
		/// </summary>
		static WideVector3 Refold(List<Cutter> cutters, double totalLength, WideVector3 pos, StringBuilder debugString) {
			pos.Z = pos.Y;
			pos.X %= totalLength;
			if (pos.X < 0) {
				pos.X += totalLength;
			}
			Cutter cut = Cutter.FindCutterForRollOffset(cutters, pos.X);
			{
				double t = (pos.X - cut.UnfoldedOffset) / cut.SegmentLength;
				pos.XY = cut.segment.Lerp(t);
			}
			return pos;
		}

		/// <summary>
		/// The work space is the world turned by the rotation (about the world origin), then moved
		/// and scaled so that the stubs' box in X and Y becomes the unit square, where the cutting
		/// points lie; Z keeps the turned world's units. bounding is the stubs' box in the turned
		/// world, before that scaling.
		/// </summary>
		void GetTransforms(DDC ddc, in Matrix44 rotation, IEnumerable<IfcStub> stubs, out WideMatrix43 worldToWorkSpace, out WideMatrix43 workSpaceToWorld, out Range3 bounding) {
			WideMatrix43 worldToTurned = rotation.Wide.Inverted;
			bounding = Range3.Empty;
			foreach (IfcStub stub in stubs) {
				if (stub.EitherMesh == IntPtr.Zero) { continue; }
				var objectToTurned = stub.ObjectToWorldTransform.Wide.Then(worldToTurned).Narrow;
				bounding.Include(new Range3(ddc.dc, stub.EitherMesh, in objectToTurned));
			}
			var size = bounding.IsEmpty ? new Vector3(1, 1, 1) : bounding.Size;
			var min = bounding.IsEmpty ? new Vector3() : bounding.Min;
			worldToWorkSpace = worldToTurned.Translate(-min.X, -min.Y, 0).Scale(size.X == 0 ? 1 : 1 / size.X, size.Y == 0 ? 1 : 1 / size.Y, 1);
			workSpaceToWorld = worldToWorkSpace.Inverted;
		}

		/// <summary>
		/// Turns the work space to the camera: the cutting line is then drawn as seen on screen and
		/// cuts straight away from the eye.
		/// </summary>
		public void AlignWithCamera(Plan.View view) {
			WideMatrix43 cameraToWorld = view.Plan.Portal.Camera.WorldToCameraWide.Inverted;
			cameraToWorld.Translation = WideVector3.Zero;
			rotationWorld = cameraToWorld.Narrow;
			view.RequestRepaint();
		}

		/// <summary>
		/// Splits one stub by the closed cutting line, swept along work space Z through the whole
		/// stub: the part inside and the part outside each become a product (two parts per source
		/// stub, in that order), marked used when they hold anything.
		/// </summary>
		bool SplitStub(Plan.View planView, StringBuilder debugString, DDC ddc, in WideMatrix43 worldToWorkSpace, in WideMatrix43 workSpaceToWorld,
			List<Cutter> cutters, Plan plan, ref int partIndex, List<Guid> newProducts, IfcStub sourceStub) {
			var productsRoot = sourceStub.ProductsRoot;
			IDC dc = ddc.dc;
			Geometry whole = MeshWrapper.ToGeometry(dc, sourceStub.MeshPtr, out bool hasColours);
			int first = partIndex;
			partIndex += 2;
			while (partUsed.Count < partIndex) { partUsed.Add(false); }
			if (whole == null) { return false; }

			// The prism of the cutting line in the stub's object space, reaching past the stub.
			WideMatrix43 workToObject = workSpaceToWorld.Then(sourceStub.ObjectToWorldTransform.Wide.Inverted);
			var depth = WideRange1.Empty;
			foreach (FlatGeometry face in whole) {
				var box = WideRange3.Empty;
				face.AddTransformedToBoundingBox(workToObject.Inverted, ref box);
				depth.Include(box.Z);
			}
			double margin = Math.Max(1, depth.Size);
			var outline = CutRegion(cuttingPoints)
				.Select(p => workToObject.TransformCoord(new WideVector3(p.X, p.Y, depth.Min - margin))).ToList();
			var floor = new Geometry.LoopyFace(outline);
			Geometry prism = floor.Extrude(depth.Size + 2 * margin, workToObject.TransformNorm(new WideVector3(0, 0, 1)));
			if (prism.Volume < 0) { foreach (var face in prism) { face.Reverse(); } }

			var rnd = new Random(first);
			var inside = new BSPTree(whole, rnd, dc).Intersect(new BSPTree(prism, rnd, dc), rnd, dc).FacesInAllNodes().ToList();
			var outside = new BSPTree(whole, rnd, dc).Subtract(new BSPTree(prism, rnd, dc), rnd, dc).FacesInAllNodes().ToList();
			debugString?.AppendLine($"freehand split: {inside.Count} faces inside, {outside.Count} outside");
			if (!FlatGeometry.AnythingNonDegenerate(inside) || !FlatGeometry.AnythingNonDegenerate(outside)) { return false; }

			sourceStub.IsSelected = false;
			sourceStub.HideMeshPtrForSplitting(this);
			planView.TexAndColourManager.TextureContext = sourceStub;
			var pieces = new[] { inside, outside };
			for (int i = 0; i < 2; i++) {
				MeshWrapper mesh = MeshEmitter.BuildMeshPossiblySmooth(productsRoot.Meshes, pieces[i], planView, "fsplit", false, hasColours);
				IfcStub part = sourceStub.MakeDividedCopy(mesh, parts[first + i].guid, plan, sourceStub);
				parts[first + i].ApplyAttributesTo(part);
				partUsed[first + i] = true;
				newProducts.Add(parts[first + i].guid);
			}
			sourceStub.CauseRebuild();
			return true;
		}

		/// <summary>
		/// The region the cutting line marks out in work space: a closed line's inside, or for an
		/// open line the side to its left, its ends stretched well past the unit square.
		/// </summary>
		static List<WideVector2> CutRegion(WideVector2[] points) {
			var region = points.ToList();
			if (region.Count > 3 && region[0].Equals(region[region.Count - 1])) {
				region.RemoveAt(region.Count - 1);
				return region;
			}
			const double far = 10;
			int last = region.Count - 1;
			region[0] = region[0] + (region[0] - region[1]).Normalized * far;
			region[last] = region[last] + (region[last] - region[last - 1]).Normalized * far;
			var along = (region[last] - region[0]).Normalized;
			var left = new WideVector2(-along.Y, along.X) * far;
			region.Add(region[last] + left);
			region.Add(region[0] + left);
			return region;
		}

		/// <summary>
		/// Closes a partition of a loop: each break (a null entry, where the loop wrapped between
		/// the first cutter and the last valid one) becomes a cap line from the end of the line
		/// before it to the start of the line after it, on the cutter of the line before.
		/// </summary>
		static void SealPartition(List<CapLine> partition, int lastValidCutter, StringBuilder debugString) {
			int breaks = 0;
			for (int i = 0; i < partition.Count; i++) {
				if (partition[i] != null) { continue; }
				CapLine before = null, after = null;
				for (int k = 1; k < partition.Count && (before == null || after == null); k++) {
					before = before ?? partition[(i - k + partition.Count) % partition.Count];
					after = after ?? partition[(i + k) % partition.Count];
				}
				if (before == null || after == null) { partition.RemoveAt(i--); continue; }
				partition[i] = new CapLine(before.line.End, after.line.Start, null) {
					Cutter = before.Cutter,
					UnfoldedXFrom = before.UnfoldedXTo,
					UnfoldedXTo = after.UnfoldedXFrom
				};
				breaks++;
			}
			debugString?.AppendLine($"sealed {breaks} breaks between cutters 0 and {lastValidCutter}");
		}

		Range3 GetTransforms(DDC ddc, out WideMatrix43 worldRotation, out WideMatrix43 workTransform) {
			this.GetTransforms(ddc, in rotationWorld, SourceStubs(PlanView.Plan), out worldRotation, out workTransform, out Range3 oldBounding);
			return oldBounding;
		}

		/// <summary>
		/// Adds caps to a cutter based on a face.
		/// </summary>
		/// <returns>The split parts of the face, or null if the face wasn't split.</returns>
		/// <param name="debugString">If not null, write debug into.</param>
		/// <param name="cutter">Cutter.</param>
		/// <param name="face">Face in mesh space.</param>
		List<FlatGeometry> SingleCutterVsVerticalFace(FlatGeometry face, in Plane facePlane, Cutter cutter, List<Cutter> cutters, IDC dc, StringBuilder debugString) {
			Plane cutterPlane = cutter.CutPlane;
			var cutterNormal = cutterPlane.Normal;
			var faceNormal = facePlane.Normal;
			// The face is parallel to the cutter plane. It is kept only if it lies on the plane
			// within one micron, and such a face is then sliced by the planes through the segment
			// ends.
			if (Math.Abs(cutterNormal.Dot(faceNormal)) > 1.0d - 1e-7d) {
				// we lie in-plane
				WideVector3 pos = face.AveragePoint();
				double signedPosDist = cutterPlane.SignedDistanceToPoint(in pos);
				if (!(Math.Abs(signedPosDist) < 1e-6d)) {
					return null;
				}
			} else {
				var caps = new List<WideVector3>();
				var workInside = new Geometry();
				var workOutside = new Geometry();
				face.GenerateSplitsAcrossPlane(cutterPlane, workOutside, workInside, SplitFlags.AreaTests, units, caps, dc: dc);
				if (caps.Count > 0) {
					WideVector3 pos = caps[0];
					// Caps are only recorded when the first cap point projects within the segment,
					// so an infinite cut plane adds no caps beyond the drawn line.
					var split = cutter.segment.NearestT(pos.XY, 0.5);
					if (split >= 0.0d && split <= 1.0d) {
						debugString?.Append("2:");
						AddLimitedCaps(cutter, caps, face, debugString);
					}
				}
				if (workInside.Count > 0 && workOutside.Count > 0) {
					return workOutside.Concat(workInside).ToList();
				}

				return null;
			}

			cutterNormal = cutterPlane.Normal;
			{
				WideVector3 right = new WideVector3(0.0d, 0.0d, -1.0d);
				WideVector3 slicePlane = WideVector3.Cross(cutterNormal, right);
				WideVector3 start = default(WideVector3);
				start.XY = cutter.segment.Start;
				start.Z = 0.0d;
				Plane start2 = new Plane(slicePlane, start, false);
				WideVector3 end = default(WideVector3);
				end.XY = cutter.segment.End;
				end.Z = 0.0d;
				Plane end2 = new Plane(slicePlane, end, false);
				bool capsSet = false;
				// The end planes are ordered so that the second split runs on the far side of the
				// first.
				if (start2.d > end2.d) {
					double swap = start2.d;
					start2.d = end2.d;
					end2.d = swap;
				}
				List<WideVector3> caps = new List<WideVector3>();
				var insideA = new Geometry();
				var insideB = new Geometry();
				face.GenerateSplitsAcrossPlane(start2, insideA, insideB, SplitFlags.AreaTests, units, caps, dc: dc);
				if (insideA.Count > 0 && insideB.Count > 0) {
					debugString?.Append("3:");
					AddLimitedCaps(cutter, caps, face, debugString);
					capsSet = true;
				}
				caps.Clear();
				var insideA2 = new Geometry();
				var insideB2 = new Geometry();
				foreach (FlatGeometry subsplit in insideB) {
					subsplit.GenerateSplitsAcrossPlane(end2, insideA2, insideB2, SplitFlags.AreaTests, units, caps, dc: dc);
				}
				if (insideA2.Count > 0 && insideB2.Count > 0) {
					debugString?.Append("4:");
					AddLimitedCaps(cutter, caps, face, debugString);
					capsSet = true;
				}
				if (!capsSet) {
					return null;
				}
				return insideA.Concat(insideA2).Concat(insideB2).ToList();
			}
		}

		private void AddLimitedCaps(Cutter cutter, List<WideVector3> caps, FlatGeometry face, StringBuilder debugString) {
			if (debugString != null) {
				debugString.AppendLine($"add {caps.Count} caps to cutter {cutter.Index}");
				foreach (WideVector3 cap in caps) {
					debugString.AppendLine($"  {cap}");
				}
			}
			cutter.AddCaps(caps, face);
		}

		static List<FlatGeometry> InteriorCutterVsFace(FlatGeometry face, Cutter cutter, ref Geometry.VertexArray corners, in WideVector3 cutPlaneTangent,
			in WideTriangle3.TriangleIntersectStruct start, in WideTriangle3.TriangleIntersectStruct end, double tinySquared, in Plane facePlane) {

			// assuming this triangle hits the start or end of the cutter, carve up part here to handle that
			var debugFaces = face as Geometry.LoopyFace;
			Geometry addTo = new Geometry();
			// Fans the triangle around the start hit point, then refans any piece the segment end
			// also hits. Pieces below the tiny area are dropped, and the rest are projected back
			// onto the face plane.
			addTo.Add(new Geometry.LoopyFace(in corners.pos(0), in corners.pos(1), in start.Position, debugFaces.Colour));
			addTo.Add(new Geometry.LoopyFace(in corners.pos(1), in corners.pos(2), in start.Position, debugFaces.Colour));
			addTo.Add(new Geometry.LoopyFace(in corners.pos(2), in corners.pos(0), in start.Position, debugFaces.Colour));

			Geometry result = new Geometry(5);
			foreach (FlatGeometry carved in addTo) {
				// a tiny sliver face due to the split. ignore it.
				if (carved.Area < tinySquared) { continue; }
				corners = carved.VertexPositions();

				bool hitCorner = WideTriangle3.IntersectNonCoplanarTriangle(cutter.segment.End.XY0, in cutPlaneTangent, corners, out WideTriangle3.TriangleIntersectStruct cornerHitStruct);

				if (hitCorner) {
					// A hit at an existing corner would only produce degenerate slivers, so it is
					// ignored.
					if (cornerHitStruct.Position.DistanceSquared(in corners.pos(0)) < tinySquared ||
						cornerHitStruct.Position.DistanceSquared(in corners.pos(1)) < tinySquared ||
						cornerHitStruct.Position.DistanceSquared(in corners.pos(2)) < tinySquared) {
						hitCorner = false;
					}
				}
				if (hitCorner) {
					Geometry.LoopyFace f = new Geometry.LoopyFace(in corners.pos(0), in corners.pos(1), in end.Position, debugFaces.Colour);
					if (f.Area > tinySquared) {
						result.Add(f);
					}
					f = new Geometry.LoopyFace(in corners.pos(1), in corners.pos(2), in end.Position, debugFaces.Colour);
					if (f.Area > tinySquared) {
						result.Add(f);
					}
					f = new Geometry.LoopyFace(in corners.pos(2), in corners.pos(0), in end.Position, debugFaces.Colour);
					if (f.Area > tinySquared) {
						result.Add(f);
					}
				} else {
					result.Add(carved);
				}
			}

			foreach (FlatGeometry part in result) {
				part.ProjectOntoPlane(facePlane);
			}

			return result;
		}

		/// <summary>
		/// The inputs are barycentric coordinates, with W derived from U and V. If both ends lie
		/// outside the same edge, the segment misses. If either end lies inside, it hits. Otherwise
		/// the segment hits only if the triangle's edge regions lie on opposite sides of it.
		/// </summary>
		public static bool BarycentricLineSegmentHitsTri(in WideVector2 baryStart, in WideVector2 baryEnd) {
			if (baryStart.U < 0.0d && baryEnd.U < 0.0d) { return false; }
			if (baryStart.V < 0.0d && baryEnd.V < 0.0d) { return false; }
			if (baryStart.W < 0.0d && baryEnd.W < 0.0d) { return false; }
			if (baryStart.U >= 0.0d && baryStart.V >= 0.0d && baryStart.W >= 0.0d ||
				baryEnd.U >= 0.0d && baryEnd.V >= 0.0d && baryEnd.W >= 0.0d) {
				return true;
			}
			double extA = WideVector2.SignedAreaOfTriangleX2(new WideVector2(1, 0), baryStart, baryEnd);
			double extB = WideVector2.SignedAreaOfTriangleX2(new WideVector2(0, 1), baryStart, baryEnd);
			double intr = WideVector2.SignedAreaOfTriangleX2(baryStart, baryEnd);
			if (extA < 0.0d == extB < 0.0d && extB < 0.0d == intr < 0.0d) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// A point is outside when the three sub-triangle areas sum to more than the whole, beyond
		/// a 1e-10 tolerance on the doubled areas.
		/// </summary>
		bool OutsideTri(in WideVector3 pos, Geometry.Vertex[] corners) {
			double areaLargest = WideTriangle3.UnsignedAreaX2(corners[0].pos, corners[1].pos, corners[2].pos);
			double areaHypoth = WideTriangle3.UnsignedAreaX2(corners[0].pos, corners[1].pos, pos);
			double areaHypoth2 = WideTriangle3.UnsignedAreaX2(corners[1].pos, corners[2].pos, pos);
			double areaHypoth3 = WideTriangle3.UnsignedAreaX2(corners[2].pos, corners[0].pos, pos);
			return (areaHypoth + areaHypoth2 + areaHypoth3) - areaLargest > 1.0e-10;
		}

		/// <summary>
		/// Test a single triangle generated from one edge of another triangle that
		/// was cut by a cutting plane. If it also intersects the end of the cut
		/// plane, we have some more caps to add.
		/// </summary>
		/// <returns>The fixed-up parts of the face.</returns>
		List<FlatGeometry> CutterEndVsFace3D(FlatGeometry face, in Plane facePlane, Cutter cutter, in Plane cutPlane, IGroup<WideVector3> corners,
			in WideTriangle3.TriangleIntersectStruct inside, in WideTriangle3.TriangleIntersectStruct outside, bool reversed, IDC dc) {

			var debugFace = face as Geometry.LoopyFace;
			Geometry triSplitUnfixed = new Geometry();
			triSplitUnfixed.Add(new Geometry.LoopyFace(in corners.pos(0), in corners.pos(1), in inside.Position, debugFace.Colour));
			triSplitUnfixed.Add(new Geometry.LoopyFace(in corners.pos(1), in corners.pos(2), in inside.Position, debugFace.Colour));
			triSplitUnfixed.Add(new Geometry.LoopyFace(in corners.pos(2), in corners.pos(0), in inside.Position, debugFace.Colour));

			Geometry result = new Geometry(4);
			foreach (FlatGeometry oneOfThreeFixedUpTris in triSplitUnfixed) {
				Geometry fixedUp = new Geometry(2);
				oneOfThreeFixedUpTris.GenerateSplitsAcrossPlane(cutPlane, fixedUp, fixedUp, SplitFlags.AreaTests, units, dc: dc);
				// If splitting produced a near-zero-area piece, the unsplit triangle is kept
				// instead.
				if (fixedUp.Any(part => part.Area < 1e-8)) {
					// we generated a tiny little invalid area triangle
					oneOfThreeFixedUpTris.ProjectOntoPlane(facePlane);
					result.Add(oneOfThreeFixedUpTris);
				} else {
					foreach (FlatGeometry triPart in fixedUp) {
						triPart.ProjectOntoPlane(facePlane);
					}
					result.AddRange(fixedUp);
				}
			}
			return result;
		}
		static WideVector3 NonBarycentricLerpToTriangleEdge(in WideVector3 faceNormal, Geometry.Vertex[] corners,
			in WideTriangle3.TriangleIntersectStruct inside, in WideTriangle3.TriangleIntersectStruct outside) {
			// align a 2D space along the x-axis on the triangle's plane
			WideMatrix43 planeToSpace, spaceToPlane;
			WideVector3 swize = faceNormal;
			planeToSpace = swize.GetExampleTransformMatrixAccidentallyFlippingHandedness(true);
			spaceToPlane = planeToSpace.Transposed;
			var work = new WideVector3[] { spaceToPlane.TransformCoord(corners[0].pos), spaceToPlane.TransformCoord(corners[1].pos), spaceToPlane.TransformCoord(corners[2].pos) };
			swize = spaceToPlane.TransformCoord(inside.Position);
			WideVector3 outPos = spaceToPlane.TransformCoord(outside.Position);
			var lineToClib = new WideLine3(in swize, in outPos);
			var edges = new WideLine3[] {
					new WideLine3(in work[0], in work[1]),
					new WideLine3(in work[1], in work[2]),
					new WideLine3(in work[2], in work[0])
				};
			// The segment is clipped at its first crossing of a triangle edge in the plane's 2D
			// space. With no crossing it stays at the outside point, where t is 1.
			double t = 1.0d;
			if (lineToClib.Get2DIntersectWith(in edges[0], out double cc) && cc >= 0.0d) {
				t = Math.Min(t, cc);
			}
			if (lineToClib.Get2DIntersectWith(in edges[1], out cc) && cc >= 0.0d) {
				t = Math.Min(t, cc);
			}
			if (lineToClib.Get2DIntersectWith(in edges[2], out cc) && cc >= 0.0d) {
				t = Math.Min(t, cc);
			}
			swize = lineToClib.Lerp(t);
			// transform it back
			return planeToSpace.TransformCoord(swize);
		}

		private static void Clamp01(ref double startEdgeT, ref double endEdgeT) {
			if (startEdgeT < 0.0d) {
				startEdgeT = 0.0d;
			}
			if (endEdgeT < 0.0) {
				endEdgeT = 0.0d;
			}
			if (startEdgeT > 1.0d) {
				startEdgeT = 1.0d;
			}
			if (endEdgeT > 1.0d) {
				endEdgeT = 1.0d;
			}
		}

		public override object OnMouse(PickInfo pick, MouseChord chord) {
			if (cookieCutter != null) {
				return cookieCutter.HitTest(ref pick, lastObbTransform, chord.Summary);
			}
			return base.OnMouse(pick, chord);
		}
	}
}

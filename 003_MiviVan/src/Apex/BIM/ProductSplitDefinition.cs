/*
 * Describes how one source part is cut into several generated parts and provides the geometry
 * helpers the cut relies on. Parts created from the source stub's display attributes carry the
 * GUIDs that the used-part and all-part queries report, and they are archived according to the
 * file version. Cut boundary edges go into a directed connectivity table, a depth-first search
 * pulls closed loops out of it, and those loops are tessellated into cap faces in the cutting
 * plane. The remaining static helpers draw loops and oriented bounding boxes into display lists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MiviVan;

namespace Apex.BIM
{
	/// <summary>
	/// Defines a cutting of a part into multiple parts.
	/// </summary>
	[ApexResource(ClassID.ProductSplitDefinition)]
	public abstract class ProductSplitDefinition : Node
	{
		#region data

		protected const int MIN_X = 0;
		protected const int MIN_Y = 0;
		protected const int MIN_Z = 0;
		protected const int MAX_X = 1;
		protected const int MAX_Y = 2;
		protected const int MAX_Z = 4;

		/// <summary>
		/// Shared by every instance because it is static.
		/// </summary>
		public static DisplayList CapsDList;
		/// <summary>
		/// Only set and read outside this file.
		/// </summary>
		internal int Index;

		public Plan.View OwningPlanView { get; set; }
		public override Apex.Plan.View PlanView { get { return OwningPlanView; } }

		protected ProductSplitDefinition()
		{ }

		/// <summary>
		/// The first PartsUsed entries are the used parts and the first PartsGenerated entries are
		/// the generated ones, so both counts must stay within Count or the GUID iterators go past
		/// the end.
		/// </summary>
		protected List<Part> parts = new List<Part>();

		public Guid SourceGuid
		{
			get { return sourceGuid; }
			set { sourceGuid = value; }
		}

		public abstract int PartsUsed { get; }
		public abstract int PartsGenerated { get; set; }

		public abstract int MaxSplits { get; }

		public abstract int DisplayVersion { get; }

		#endregion

		#region GUID queries

		public virtual IEnumerable<Guid> AllInputGuids
		{
			get { return SourceGuids; }
		}
		public virtual IEnumerable<Guid> AllOutputGuids
		{
			get { return AllPartGuids(); }
		}

		/// <summary>
		/// Returns true only if every used part GUID resolves to at least one product, and every
		/// product found is an IfcStub that is not split and is accessible. With no used parts it
		/// returns true.
		/// </summary>
		internal bool PartsAreLive(Plan.View view)
		{
			IIfcProductRoot productsRoot = view.Plan.CombinedQuickLoads;

			foreach (Guid guid in UsedPartGuids())
			{
				var nodes = productsRoot.GuidToProducts(guid, Meshness.Yes);
				// A GUID that no longer resolves to any product means the parts are gone.
				if (!nodes.Any())
				{
					return false;
				}

				foreach (IfcNode node in nodes)
				{
					var stub = node as IfcStub;
					if (stub == null) return false;
					if (stub.IsSplit) return false;
				}

				if (!nodes.All(n => n.IsAccessible))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Lazy iterator over the first PartsUsed parts. The count is read on the first MoveNext,
		/// not when the method is called.
		/// </summary>
		public virtual IEnumerable<Guid> UsedPartGuids()
		{
			int count = PartsUsed;
			for (int i = 0; i < count; i++)
			{
				yield return parts[i].guid;
			}
		}

		public virtual IEnumerable<Guid> AllPartGuids()
		{
			int count = PartsGenerated;
			for (int i = 0; i < count; i++)
			{
				yield return parts[i].guid;
			}
		}

		/// <summary>
		/// GUIDs that identify the objects we cut, outside the plan file.
		/// </summary>
		public virtual Guid[] SourceGuids
		{
			get
			{
				// Empty when no source is set, so callers such as SourceStubs then yield nothing.
				if (sourceGuid == Guid.Empty)
					return new Guid[] { };
				return new[] { sourceGuid };
			}
			set
			{
				// The single source GUID can only be set through SourceGuid.
				throw new Exception();
			}
		}

		public IEnumerable<IfcStub> SourceStubs(Plan plan)
		{
			var productsRoot = plan.CombinedQuickLoads;
			foreach (Guid guid in SourceGuids)
			{
				foreach (IfcStub stub in productsRoot.GuidToProducts(guid, Meshness.Yes).OfType<IfcStub>())
				{
					yield return stub;
				}
			}
		}

		#endregion

		#region virtuals

		/// <summary>
		/// Replaces the parts with MaxSplits new parts, each copying the display attributes of the
		/// stub that SourceGuid resolves to. That lookup must give an IfcStub, because the Part
		/// constructor reads from it. With no GUID stream, every part gets Guid.NewGuid.
		/// </summary>
		public virtual void CreateGuids(Plan plan)
		{
			var stub = plan.CombinedQuickLoads.GuidToProduct(SourceGuid, Meshness.Yes) as IfcStub;
			int count = MaxSplits;
			parts = new List<Part>();
			GuidStream alternativeGuidSource = null;
			for (int i = 0; i < count; i++)
			{
				parts.Add(new Part(stub, alternativeGuidSource));
			}
			PartsGenerated = count;
		}

		public virtual bool Validate() => true;

		/// <summary>
		/// Reverses an applied split by looking up the first used part's stub and unsplitting it
		/// with this definition. It returns false, leaving Applied as it is, when nothing is
		/// applied or that GUID does not resolve to an IfcStub. First requires at least one used
		/// part.
		/// </summary>
		public virtual bool Unapply(Plan.View planView)
		{
			if (!Applied)
				return false;
			var guid = UsedPartGuids().First();

			var stub = planView.Plan.CombinedQuickLoads.GuidToProduct(guid, Meshness.Yes) as IfcStub;
			if (stub == null)
				return false;

			stub.Unsplit(out var _, this);

			Applied = false;
			return true;
		}

		/// <summary>
		/// The base implementation cuts nothing, reports the call as not useful and returns no
		/// GUIDs.
		/// </summary>
		public virtual Guid[] Apply(Plan.View planView, out bool wasUseful)
		{
			wasUseful = false;
			return new Guid[] { };
		}

		public bool Applied { get; set; }

		public IIfcProductRoot ProductRoot
		{
			get
			{
				return OwningPlanView.Plan.CombinedQuickLoads.Locate(SourceGuid, Meshness.Yes);
			}
		}

		#endregion

		#region parts

		public class Part
		{
			public Guid guid;
			private bool hidden;
			public bool transparent;
			public uint groundOverrideColour;
			public uint figureOverrideColour;
			public int patternOverrideID;
			public bool chequerboardSelect;

			public Part()
			{ }

			/// <summary>
			/// A null stream falls through to Guid.NewGuid.
			/// </summary>
			public Part(IfcStub stub, GuidStream stream = null)
			{
				guid = stream?.Next ?? Guid.NewGuid();
				hidden = stub.IsHidden;
				transparent = stub.IsTransparent;
				groundOverrideColour = stub.GetColourAndAlphaOverride(ColourUse.GroundDiffuse);
				figureOverrideColour = stub.GetColourAndAlphaOverride(ColourUse.FigureDiffuse);
				patternOverrideID = stub.PatternOverride;
			}

			/// <summary>
			/// Always leaves the target stub visible, whatever the stored hidden flag says, then
			/// copies transparency, both colour overrides and the pattern.
			/// </summary>
			internal void ApplyAttributesTo(IfcStub stub)
			{
				stub.SetHidden(false, null);
				stub.SetTransparent(transparent, null);
				stub.SetColourAndAlphaOverride(groundOverrideColour, ColourUse.GroundDiffuse);
				stub.SetColourAndAlphaOverride(figureOverrideColour, ColourUse.FigureDiffuse);
				stub.PatternOverride = patternOverrideID;
			}

			/// <summary>
			/// Layout by version: the GUID alone before 2. From 2 on, hidden, transparent and the
			/// ground colour follow. A placeholder uint sits before the ground colour only below 3.
			/// Figure colour and pattern are present only from 10.
			/// </summary>
			public void Serialize(Archive ar, IIfcProductRoot productRoot, int version)
			{
				ar.Serialize(ref guid);
				if (version < 2)
					return;

				// When storing, the flags and ground colour are refreshed from the live stub if it
				// resolves, so the file holds current state rather than the values captured at
				// construction.
				if (ar.Storing)
				{
					var stub = productRoot.GuidToProduct(guid, Meshness.Yes) as IfcStub;
					if (stub != null)
					{
						hidden = stub.IsHidden;
						transparent = stub.IsTransparent;
						groundOverrideColour = stub.ColourAndAlphaOverride;
					}
				}

				ar.Serialize(ref hidden);
				ar.Serialize(ref transparent);
				if (version < 3)
				{
					// Keeps the older layout aligned: a zero is written when storing, and the
					// value read when loading is discarded.
					uint unused = 0u;
					ar.Serialize(ref unused);
				}
				ar.Serialize(ref groundOverrideColour);

				if (version >= 10)
				{
					ar.Serialize(ref figureOverrideColour);
					if (ar.Storing)
					{
						int pattern = patternOverrideID;
						// A pattern of 42 or more is written as 9999. The in-memory field itself
						// is left unchanged.
						if (pattern >= 42)
							pattern = 9999;
						ar.Serialize(ref pattern);
						return;
					}
					ar.Serialize(ref patternOverrideID);
					// When loading, any value above 42, such as the stored 9999, is clamped to 42.
					if (patternOverrideID > 42)
						patternOverrideID = 42;
				}
				else
				{
					// Files older than version 10 lack these fields, so fixed defaults are used.
					figureOverrideColour = ColourExtensions.ARGB(System.Drawing.Color.Black);
					patternOverrideID = 42;
				}
			}
		}

		#endregion

		#region loop finding bobbins

		public class Edge : IComparable
		{
			public WideLine3 line;
			/// <summary>
			/// Raised flags take part in matching: two ends join only when their flags agree as
			/// well as their positions.
			/// </summary>
			public bool startRaised, endRaised;
			public FlatGeometry ReferenceFace;

			/// <summary>
			/// A squared tolerance, so endpoints join when they are less than 1e-5 apart.
			/// </summary>
			private const double epsilonSq = 1.0000000000000002e-10;

			public Edge(in WideVector3 from, in WideVector3 to, FlatGeometry face)
			{
				line = new WideLine3(from, to);
				ReferenceFace = face;
			}

			public Edge(Edge other)
			{
				line = other.line;
				startRaised = other.startRaised;
				endRaised = other.endRaised;
				ReferenceFace = other.ReferenceFace;
			}

			/// <summary>
			/// Orders by start point, then by end point. Because the other edge's point is compared
			/// against this one's, the order is descending.
			/// </summary>
			public int CompareTo(object obj)
			{
				int x = ((Edge)obj).line.Start.CompareTo(line.Start);
				if (x != 0)
					return x;
				return ((Edge)obj).line.End.CompareTo(line.End);
			}

			// no support for curves currently. their stitching loops aren't planar.
			public bool IsExtendedBy(Edge other)
			{
				if (other.startRaised != endRaised)
					return false;
				return other.line.Start.DistanceSquared(line.End) < epsilonSq;
			}

			public bool IsExtendedByReversed(Edge other)
			{
				if (other.endRaised != endRaised)
					return false;
				return other.line.End.DistanceSquared(line.End) < epsilonSq;
			}

			public bool IsReversedExtendedBy(Edge other)
			{
				if (other.startRaised != startRaised)
					return false;
				return other.line.Start.DistanceSquared(line.Start) < epsilonSq;
			}

			public bool IsReversedExtendedByReversed(Edge other)
			{
				if (other.endRaised != startRaised)
					return false;
				return other.line.End.DistanceSquared(line.Start) < epsilonSq;
			}

			public override string ToString()
			{
				return String.Format("{0} [{1}{2}]", line, startRaised, endRaised);
			}

			/// <summary>
			/// Swaps the endpoints in place but leaves startRaised and endRaised as they were.
			/// </summary>
			public virtual void Reverse()
			{
				var temp = line.Start;
				line.Start = line.End;
				line.End = temp;
			}
		}

		/// <summary>
		/// Shared state for the recursive aim search, passed by ref so that all depths see the same
		/// stack, flags and best cycle.
		/// </summary>
		struct FindLoopsState
		{
			public int edgeCount;
			public bool[] edgeIncluded;
			public bool exit;
			public int timeoutTicks;
			public bool timeout;
			public Stopwatch timer;
			public List<int> bestCycle;
			public Stack<int> stack;
			public List<int>[] edgeToEdge;
			public int start;
		}

		public delegate void FindLoopsFail(Edge[] problemLoop);
		/// <summary>
		/// Directed edge d below n is edge d travelled forwards, and d plus n is edge d travelled
		/// backwards. Each start tries only the forward direction of one edge and keeps the longest
		/// cycle that aim finds back to it. The edges of that cycle are reversed in place where
		/// they were travelled backwards, which alters the caller's Edge objects. Loops of three or
		/// more edges are yielded lazily. Setting timeout lets the search stop early once about two
		/// seconds have passed.
		/// </summary>
		public static IEnumerable<List<Edge>> FindLoopsUndirected(List<Edge> edges, Plan.View planView, StringBuilder debugString, bool timeout = false, FindLoopsFail callback = null)
		{
			FindLoopsState state = default(FindLoopsState);
			state.timeout = timeout;

			// ignore degenerate edges
			edges = edges.Where(e => !e.IsExtendedBy(e)).ToList();

			state.edgeCount = edges.Count;

			MakeEdgeConnectivityTable(edges, out state.edgeToEdge, planView, debugString);

			state.start = 0;
			state.stack = new Stack<int>();
			state.bestCycle = new List<int>();
			state.edgeIncluded = new bool[edges.Count];
			state.timer = Stopwatch.StartNew();
			state.timeoutTicks = 0;
			state.exit = false;

			for (state.start = 0; state.start < edges.Count; state.start++)
			{
				if (state.exit)
					break;

				state.bestCycle.Clear();
				aim(state.start, ref state);

				int count = state.bestCycle.Count;
				// Starts with no cycle, or one of a single edge, do not remove any edges from the
				// table.
				if (count < 2) continue;

				var loop = new List<Edge>(count);

				// push on the stack to reverse it
				for (int i = count - 1; i >= 0; i--)
				{
					// For example, with n = 5, a directed index of 7 maps to edge 2 travelled
					// backwards, so that edge is reversed before it is added.
					int undirectedEdgeOuter = state.bestCycle[i] % state.edgeCount;
					Edge e = edges[undirectedEdgeOuter];
					// Stack.ToList puts the top of the stack first, so walking bestCycle backwards
					// restores the order of travel.
					if (undirectedEdgeOuter != state.bestCycle[i])
						e.Reverse();
					loop.Add(e);

					// so we don't find the reverse loop
					state.edgeToEdge[undirectedEdgeOuter].Clear();
					state.edgeToEdge[undirectedEdgeOuter + state.edgeCount].Clear();
				}

				// A two-edge cycle only goes out and back, so it is dropped, but its edges have
				// already been removed from the table above.
				if (count <= 2) continue;

				yield return loop;
			}
		}

		private static Stopwatch oldAlgorithmTimer = new Stopwatch();
		private static Stopwatch newAlgorithmTimer = new Stopwatch();

		/// <summary>
		/// Depth-first search that extends the current path through directedEdge and copies the
		/// stack into bestCycle whenever a step would return to the start with a longer path. Each
		/// undirected edge appears at most once per path because of edgeIncluded.
		/// </summary>
		private static void aim(int directedEdge, ref FindLoopsState state)
		{
			int undirectedEdge = directedEdge % state.edgeCount;
			if (state.edgeIncluded[undirectedEdge])
				return;

			if (state.exit)
				return;

			state.timeoutTicks++;
			// The clock is checked only once every 32768 calls, when the low 15 bits of the
			// counter are zero. After 2000 ms the exit flag stops both this recursion and the
			// outer loop.
			if (state.timeout && (state.timeoutTicks & 0x7FFF) == 0 && state.timer.ElapsedMilliseconds > 2000)
			{
				state.exit = true;
				return;
			}

			// slash this repetition to give up
			if (state.bestCycle.Count > 50)
				return;

			// Take a step
			state.edgeIncluded[undirectedEdge] = true;
			state.stack.Push(directedEdge);

			// Iterate over the possible steps
			int connectivityCount = state.edgeToEdge[directedEdge].Count;
			for (int i = 0; i < connectivityCount; i++)
			{
				int next = state.edgeToEdge[directedEdge][i];
				// Reaching the start closes a cycle. The start is not recursed into, because its
				// undirected edge is already marked as included.
				if (next == state.start)
				{
					if (state.stack.Count > state.bestCycle.Count)
					{
						state.bestCycle = state.stack.ToList();
					}
					continue;
				}

				// Continue the journey
				aim(next, ref state);
			}

			// Defuse the explody bits
			state.stack.Pop();
			// Backtracking undoes the step so that other paths may use this edge.
			state.edgeIncluded[undirectedEdge] = false;
		}

		// Here we look at the input boundary curves for the cutter and determine how
		// they connect back up. We do this in a direction-sensitive way, so we know
		// for example whether to knit directions 0 and 1 both ways, or future loop
		// finding can see a path a 0 to 3 and a path from 2 to 1.
		private static void MakeEdgeConnectivityTable(List<Edge> edges, out List<int>[] edgeToEdgeRet, Plan.View planView, StringBuilder debugString)
		{
			int undirectedEdgeCount = edges.Count;
			int directedEdgeCount = undirectedEdgeCount * 2;
			// Partitions run concurrently, and one pair can add to a list that another partition
			// also writes to, so thread-safe bags are used.
			var edgeToEdge = new ConcurrentBag<int>[directedEdgeCount];
			for (int i = 0; i < directedEdgeCount; i++)
				edgeToEdge[i] = new ConcurrentBag<int>();

			if (debugString != null)
			{
				debugString.AppendLine("connectivity table input:");
				foreach (var edge in edges)
				{
					debugString.AppendLine(edge.ToString());
				}
			}

			if (undirectedEdgeCount > 0)
			{
				// Reentrancy is blocked while the parallel loop runs and is released afterwards.
				// An exception inside the loop would skip the release.
				Apex.Plan.View.PreventReentrancy(true);
				Parallel.ForEach(Partitioner.Create(0, undirectedEdgeCount), range =>
				{
					for (int outerIterator = range.Item1; outerIterator < range.Item2; outerIterator++)
					{
						for (int innerIterator = outerIterator + 1; innerIterator < undirectedEdgeCount; innerIterator++)
						{
							if (edges[outerIterator].IsExtendedBy(edges[innerIterator]))
							{
								edgeToEdge[outerIterator].Add(innerIterator);
								edgeToEdge[innerIterator + undirectedEdgeCount].Add(outerIterator + undirectedEdgeCount);
							}

							if (edges[outerIterator].IsExtendedByReversed(edges[innerIterator]))
							{
								edgeToEdge[outerIterator].Add(innerIterator + undirectedEdgeCount);
								edgeToEdge[innerIterator].Add(outerIterator + undirectedEdgeCount);
							}

							if (edges[outerIterator].IsReversedExtendedBy(edges[innerIterator]))
							{
								edgeToEdge[outerIterator + undirectedEdgeCount].Add(innerIterator);
								edgeToEdge[innerIterator + undirectedEdgeCount].Add(outerIterator);
							}

							if (edges[outerIterator].IsReversedExtendedByReversed(edges[innerIterator]))
							{
								edgeToEdge[outerIterator + undirectedEdgeCount].Add(innerIterator + undirectedEdgeCount);
								edgeToEdge[innerIterator].Add(outerIterator);
							}
						}
					}
				});
				Apex.Plan.View.PreventReentrancy(false);
			}
			edgeToEdgeRet = new List<int>[directedEdgeCount];

			debugString?.AppendLine("edge to edge:");
			for (int i = 0; i < directedEdgeCount; i++)
			{
				edgeToEdgeRet[i] = edgeToEdge[i].ToList();
				// Sorting removes the arbitrary order of the concurrent adds, so the loop search
				// runs in a repeatable order.
				edgeToEdgeRet[i].Sort();
				debugString?.AppendLine(String.Join("", edgeToEdgeRet[i]));
			}
		}
		#endregion

		#region capping
		/// <summary>
		/// Projects the edges into the plane and turns each one into a triangle with a shared far
		/// point built from the edges' bounding range. All the triangles go to the tessellator
		/// without any loop finding. It returns null when that far point survives among the output
		/// vertices, which lets the caller fall back.
		/// </summary>
		public static FlatGeometry CapPairsToFacesNew(DDC ddc, List<Edge> cappingPairsIn, in WideVector3 normal, Plan.View planView, bool timeout)
		{
			var plane = new Plane(normal, cappingPairsIn[0].line.Start, false);
			var transform = plane.GetExampleTransformMatrixGood();
			var to2D = transform.Inverted;

			WideRange3 range = WideRange3.Empty;
			foreach (var e in cappingPairsIn)
			{
				range.Include(e.line.Start);
				range.Include(e.line.End);
			}

			WideVector2 vanishingPoint2D = to2D.TransformCoordXY(range.Lerp(1.1));
			Loop2D[] rings =
				cappingPairsIn.Select(edge =>
					new Loop2D(new WideVector2[] {
					   to2D.TransformCoordXY(edge.line.Start),
					   to2D.TransformCoordXY(edge.line.End),
					   vanishingPoint2D })).ToArray();

			FlatTriangleSoup faces = Tessellate(ddc, rings);

			// if any of the vertices in the faces equals vanishingPoint then the tessellation failed
			for (int i = 0; i < faces.VertexCount; i++)
			{
				WideVector3 pos = faces.GetVertexPos(i);
				if (pos.XY.Equals(vanishingPoint2D))
				{
					return null;
				}
			}
			faces.RemoveDegeneracy();
			faces.Transform(transform);
			return faces;
		}

		public static FlatGeometry CapPairsToFaces(DDC ddc, List<Edge> cappingPairsIn, in WideVector3 normal, Plan.View planView, bool timeout = false)
		{
			// With no edges there is nothing to cap, so an empty face is returned and
			// cappingPairsIn[0] is never read.
			if (!cappingPairsIn.Any())
				return new Geometry.LoopyFace(4);

			// The fan-based method is tried only when timeout is requested. Its null result falls
			// through to the loop-finding path.
			if (timeout)
			{
				FlatGeometry newResult = CapPairsToFacesNew(ddc, cappingPairsIn, normal, planView, timeout);
				if (newResult != null) return newResult;
			}

			var plane = new Plane(normal, cappingPairsIn[0].line.Start, false);
			var transform = plane.GetExampleTransformMatrixAccidentallyFlippingHandedness();
			var to2D = transform.Inverted;

			var rings = new List<Loop2D>();
			foreach (var resultList in FindLoopsUndirected(cappingPairsIn, planView, null, timeout))
			{
				// Each loop is reduced to its edge start points in 2D. This relies on
				// FindLoopsUndirected having reversed edges so that they all run head to tail.
				WideVector2[] ringPoints = resultList.Select(edge => to2D.TransformCoordXY(edge.line.Start)).ToArray();
				rings.Add(new Loop2D(ringPoints));
			}
			NestableLoop.CorrectLoopWindings(rings, true);

			FlatTriangleSoup face = Tessellate(ddc, rings);
			face.Transform(transform);
			return face;
		}

		/// <summary>
		/// All contours go into one tessellation pass, so nesting and overlaps are settled by the
		/// winding setting given to StartTess.
		/// </summary>
		internal static FlatTriangleSoup Tessellate(DDC ddc, IEnumerable<Loop2D> loops)
		{
			FlatTriangleSoup faces = new FlatTriangleSoup(false, 9);

			uint windingAlgorithm = 100u;
			int tolerancePowerOf2 = 0;
			ddc.dc.StartTess(windingAlgorithm, tolerancePowerOf2, false);

			foreach (var loop in loops)
				ddc.dc.AddTessContour2(loop.Points, (uint)loop.Points.Length);

			ddc.dc.EndTess(faces);
			faces.RemoveDegeneracy();

			return faces;
		}

		#endregion

		#region display

		public static void VisualizeLoop(DDC ddc, DisplayList dList, IEnumerator<float> hues, WideVector3[] loopPoints)
		{
			// Takes the next hue from the shared enumerator, so successive loops are drawn in
			// different colours. The value is used without checking MoveNext's result.
			hues.MoveNext();
			var colour = hues.Current;
			ddc.Colour(Colour.HSLToColor(colour, 1, 0.5));
			// Repeats the first point to close the polyline, so loopPoints must not be empty.
			Vector3[] newList = loopPoints.Select(wv => wv.Narrow).Concat(new[] { loopPoints[0].Narrow }).ToArray();
			dList.PlacePolyLine(newList, true);
		}

		public static Range3 GetBoundingBox(DDC ddc, IfcStub stub, in WideMatrix43 objectRotation)
		{
			var inverted = objectRotation.Inverted;
			var transform = inverted.Narrow;
			var order = stub.EitherMesh;

			return new Range3(ddc.dc, order, transform);
		}

		public static void RenderOBB(IDC dc, DisplayList dList, in Range3 boundingBox)
		{
			Vector3[] corners = boundingBox.BoundingBoxCorners();

			dc.LineWidth = 1f;
			for (int i = 0; i <= 2; i += 2)
			{
				// Corner indices combine bits 1, 2 and 4. For i equal to 0 and then 2, this draws
				// the rectangle through corners whose bit 2 matches i, varying bits 1 and 4.
				var face = new[] { corners[0 | i | 0], corners[1 | i | 0], corners[1 | i | 4], corners[0 | i | 4], corners[0 | i | 0] };

				dList.PlacePolyLine(face, true);
			}
			// These four segments join the two rectangles across bit 2, completing the twelve box
			// edges.
			dList.PlaceLineSegment(corners[0], corners[2]);
			dList.PlaceLineSegment(corners[1], corners[3]);
			dList.PlaceLineSegment(corners[5], corners[7]);
			dList.PlaceLineSegment(corners[4], corners[6]);
		}
		#endregion

		/// <summary>
		/// Renders this definition into the plan view's 3D tool display list inside a pushed
		/// transform. The display-list push and pop, and the transform push and pop, must stay
		/// paired in this order.
		/// </summary>
		public override void EnsureDisplayListsBuilt(RenderContext context)
		{
			DDC ddc = context.DDC;
			ddc.dc.PushTransform(10);
			Plan.SetTransform(context);
			Plan.Portal.CalculateRenderMatrices(ddc, null);

			var tool3DDList = Plan.PlanView.Tool3DDisplayList;

			ddc.PushDisplayList(tool3DDList, context);

			RenderAsSubNodes(context, new ProductSplitDefinition[] { this });

			ddc.PopDisplayList(context);
			ddc.dc.PopTransform(10);
		}

		internal static void StartInstrumentation(string cloudID)
		{ }

		internal void InstrumentCut(string comment, Plane? objectPlane = null)
		{ }

		internal void InstrumentCut(string comment, in WideMatrix43 matrix)
		{ }

		protected Guid sourceGuid;
	}
}

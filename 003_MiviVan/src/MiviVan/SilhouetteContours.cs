namespace MiviVan {
using System.Collections.Generic;
using System.Linq;
using System;
using ClipperLib;
using Apex;
using static Apex.Geometry;
using System.Drawing;
using System.Windows.Forms;
using Clipper = ClipperLib.Clipper;
using System.Threading.Tasks;
using Path = System.Collections.Generic.List<ClipperLib.IntPoint>;
using Paths = System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>>;


// silhouetteContours should be independent of IFC concepts. We can make a more IFC-aware subclass
// of this if it's necessary to incorporate IFC things.
//
[Serializable]
internal class SilhouetteContours : FlatTriangleSoup {
  private const int MaxChunkInds = 3000;
  private const int roundingDigits = 5;

  static int clipOptions = 0; // can be useful to set ReverseSolution = 1

  // We normally work in 3D world-space, but we operate on surface silhouettes
  // after this rotation which flattens x,y,z to x,z,UNUSED
  //
  static WideMatrix43 AdjustmentForSilhouettesUsingXZInsteadOfXY = WideMatrix43.RotatedX(Math.PI / 2);

  /// <summary>
  /// Coordinates are multiplied by this before conversion to integer IntPoints and divided back
  /// afterwards. 0.5 becomes 8192, so detail finer than 1/16384 is lost.
  /// </summary>
  internal const double scaleUp = 16384;
  /// <summary>
  /// Must stay the exact reciprocal of scaleUp so that points round-trip back to the same world
  /// scale.
  /// </summary>
  internal const double scaleDown = 1 / 16384.0;

  /// <summary>
  /// Seeds the base soup with false and 9; what those mean is defined by FlatTriangleSoup.
  /// </summary>
  public SilhouetteContours() : base(false, 9) { }

  // -----------------

  public void AddFace(LoopyFace face) {
    // Only the first vertex of the face is flagged, which marks where a new surface starts in
    // startsBoundary.
    bool first = true;
    foreach(var e in face.VertexPositions()) {
      AddVertex(in e.pos, true, first);
      first = false;
    }
  }

  // -----------------

  public override double Area {
    get {
      double area = 0;
      int surfaceStart = 0;
      // An empty soup has area 0; without this early return, vertices[surfaceStart] below would be
      // indexed on an empty list.
      if (vertices.Count==0) return area;

      for(int l = 0, N = vertices.Count; l<N; l++) {
        // The last vertex of a surface closes a fan back to surfaceStart. A surface of n vertices
        // contributes n-2 triangles.
        bool atEndOfSurface = l == N-1 || startsBoundary[l+1];
        var triEndIndex = atEndOfSurface ? surfaceStart : l+1;

        // Assumes we chose normals conventionally...
        if (l != surfaceStart) {
          var xy = vertices[surfaceStart].XY;
          var xy1 = vertices[triEndIndex].XY;
          var xy2 = vertices[l].XY;
          // Signed area, so clockwise loops subtract. Holes wound opposite to their outline reduce
          // the total.
          area += WideVector2.SignedAreaOfTriangleX2(in xy, in xy1, in xy2);
        }

        if (atEndOfSurface)
          surfaceStart = l+1;
      }
      // SignedAreaOfTriangleX2 returns twice the area. For example, a unit square gives 2+0 summed
      // over its fan, and 2×0.5 = 1.
      return area*0.5;
    }
  }
  // -----------------

  // A very basic renderer that takes no account of external or internal. Useful for debugging,
  // but for the real GFX we should just make contours out of the edge meshes.
  //
  public void BasicRender(IDC dc, DisplayList dList) {
    foreach (var loop in ExtractLoops(true)) {
      // Repeats the first index at the end so the polyline is closed.
      var ends = loop.Concat(loop.Take(1));
      var positions = ends.Select(i => vertices[(int)i].Narrow).ToArray();
      dList.PlacePolyLine(positions, true);
    }
  }

  // -----------------

  // Split the soup into distinct loops that each enclose a single area
  public IEnumerable<List<uint>> ExtractLoops(bool shortForm = false) {
    var list = new List<uint>();
    int N = VertexCount;
    uint loopStart = 0;

    for(uint i=0; i<N; i++) {
      // Wrapping to loopStart closes the final loop when the soup ends without a further boundary
      // flag.
      var iTo = i + 1;
      if (iTo >= N)
        iTo = loopStart;

      var atNextBranch = StartsBoundary((int)iTo);
      // At a boundary, the edge from i goes back to the current loop's start rather than forward
      // into the next loop.
      if (atNextBranch) {
        var loopEnd = loopStart;
        loopStart = iTo;
        iTo = loopEnd;
      }

      list.Add(i);
      // In long form each entry is an edge pair (from, to). In short form only the vertex indices
      // in loop order are kept.
      if (!shortForm)
        list.Add(iTo);

      if (atNextBranch) {
        yield return list;
        list = new List<uint>();
      }
    }
    // Yields whatever remains after the last boundary. This keeps the final loop when iTo wrapped
    // to loopStart without hitting a flag.
    if (list.Count > 0)
      yield return list;
  }

  // -----------------

  void Show(SilhouetteContours other = null) {
    using(var form = new Form()) {
      form.FormBorderStyle = FormBorderStyle.Sizable;
      form.Text = "contour inputs";
      form.Size = new Size(600, 600);
      form.Paint += (s, e) => {
        form.Location = new Point(0, 0);
        using(var pen = new Pen(Color.LightBlue, 2f)) VisualizeForDebugger(form, e);
        if (other != null)
          using(var pen = new Pen(Color.Green, 1)) other.VisualizeForDebugger(form, e);
      };
      form.ShowDialog();
    }
  }

  // -----------------

  /// <summary>
  /// The outline of the mesh seen along the eye's Z axis (w2we's ZDirection, as the footprint and
  /// forwards matrices of IfcPreAndPostStats build it): every triangle taken into the eye's frame,
  /// flattened onto its X and Y and unioned, as loops at Z = 0. With excludeNegatives only the
  /// triangles facing the eye are used (for a closed mesh the outline is the same); with addToBBox
  /// only triangles reaching into that range of the eye's X and Y.
  /// </summary>
  public static SilhouetteContours GetSilhouetteFast(RenderContext context, List<uint> inds, List<WideVector3> worldVerts, bool excludeNegatives, in WideMatrix43 w2we, WideRange2? addToBBox) {
    var worldToEye = w2we.Inverted;
    var flat = worldVerts.Select(v => worldToEye.TransformCoordXY(v)).ToList();
    Paths front = new Paths(), back = new Paths();
    for (int i = 0; i + 2 < inds.Count; i += 3) {
      int v0 = (int)inds[i], v1 = (int)inds[i + 1], v2 = (int)inds[i + 2];
      if (addToBBox.HasValue) {
        var triangleBox = new WideRange2(flat[v0]);
        triangleBox.Include(flat[v1]);
        triangleBox.Include(flat[v2]);
        var range = addToBBox.Value;
        if (triangleBox.X.Max < range.X.Min || triangleBox.X.Min > range.X.Max || triangleBox.Y.Max < range.Y.Min || triangleBox.Y.Min > range.Y.Max)
          continue;
      }
      AddTriAsPath(front, back, v0, v1, v2, flat);
    }
    var clipper = new Clipper(clipOptions);
    clipper.AddPaths(front, PolyType.ptClip, true);
    if (!excludeNegatives)
      clipper.AddPaths(back, PolyType.ptClip, true);
    var silhouette = new SilhouetteContours();
    silhouette.ClipperUnionIntoSoup(scaleDown, clipper);
    return silhouette;
  }

  // -----------------

  public static SilhouetteContours MergeSilhouettesViaClipper(List<SilhouetteContours> silhouettes, ref Action cancel, double intermediateScaleUp=scaleUp, bool spin=true) {
    // See https://sourceforge.net/p/polyclipping/discussion/1130595/thread/2c44a332/
    // - it's hard to tell what scale factors will typically give good precision here
    // We may end up creating more than 10 loops (nested or disjoint) in the clipped space for
    // one silhouette in the input.

    var clipper = new Clipper(clipOptions);

    // Sets AbandonShip. The callback still has no effect while Execute is running, because that
    // call blocks.
    cancel = () => clipper.AbandonShip = true; // this doesn't work, because we call 'clipper.Execute' blocking

    var paths = new List<Path>();
    foreach (var silhouetteIn in silhouettes)
    foreach (var loop in silhouetteIn.ExtractLoops(true)) {
      var scaledPath = spin ? silhouetteIn.SpunPath(intermediateScaleUp, loop) : silhouetteIn.NonspunPath(intermediateScaleUp, loop);
      paths.Add(scaledPath);
    }

    // Sorting gives a deterministic path order, so repeated unions of the same input produce the
    // same contours.
    if (spin) SortPaths(paths);

    // Every path is added as a clip path and merged by a union under the non-zero fill rule.
    clipper.AddPaths(paths, PolyType.ptClip, true);
    var merged = new SilhouetteContours();
    merged.ClipperUnionIntoSoup(scaleDown, clipper);
    return merged;
  }

  // -----------------

  public static SilhouetteContours ClipperOverlapOfCoplanarTriangles(List<WideVector3> coplanarWideTriA, List<WideVector3> coplanarWideTriB) {

    // scale up to stop ClipperLib warning about coordinates being too close to the "horizon" (21...-21)
    var coplanarTriA = new Path {
      new IntPoint(coplanarWideTriA[0].X*scaleUp, coplanarWideTriA[0].Y*scaleUp),
      new IntPoint(coplanarWideTriA[1].X*scaleUp, coplanarWideTriA[1].Y*scaleUp),
      new IntPoint(coplanarWideTriA[2].X*scaleUp, coplanarWideTriA[2].Y*scaleUp)
    };

    // Both triangles must share a counter-clockwise winding. With opposite winding, the
    // intersection can come back empty for geometry that overlaps.
    if (ClipperWinding(coplanarTriA) == -1) // we can feed in clockwise paths for the clip, but it generates "empty" paths for the seemingly
      coplanarTriA.Reverse();              // same geometry when solution is being filled from the other side, so just feed them in
                                           // in the same order.

    var coplanarTriB = new Path {
      new IntPoint(coplanarWideTriB[0].X*scaleUp, coplanarWideTriB[0].Y*scaleUp),
      new IntPoint(coplanarWideTriB[1].X*scaleUp, coplanarWideTriB[1].Y*scaleUp),
      new IntPoint(coplanarWideTriB[2].X*scaleUp, coplanarWideTriB[2].Y*scaleUp)
    };

    if (ClipperWinding(coplanarTriB) == -1)
      coplanarTriB.Reverse();

    var c = new Clipper(clipOptions);

    c.AddPath(coplanarTriA, PolyType.ptSubject, true);
    c.AddPath(coplanarTriB, PolyType.ptClip, true);

    var intersectionClipperPaths = new Paths();
    var fillType = PolyFillType.pftNonZero;
    // Only X and Y are used, so the triangles must already be flattened into the XY plane.
    c.Execute(ClipType.ctIntersection, intersectionClipperPaths, fillType, fillType);

    var intersectionSSC = new SilhouetteContours();
    foreach(var path in intersectionClipperPaths)
      intersectionSSC.AddPathToSoup(scaleDown, path);

    return intersectionSSC;
  }

  // -----------------

  static void SortPaths(Paths paths) =>
    paths.Sort((Path a, Path b) => {
      // Orders paths by first point (Y, then X), then by count, then point by point. Same-count
      // ties compare every point.
      int comp;
      var first = a[0];
      comp = first.Y.CompareTo(b[0].Y);
      if (comp != 0) return comp;
      first = a[0];
      comp = first.X.CompareTo(b[0].X);
      if (comp != 0) return comp;
      comp = a.Count.CompareTo(b.Count);
      if (comp != 0) return comp;
      // Only reached when a and b have equal counts, so b[i] is in range.
      for (int i=1; i<a.Count; i++) {
        first = a[i];
        comp = first.Y.CompareTo(b[i].Y);
        if (comp != 0) return comp;
        first = a[i];
        comp = first.X.CompareTo(b[i].X);
        if (comp != 0) return comp;
      }
      return comp;
    });

  // -----------------

  private object locker = new object();

  // -----------------

  // For creating the path to be fed into ClipperLib, it doesn't seem to matter if we spin it or not.

  Path NonspunPath(double scaleUp, List<uint> soupEdgeInds) {
    var ret = new Path(soupEdgeInds.Count);
    foreach (var i in soupEdgeInds) {
      var xy = GetVertexPos((int)i).XY;
      ret.Add(new IntPoint(xy.X*scaleUp, xy.Y*scaleUp));
    }
    return ret;
  }

  // -----------------

  // This method doesn't directly affect results, but simply avoids incidental contours being generated by ClipperLib
  // with different polygon input point orders.
  //
  Path SpunPath(double scaleUp, List<uint> soupEdgeInds) {
    // start at vertex with lowest Y. If multiple vertices tie on this, choose lowest X
    double lowestY = double.MaxValue;
    double lowestX = double.MaxValue;
    int vIWhereYandXLowest = 0;

    for(var i = 0; i < soupEdgeInds.Count; i++) {
      double y = GetVertexPos((int)soupEdgeInds[i]).Y;
      // Points above the current lowest can never win, so their X is not read.
      if (y > lowestY) continue;
      double x = GetVertexPos((int)soupEdgeInds[i]).X;
      if (y < lowestY) {
        vIWhereYandXLowest = i;
        lowestX = x;
        lowestY = y;
        continue;
      }
      // Reached only when Y ties with the lowest; the lower X then wins.
      if (x < lowestX) {
        vIWhereYandXLowest = i;
        lowestY = y;
        lowestX = x;
      }
    }
    var ret = new Path(soupEdgeInds.Count);
    for (var i = 0; i < soupEdgeInds.Count; i++) {
      // Rotates the order without reversing it, so the winding direction is kept.
      uint v = soupEdgeInds[(i + vIWhereYandXLowest) % soupEdgeInds.Count];
      var _2D = GetVertexPos((int)v).XY;
      ret.Add(new IntPoint(_2D.X*scaleUp, _2D.Y*scaleUp));
    }
    return ret;
  }

  // -----------------

  static int ClipperWinding(Path poly) // can be a closed path or not...
  {
    int highI = poly.Count;
    // Fewer than 3 points enclose no area, so the winding is reported as 0.
    if (highI < 3) return 0;

    // 128-bit accumulation avoids overflow of the products of the scaled 64-bit coordinates.
    Int128 dA = new Int128();
    int i = 0, j = highI - 1;
    for (; i < highI; i++) {
      dA = dA - Int128.Int128Mul(poly[j].X, poly[j].Y);
      dA = dA - Int128.Int128Mul(poly[i].X, poly[j].Y);
      dA = dA - Int128.Int128Mul(poly[j].X, -poly[i].Y);
      dA = dA - Int128.Int128Mul(poly[i].X, -poly[i].Y);
      j = i;
    }

    // Returns -1, 0 or 1 for a negative, zero or positive accumulated shoelace sum.
    if (dA.IsNegative()) return -1;
    if (dA == new Int128()) return 0;
    return 1;
  }

  // -----------------

  // learned from this: https://sourceforge.net/p/polyclipping/discussion/1130595/thread/dbb81c5c/#ecd0
  // - use ctIntersection to test for intersection/nonintersection, rather than messing around directly calculating that with intersect points
  // So we want to be able to solve the case of large numbers of arbitrary triangles against an "anchor" triangle, since
  // we want to do that for planar XZ faces.

  static void AddTriAsPath(Paths pathsFront, Paths pathsBack, int v0, int v1, int v2, List<WideVector2> flat) {
    var path = new Path {
      new IntPoint(flat[v0].X * scaleUp, flat[v0].Y * scaleUp),
      new IntPoint(flat[v1].X * scaleUp, flat[v1].Y * scaleUp),
      new IntPoint(flat[v2].X * scaleUp, flat[v2].Y * scaleUp)
    };
    var winding = ClipperWinding(path);
    // when paths are interleaved, there's some pathological behaviour in ClipperLib. Sort them all to be firstly CCW (positive area)
    // secondly CW (negative area)
    // It's also annoying to get blank shapes from ClipperLib when we feed in CW paths in order to get overlaps
    //  - https://sourceforge.net/p/polyclipping/discussion/1130595/thread/a6c9c367/
    switch (winding) {
      // Clockwise triangles are reversed to counter-clockwise and kept separate in pathsBack, so
      // CCW and CW inputs are never interleaved.
      case -1: path.Reverse();  pathsBack.Add(path); return;
      case 1:  pathsFront.Add(path);                 return;
      // Zero-area triangles are dropped.
      default: return; // skip this utterly degenerate triangle
    }
  }
  // -----------------

  void ClipperUnionIntoSoup(double scaleDown, Clipper c) {
    var fillType = PolyFillType.pftNonZero;
    var mono = new Paths();
    // If Execute fails, the soup is left unchanged.
    if (!c.Execute(ClipType.ctUnion, mono, fillType, fillType)) return;

    foreach(var path in mono)
      AddPathToSoup(scaleDown, path);
  }

  // -----------------

  void AddPathToSoup(double scaleDown, Path path) {
    // Vertices are added in reverse order, which flips the winding that Clipper returned. Only the
    // first one added starts a new surface.
    lock(locker)
      for (int f = path.Count - 1, s = 0; s <= f; s++) {
        var p = new WideVector3(path[f - s].X * scaleDown, path[f - s].Y * scaleDown, 0);
        AddVertex(in p, false, startsBoundary:s == 0);
      }
  }

  // -----------------

  internal void AddLoopOnFaceToSoup(IfcPreAndPostStats.LoopOnFace loop, bool reverse) {

    // results may be gathered from several threads, so we need to be thread safe
    lock(locker) {

      // Each edge's fromVert is taken, so every vertex is visited once without the duplicate
      // toVert.
      var N = loop.Edges.Count() - 1;  // minus one, cos we're using the verts which the lamda would otherwise double-up

      var lastUsed = WideVector2.MaxValue;
      for (int j = 0; j <= N; j++) {
        int i = reverse ? N-j : j;

        var vertId = loop.Edges[i].fromVert;

        var v2 = loop.WorldVerts[vertId].XZ;
        // Skips a vertex at the same XZ position as the previous one, avoiding zero-length edges
        // after flattening.
        if (v2.X != lastUsed.X || v2.Y != lastUsed.Y) {
          var v = v2.XY0;
          // The surface-start flag is tied to j == 0. If that vertex were ever skipped no surface
          // would start, but lastUsed begins at MaxValue so the first vertex is always added.
          AddVertex(in v, false, startsBoundary:j == 0);
          lastUsed = v2;
        }
      }
    }
  }

  // -----------------

  static List<IfcPreAndPostStats.LoopEdge> GetUnsortedNeighbourlessEdges(IfcPreAndPostStats.EdgeMesh edgeMesh, int[] surfaceColours, List<uint> chunkInds, List<WideVector3> visVerts = null) {
    var ret = new List<IfcPreAndPostStats.LoopEdge>();
    int count = 0;
    int mutual = 0;
    var temp = new SilhouetteContours();

    // I need a list of morally oriented edges here. An edge loop around a meandering m shape can be made
    // for a face with == 4 normal linked edges, so this all seems OK-ish in ignoring chirality
    for (int i=0; i<chunkInds.Count; i++) {
      // chunkInds holds triangles as index triples. The third index closes back to the first of
      // its triple.
      var atLoopEnd = i%3 == 2;
      int from = (int)chunkInds[i];
      int to = (int)chunkInds[i+(atLoopEnd ? -2 : 1)];
      // Edges shared in both directions inside one surface colour are interior, so only outline
      // edges are returned.
      var mutualEdge = edgeMesh.IsBidirectionalEdgeInternal(from, to, surfaceColours);
      if (mutualEdge) {
        mutual++;
        continue;
      }
      count++;
      ret.Add(new IfcPreAndPostStats.LoopEdge(from, to));
      if (visVerts != null) {
        temp.AddVertex(visVerts[from], false, true);
        temp.AddVertex(visVerts[to], false, false);
      }
    }
    return ret;
  }

  // -----------------

  public static bool ActionWithTimeOut(Action action, ref Action cancel, string threadName, int timeOutMilliseconds) {
    // Runs the action on a task and waits up to timeOutMilliseconds for it to finish.
    var t = new Task(action);
    {
      t.Start();

      if (t.Wait(timeOutMilliseconds))
        return true;

      Msg.Log($"{action.Method.Name} timed out");
      // Without a cancel callback, it waits for the action to finish and still reports success.
      if (cancel == null) {
        Msg.Log("but cancel never got set so it's still going");
        t.Wait();
        return true;
      }
      // Returns false after requesting cancellation; the task may still be running.
      cancel();
      return false;
    }
  }

}
}

/*
 * Holds a rail head distance and the cant segments of an alignment, and interpolates cant at a
 * distance along it. Segments come either from the entity's own list, read only for schemas before
 * IFC4x3 RC3, or from the design parameters of nested alignment segments. CurrentSegments picks
 * one source and caches the result. GetCantAtDistance finds the segment covering a distance, turns
 * the distance into a 0..1 fraction of that segment and hands it to the segment.
 */
using Apex;
using System.Runtime.CompilerServices;
using MiviVan.IFC4x3rc3;
using System.Linq;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc2
{
  [ApexCodeGen]
  [ApexResource(ClassID.IfcAlignmentCant_4x3rc2)]
  public class IfcAlignmentCant : IfcLinearElement
  {
    public new const string TypeName = "IFCALIGNMENTCANT";

    private IfcAlignmentCantSegment[] unnestedSegments;
    private IfcAlignmentCantSegment[] nestedSegments;
    /// <summary>
    /// Cache filled by CurrentSegments. GetCantAtDistance reads it directly, so it relies on
    /// SegmentFromDistance having called CurrentSegments first.
    /// </summary>
    private IfcAlignmentCantSegment[] segments;

    private double railHeadDistance;

    [ApexResource(340)] public double RailHeadDistance => railHeadDistance;
    [ApexResource(342, MaxSchema = IfcFileSchema.gs.IFC4x3_RC2)] public IfcAlignmentCantSegment[] Segments => unnestedSegments;

    public IfcAlignmentCantSegment[] CurrentSegments
    {
      get
      {
        if (segments == null)
        {
          // Nested segments whose design parameters are not cant segments become null entries. A
          // non-null but empty Nests gives an empty array, which is used instead of the unnested
          // list because ?? only falls back on null.
          nestedSegments = Nests?.OfType<IfcAlignmentSegment>().ToArray()
            .Select((seg) => (seg.DesignParameters as IfcAlignmentCantSegment)).ToArray();
          segments = nestedSegments ?? unnestedSegments;
        }

        return segments;
      }
    }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = true)
    {
      base.AssignAttributes(parent, context, false);

      railHeadDistance = GetDouble(7);

      // From RC3 on this list attribute is not read, so unnestedSegments stays null and segments
      // must come from Nests.
      if (context.Schema < IfcFileSchema.gs.IFC4x3_RC3)
        unnestedSegments = GetList<IfcAlignmentCantSegment>(8);

      if (compress)
        this.CompressSubNodes();
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref railHeadDistance);
      ar.Serialize(ref unnestedSegments);
    }

    private double[] segmentStart;

    internal double GetSegmentStart(int i)
    {
      if (segmentStart == null)
      {
        var segments = CurrentSegments;
        // Has one more slot than there are segments: entry i is the start of segment i and the
        // last entry is the total length. For example, lengths 10 and 20 give 0, 10, 30. It is
        // built once and never rebuilt.
        segmentStart = new double[segments.Length + 1];
        var distAlong = 0.0;
        var c = 0;
        foreach (var segment in segments)
        {
          segmentStart[c++] = distAlong;
          distAlong += segment.HorizontalLength;
        }

        segmentStart[c] = distAlong;
      }

      return segmentStart[i];
    }
    public int SegmentFromDistance(double distance)
    {
      var segments = CurrentSegments;
      for (var i = 0; i < segments.Length; i++)
      {
        // Both ends are inclusive, so a distance on a shared boundary returns the earlier segment.
        // This test uses each segment's StartDistAlong, not GetSegmentStart.
        if (segments[i].StartDistAlong <= distance && (segments[i].StartDistAlong + segments[i].HorizontalLength >= distance))
          return i;
      }

      return -1;
    }

    public double GetCantAtDistance(RenderContext context, double distance)
    {
      // Before the first segment, segment 0 is used; beyond the end, the last segment is used. t is clamped into 0..1.
      var segInd = SegmentFromDistance(distance);
      if (segInd < 0) segInd = distance < segments[0].StartDistAlong ? 0 : segments.Length - 1;

      //what is distance as a proportion between these two distances?
      var t = (distance - segments[segInd].StartDistAlong) / segments[segInd].HorizontalLength;
      t = t.Clamp01();

      // For a segment starting at 100 with length 50, distance 125 gives t = 0.5. If it is the
      // last segment, distance 160 gives 1.2, which is clamped to 1.
      return segments[segInd].GetCantAtT01(context, t);
    }
  }
}

/*
 * Holds perimeter, area and volume totals for cross-sections. The + operator sums each field
 * pairwise, so results from separate pieces can be added up. Dummy gives an all-zero starting
 * value.
 */
using Apex;
using Newtonsoft.Json;
using Clipper = ClipperLib.Clipper;
using System.Collections.Concurrent;

namespace MiviVan {
  public struct CrossSectionStats {

    public static CrossSectionStats Dummy => new CrossSectionStats();

    public double OuterPerimeter { get; set; }
    public double InnerPerimeter { get; set; }
    public double GrossArea { get; set; }
    public double HoleArea { get; set; }
    public double GrossVolume { get; set; }

    /// <summary>
    /// Both operands are passed by readonly reference, and neither is changed.
    /// </summary>
    public static CrossSectionStats operator + (in CrossSectionStats a, in CrossSectionStats b) =>
      new CrossSectionStats {
        OuterPerimeter = a.OuterPerimeter + b.OuterPerimeter,
        InnerPerimeter = a.InnerPerimeter + b.InnerPerimeter,
        GrossArea = a.GrossArea + b.GrossArea,
        HoleArea = a.HoleArea + b.HoleArea,
        GrossVolume = a.GrossVolume + b.GrossVolume};
  }
}

/*
 * Locates where the first two axes of a virtual grid intersection meet. AssignAttributes stores
 * the offset list from attribute 1, and Serialize archives it. The axes themselves are read from
 * child nodes on demand. FindIntersection samples each axis curve into a polyline, finds the
 * shortest segment joining the two polylines, and returns its midpoint mapped through the grid's
 * transform.
 */
using Apex;

namespace MiviVan.IFC4
{
  [ApexResource( ClassID.IfcVirtualGridIntersection4 )]
  public class IfcVirtualGridIntersection : IfcEntity
  {
    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);
      this.offsetDistances = IfcNode.GetDoubleList(this, 1);
      if (compress)
      {
        IfcNode.CompressSubNodes(this);
      }
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.SerializeUpgradedFloatArray(ref this.offsetDistances);
    }

    [ApexResource( 310 )]
    public IfcGridAxis[] IntersectingAxes
    {
      get
      {
        return IfcNode.GetChilds<IfcGridAxis>(this);
      }
    }

    [ApexResource( 311 )]
    public double[] OffsetDistances
    {
      get
      {
        return this.offsetDistances;
      }
    }

    public WideVector3? FindIntersection( RenderContext context, out WideMatrix43 gridTransform )
    {
      var axes = this.IntersectingAxes ;
      // With fewer than two axes there is nothing to intersect. The out transform is still set to
      // identity before returning null. Any axes beyond the first two are ignored.
      if ( axes.Length < 2 )
      {
        gridTransform = WideMatrix43.Identity ;
        return null ;
      }
      WideVector3[] segments0 ;
      var curveA = axes[0].AxisCurve ;
      // Curves that expose sample parameters are sampled at those values. Others are sampled over
      // the full 0 to 1 range, and both routes yield a point list.
      if ( curveA.SupportsSampleUValues )
      {
        var sampleUs0 = curveA.GetSampleUValues( context, out _ ) ;
        curveA.GetPositionsFromSampleUs( context, sampleUs0, out segments0 ) ;
      }
      else
      {
        segments0 = curveA.CurvePoints3D( context, false, 0.0, 1.0, out _ ) ;
      }
      WideVector3[] segments1 ;
      var curveB = axes[1].AxisCurve ;
      if ( curveB.SupportsSampleUValues )
      {
        var sampleUs1 = curveB.GetSampleUValues( context, out _ ) ;
        curveB.GetPositionsFromSampleUs( context, sampleUs1, out segments1 ) ;
      }
      else
      {
        segments1 = curveB.CurvePoints3D( context, false, 0.0, 1.0, out _ ) ;
      }
      // A polyline needs at least two points to form a segment. Once this check passes, the loops
      // below test at least one pair.
      if ( segments0.Length < 2 || segments1.Length < 2 )
      {
        gridTransform = WideMatrix43.Identity ;
        return null ;
      }
      var trackNearest = new ShortestSegmentTracker( null ) ;
      // Every segment of the first polyline is tested against every segment of the second, so the
      // cost grows with the product of their segment counts.
      for ( int i = 0 ; i < segments0.Length - 1 ; i++ )
      {
        var segment0 = new WideLine3( segments0[ i ], segments0[ i + 1 ] ) ;
        for ( int j = 0 ; j < segments1.Length - 1 ; j++ )
        {
          var segment1 = new WideLine3( segments1[ j ], segments1[ j + 1 ] ) ;
          var sline = WideLine3.ShortestSegmentConnectingTwoSegments( segment0, segment1 ) ;
          trackNearest.Consider( sline ) ;
        }
      }
      // The grid is taken from the first axis; if it has no specified transform, identity is used,
      // and the midpoint is returned unchanged in that case.
      gridTransform = axes[ 0 ].Grid.SpecifiedTransform( context, forced: false ) ??
                             WideMatrix43.Identity ;
      return gridTransform.TransformCoord( trackNearest.Shortest.Mid ) ;
    }

    public const string TypeName = "IFCVIRTUALGRIDINTERSECTION" ;
    private double[] offsetDistances;
  }
}

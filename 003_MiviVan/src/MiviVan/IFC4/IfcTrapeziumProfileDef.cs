/*
 * Models a trapezium profile with a bottom width, a top width, a height and a sideways offset of
 * the top edge. AssignAttributes reads them from attributes 3 to 6, and Serialize archives them in
 * that order. GetObjectSpacePoints centres the shape vertically and on the bottom width
 * horizontally. LerpWithSimilar blends every size and the transform with another trapezium.
 */
using Apex;

namespace MiviVan.IFC4
{
  [ApexResource( ClassID.IfcTrapeziumProfileDef4 )]
  public class IfcTrapeziumProfileDef : IfcParameterizedProfileDef
  {
    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);
      this.bottomXDim = IfcNode.GetDouble(this, 3);
      this.topXDim = IfcNode.GetDouble(this, 4);
      this.yDim = IfcNode.GetDouble(this, 5);
      this.topXOffset = IfcNode.GetDouble(this, 6);
      if (compress)
      {
        IfcNode.CompressSubNodes(this);
      }
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.SerializeExFloat(ref this.bottomXDim);
      ar.SerializeExFloat(ref this.topXDim);
      ar.SerializeExFloat(ref this.yDim);
      ar.SerializeExFloat(ref this.topXOffset);
    }

    [ApexResource( 330 )]
    public double BottomXDim
    {
      get
      {
        return this.bottomXDim;
      }
    }

    [ApexResource( 331 )]
    public double TopXDim
    {
      get
      {
        return this.topXDim;
      }
    }

    [ApexResource( 332 )]
    public double YDim
    {
      get
      {
        return this.yDim;
      }
    }

    [ApexResource( 333 )]
    public double TopXOffset
    {
      get
      {
        return this.topXOffset;
      }
    }

    internal override WideVector2[] GetObjectSpacePoints(RenderContext context)
    {
      // The x positions are measured from the left end of the bottom width. Example: bottomXDim 4,
      // topXOffset 1 and topXDim 2 give -2, -1, 1, 2.
      var pos = new double[]
                  {
                    -this.bottomXDim * 0.5,
                    -this.bottomXDim * 0.5 + this.topXOffset,
                    -this.bottomXDim * 0.5 + this.topXOffset + this.topXDim,
                    this.bottomXDim * 0.5
                  };
      // The two heights centre the shape on y = 0; with yDim 2 they are -1 and 1.
      var hgt = new[] { -this.yDim * 0.5, this.yDim * 0.5 };
      // With the example values the points are (-1,-1), (1,-1), (2,1), (-2,1). The edge at -yDim/2
      // spans pos[1] to pos[2], and the edge at +yDim/2 spans pos[0] to pos[3].
      return new[]
               {
                 new WideVector2( pos[1], hgt[0] ),
                 new WideVector2( pos[2], hgt[0] ),
                 new WideVector2( pos[3], hgt[1] ),
                 new WideVector2( pos[0], hgt[1] ),
               } ;
    }

    public override IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction)
    {
      var that = other as IfcTrapeziumProfileDef;
      // A different profile kind yields null instead of a blended result.
      if ( that == null ) return null;
      var result = new IfcTrapeziumProfileDef
                     {
                       bottomXDim = this.bottomXDim.Lerp(that.bottomXDim, fraction),
                       topXDim = this.topXDim.Lerp(that.topXDim, fraction),
                       yDim = this.yDim.Lerp(that.yDim, fraction),
                       topXOffset = this.topXOffset.Lerp(that.topXOffset, fraction),
                       transform = this.Transform(context).Lerp(that.Transform(context), fraction),
                     };
      return result;
    }

    public const string TypeName = "IFCTRAPEZIUMPROFILEDEF" ;
    private double bottomXDim;
    private double topXDim;
    private double yDim;
    private double topXOffset;
  }
}

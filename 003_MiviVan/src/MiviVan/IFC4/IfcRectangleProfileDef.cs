/*
 * Models a rectangular profile given by two side lengths. The profile is centred on the origin of
 * its own object space. AssignAttributes reads the sides from attributes 3 and 4, and Serialize
 * archives them in that same order. GetObjectSpacePoints turns them into a four-corner outline.
 * LerpWithSimilar blends this profile with another rectangle, including its transform, into a new
 * instance.
 */
using Apex;

namespace MiviVan.IFC4
{
  [ApexResource( ClassID.IfcRectangleProfileDef4 )]
  public class IfcRectangleProfileDef : IfcParameterizedProfileDef
  {
    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // Base gets false so that compression runs only once, here, after this class has read its
      // own attributes by index.
      base.AssignAttributes(parent, context, false);
      this.xDim = IfcNode.GetDouble(this, 3);
      this.yDim = IfcNode.GetDouble(this, 4);
      if (compress)
      {
        IfcNode.CompressSubNodes(this);
      }
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.SerializeExFloat(ref this.xDim);
      ar.SerializeExFloat(ref this.yDim);
    }

    [ApexResource( 330 )]
    public double XDim
    {
      get
      {
        return this.xDim;
      }
    }

    [ApexResource( 331 )]
    public double YDim
    {
      get
      {
        return this.yDim;
      }
    }

    internal override WideVector2[] GetObjectSpacePoints(RenderContext context)
    {
      // Halving each side centres the rectangle: XDim 4 and YDim 2 give corners (2,-1), (-2,-1),
      // (-2,1), (2,1), which run clockwise when y points up.
      var extentFromCenterX = this.XDim * 0.5 ;
      var extentFromCenterY = this.YDim * 0.5 ;
      return new[]
               {
                 new WideVector2( extentFromCenterX, -extentFromCenterY ),
                 new WideVector2( -extentFromCenterX, -extentFromCenterY ),
                 new WideVector2( -extentFromCenterX, extentFromCenterY ),
                 new WideVector2( extentFromCenterX, extentFromCenterY ),
               } ;
    }
    
    protected virtual CrossSectionStats GetStats()
    {
      // For a 4 by 2 rectangle this gives a gross area of 8 and an outer perimeter of (4+2)*2 =
      // 12.
      var grossArea = this.xDim * this.yDim;
      var perimeter = (this.XDim + this.yDim) * 2;
      var stats = new CrossSectionStats {
        GrossArea = grossArea,
        OuterPerimeter = perimeter,
      };
      return stats;
    }

    public override IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction)
    {
      var otherRectangle = other as IfcRectangleProfileDef;
      // A null result tells the caller that the two profiles are of different kinds and cannot be
      // blended.
      if ( otherRectangle == null ) return null;
      // Only the two sides and the transform are set on the new profile. fraction goes to Lerp
      // unclamped.
      var result = new IfcRectangleProfileDef
                     {
                       xDim = this.xDim.Lerp(otherRectangle.xDim, fraction),
                       yDim = this.yDim.Lerp(otherRectangle.yDim, fraction),
                       transform = this.Transform(context).Lerp(otherRectangle.Transform(context), fraction),
                     };
      return result;
    }

    public const string TypeName = "IFCRECTANGLEPROFILEDEF";
    private double xDim;
    private double yDim;
  }
}

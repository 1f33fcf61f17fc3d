/*
 * Models a Z-shaped profile. AssignAttributes reads four required sizes from attributes 3 to 6 and
 * two optional radii from 7 and 8, and Serialize archives them in that order. GetObjectSpacePoints
 * builds an eight-point outline from the required sizes, with the top flange reaching towards +x
 * and the bottom flange towards -x. A static flag shared by all instances is set when either
 * radius is positive. LerpWithSimilar blends every size and the transform with another Z-shape.
 */
using Apex;

namespace MiviVan.IFC4
{
  [ApexResource( ClassID.IfcZShapeProfileDef4 )]
  public class IfcZShapeProfileDef : IfcParameterizedProfileDef
  {
    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // Base gets false so that compression happens only after attributes 3 to 8 are read.
      base.AssignAttributes(parent, context, false);
   		this.depth = IfcNode.GetDouble(this, 3);
      this.flangeWidth = IfcNode.GetDouble(this, 4);
      this.webThickness = IfcNode.GetDouble(this, 5);
      this.flangeThickness = IfcNode.GetDouble(this, 6);
      this.filletRadius = IfcNode.GetOptionalDouble(this, 7);
      this.edgeRadius = IfcNode.GetOptionalDouble(this, 8);
      if ( compress )
        IfcNode.CompressSubNodes( this ) ;
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.SerializeExFloat(ref this.depth);
      ar.SerializeExFloat(ref this.flangeWidth);
      ar.SerializeExFloat(ref this.webThickness);
      ar.SerializeExFloat(ref this.flangeThickness);
      ar.SerializeExFloat(ref this.filletRadius);
      ar.SerializeExFloat(ref this.edgeRadius);
    }

    [ApexResource( 330 )]
    public double Depth
    {
      get
      {
        return this.depth;
      }
    }

    [ApexResource( 331 )]
    public double FlangeWidth
    {
      get
      {
        return this.flangeWidth;
      }
    }

    [ApexResource( 332 )]
    public double WebThickness
    {
      get
      {
        return this.webThickness;
      }
    }

    [ApexResource( 333 )]
    public double FlangeThickness
    {
      get
      {
        return this.flangeThickness;
      }
    }

    [ApexResource( 334 )]
    public double? FilletRadius
    {
      get
      {
        return this.filletRadius;
      }
    }

    [ApexResource( 335 )]
    public double? EdgeRadius
    {
      get
      {
        return this.edgeRadius;
      }
    }

    internal override WideVector2[] GetObjectSpacePoints(RenderContext context)
    {
      // Each flange, web included, spans flangeWidth from the far face of the web. Example:
      // webThickness 2 and flangeWidth 5 give halfWeb 1 and flange 4, so the top flange runs from
      // x -1 to 4.
      var halfWeb = this.webThickness * 0.5 ;
      var flange = this.flangeWidth - halfWeb ;
      var depthAboveNeutralAxis = this.depth * 0.5 ;
      // A null radius compares as false, so only a present positive radius sets the flag. The
      // outline ignores both radii.
      if ( this.filletRadius > 0 || this.edgeRadius > 0 )
      {
        if ( !suppressTweaksMessage )
        {
          suppressTweaksMessage = true ;
        }
      }
      var hLoc = new[] { -flange, -halfWeb, halfWeb, flange } ;
      // Example: depth 10 and flangeThickness 1 give vLoc -5, -4, 4, 5, so each flange is one unit
      // thick at the top and bottom.
      var vLoc = new[] { -depthAboveNeutralAxis, -depthAboveNeutralAxis + this.flangeThickness, depthAboveNeutralAxis - this.flangeThickness, depthAboveNeutralAxis, } ;
      // With the example sizes the points are (1,-5), (1,4), (4,4), (4,5), (-1,5), (-1,-4),
      // (-4,-4), (-4,-5), one closed loop through both flanges and the web.
      var points = new[]
               {
                 new WideVector2( hLoc[2], vLoc[0] ),
                 new WideVector2( hLoc[2], vLoc[2] ),
                 new WideVector2( hLoc[3], vLoc[2] ),
                 new WideVector2( hLoc[3], vLoc[3] ),
                 new WideVector2( hLoc[1], vLoc[3] ),
                 new WideVector2( hLoc[1], vLoc[1] ),
                 new WideVector2( hLoc[0], vLoc[1] ),
                 new WideVector2( hLoc[0], vLoc[0] ),
               } ;
      return points ;
    }

    public override IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction)
    {
      // Returns null for any other profile kind, so only Z-shapes are blended.
      if ( !( other is IfcZShapeProfileDef that ) ) return null ;
      var result = new IfcZShapeProfileDef
                     {
                       filletRadius = this.filletRadius.Lerp(that.filletRadius, fraction),
                       edgeRadius = this.edgeRadius.Lerp(that.edgeRadius, fraction),
                       depth = this.depth.Lerp(that.depth, fraction),
                       flangeWidth = this.flangeWidth.Lerp(that.flangeWidth, fraction),
                       webThickness = this.webThickness.Lerp(that.webThickness, fraction),
                       flangeThickness = this.flangeThickness.Lerp(that.flangeThickness, fraction),
                       transform = this.Transform(context).Lerp(that.Transform(context), fraction),
                     };
      return result;
    }

    public const string TypeName = "IFCZSHAPEPROFILEDEF" ;
    private double? filletRadius;
    private double? edgeRadius;
    private double depth;
    private double flangeWidth;
    private double webThickness;
    private double flangeThickness;
    private static bool suppressTweaksMessage ;
  }
}

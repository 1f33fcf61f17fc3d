/*
 * Models a U-shaped (channel) profile. AssignAttributes reads depth, flange width and the two
 * thicknesses from attributes 3 to 6, and three optional values from 7 to 9, and Serialize
 * archives them in that order. GetObjectSpacePoints builds an eight-point outline from the four
 * required sizes only, with the web on the negative-x side. It also sets a static flag shared by
 * all instances when any optional value is positive. LerpWithSimilar blends everything, the
 * transform included, into a new U-shape.
 */
using Apex;

namespace MiviVan.IFC4
{
  [ApexResource( ClassID.IfcUShapeProfileDef4 )]
  public class IfcUShapeProfileDef : IfcParameterizedProfileDef
  {
    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // Base gets false so that compression waits until attributes 3 to 9 have been read.
      base.AssignAttributes(parent, context, false);
   		this.depth = IfcNode.GetDouble(this, 3);
      this.flangeWidth = IfcNode.GetDouble(this, 4);
      this.webThickness = IfcNode.GetDouble(this, 5);
      this.flangeThickness = IfcNode.GetDouble(this, 6);
      this.filletRadius = IfcNode.GetOptionalDouble(this, 7);
      this.edgeRadius = IfcNode.GetOptionalDouble(this, 8);
      this.flangeSlope = IfcNode.GetOptionalDouble(this, 9);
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
      ar.SerializeExFloat(ref this.flangeSlope);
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

    [ApexResource( 336 )]
    public double? FlangeSlope
    {
      get
      {
        return this.flangeSlope;
      }
    }

    internal override WideVector2[] GetObjectSpacePoints(RenderContext context)
    {
      // The outline is centred on the middle of the flange width and the middle of the depth, not
      // on the web.
      var flangeArm = this.flangeWidth * 0.5 ;
      var depthAboveNeutralAxis = this.depth * 0.5 ;
      // Null optional values compare as false, so only a present positive fillet, edge radius or
      // slope reaches the flag. None of them changes the outline.
      if ( this.filletRadius > 0 || this.edgeRadius > 0 || this.flangeSlope > 0 )
      {
        if ( !suppressTweaksMessage )
        {
          suppressTweaksMessage = true ;
        }
      }
      // Example: flangeWidth 6, depth 10, webThickness 1 and flangeThickness 1 give hLoc -3,-2,3
      // and vLoc -5,-4,-4,4,4,5. The web sits between x -3 and -2.
      var hLoc = new[] { -flangeArm, -flangeArm + this.webThickness, flangeArm } ;
      var vLoc = new[] { -depthAboveNeutralAxis, -depthAboveNeutralAxis + this.flangeThickness, -depthAboveNeutralAxis + this.flangeThickness, depthAboveNeutralAxis - this.flangeThickness, depthAboveNeutralAxis - this.flangeThickness, depthAboveNeutralAxis, } ;
      // With the example sizes the points are (-3,-5), (3,-5), (3,-4), (-2,-4), (-2,4), (3,4),
      // (3,5), (-3,5), so the channel opens towards +x.
      var points = new[]
               {
                 new WideVector2( hLoc[0], vLoc[0] ),
                 new WideVector2( hLoc[2], vLoc[0] ),
                 new WideVector2( hLoc[2], vLoc[1] ),
                 new WideVector2( hLoc[1], vLoc[2] ),
                 new WideVector2( hLoc[1], vLoc[3] ),
                 new WideVector2( hLoc[2], vLoc[4] ),
                 new WideVector2( hLoc[2], vLoc[5] ),
                 new WideVector2( hLoc[0], vLoc[5] ),
               } ;
      return points ;
    }

    public override IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction)
    {
      // A profile of another kind returns null, which tells the caller no blend was made.
      if ( !( other is IfcUShapeProfileDef that ) ) return null ;
      var result = new IfcUShapeProfileDef
                     {
                       filletRadius = this.filletRadius.Lerp(that.filletRadius, fraction),
                       edgeRadius = this.edgeRadius.Lerp(that.edgeRadius, fraction),
                       flangeSlope = this.flangeSlope.Lerp(that.flangeSlope, fraction),
                       depth = this.depth.Lerp(that.depth, fraction),
                       flangeWidth = this.flangeWidth.Lerp(that.flangeWidth, fraction),
                       webThickness = this.webThickness.Lerp(that.webThickness, fraction),
                       flangeThickness = this.flangeThickness.Lerp(that.flangeThickness, fraction),
                       transform = this.Transform(context).Lerp(that.Transform(context), fraction),
                     };
      return result;
    }

    public const string TypeName = "IFCUSHAPEPROFILEDEF" ;
    private double? filletRadius;
    private double? edgeRadius;
    private double? flangeSlope;
    private double depth;
    private double flangeWidth;
    private double webThickness;
    private double flangeThickness;
    /// <summary>
    /// Shared by every U-shape instance and never reset here.
    /// </summary>
    private static bool suppressTweaksMessage ;
  }
}

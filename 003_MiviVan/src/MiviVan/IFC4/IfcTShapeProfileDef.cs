/*
 * Models a T-shaped profile. AssignAttributes reads four required sizes from attributes 3 to 6 and
 * five optional radii and slopes from 7 to 11, and Serialize archives them in that same order.
 * GetObjectSpacePoints builds an eight-point outline from the four required sizes only. It sets a
 * class-wide static flag when any optional value is positive. LerpWithSimilar blends every size
 * and the transform with another T-shape into a new instance.
 */
using Apex;

namespace MiviVan.IFC4
{
  [ApexResource( ClassID.IfcTShapeProfileDef4 )]
  public class IfcTShapeProfileDef : IfcParameterizedProfileDef
  {
    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // Base gets false so that compression runs only after attributes 3 to 11 have been read by
      // index.
      base.AssignAttributes(parent, context, false);
   		this.depth = IfcNode.GetDouble(this, 3);
      this.flangeWidth = IfcNode.GetDouble(this, 4);
      this.webThickness = IfcNode.GetDouble(this, 5);
      this.flangeThickness = IfcNode.GetDouble(this, 6);
      this.filletRadius = IfcNode.GetOptionalDouble(this, 7);
      this.flangeEdgeRadius = IfcNode.GetOptionalDouble(this, 8);
      this.webEdgeRadius = IfcNode.GetOptionalDouble(this, 9);
      this.webSlope = IfcNode.GetOptionalDouble(this, 10);
      this.flangeSlope = IfcNode.GetOptionalDouble(this, 11);
      if ( compress )
        IfcNode.CompressSubNodes( this ) ;
    }

    /// <summary>
    /// The four required sizes come first and the five nullable ones follow. Reading and writing
    /// depend on this exact sequence.
    /// </summary>
    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.SerializeExFloat(ref this.depth);
      ar.SerializeExFloat(ref this.flangeWidth);
      ar.SerializeExFloat(ref this.webThickness);
      ar.SerializeExFloat(ref this.flangeThickness);
      ar.SerializeExFloat(ref this.filletRadius);
      ar.SerializeExFloat(ref this.flangeEdgeRadius);
      ar.SerializeExFloat(ref this.webEdgeRadius);
      ar.SerializeExFloat(ref this.webSlope);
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
    public double? FlangeEdgeRadius
    {
      get
      {
        return this.flangeEdgeRadius;
      }
    }

    [ApexResource( 336 )]
    public double? WebEdgeRadius
    {
      get
      {
        return this.webEdgeRadius;
      }
    }

    [ApexResource( 337 )]
    public double? WebSlope
    {
      get
      {
        return this.webSlope;
      }
    }

    [ApexResource( 338 )]
    public double? FlangeSlope
    {
      get
      {
        return this.flangeSlope;
      }
    }

    internal override WideVector2[] GetObjectSpacePoints(RenderContext context)
    {
      // Half the flange width and half the depth centre the outline on the middle of its bounding
      // box; halfBottom is half the web thickness.
      var flangeArm = this.FlangeWidth * 0.5 ;
      var depthAboveNeutralAxis = this.Depth * 0.5 ;
      var halfBottom = this.WebThickness * 0.5 ;
      // A lifted comparison with a null operand is false, so only a present positive value enters
      // this branch. The outline below uses none of these five values.
      if ( this.filletRadius > 0 || this.flangeEdgeRadius > 0 || this.webEdgeRadius > 0 || this.webSlope > 0 || this.flangeSlope > 0 )
      {
        if ( !suppressTweaksMessage )
        {
          suppressTweaksMessage = true ;
        }
      }
      // Example: FlangeWidth 10, Depth 8, WebThickness 2 and flangeThickness 1 give hLoc -5,-1,1,5
      // and vLoc -4,-3,-3,4. The flange then spans y -4 to -3, and the web rises from y -3 to 4.
      var hLoc = new[] { -flangeArm, -halfBottom, halfBottom, flangeArm } ;
      var vLoc = new[] { -depthAboveNeutralAxis, -depthAboveNeutralAxis + this.flangeThickness, -depthAboveNeutralAxis + this.flangeThickness, depthAboveNeutralAxis, } ;
      // With the example sizes the points are (5,-4), (5,-3), (1,-3), (1,4), (-1,4), (-1,-3),
      // (-5,-3), (-5,-4), tracing the flange and web in one closed loop.
      var points = new[]
               {
                 new WideVector2( hLoc[3], vLoc[0] ),
                 new WideVector2( hLoc[3], vLoc[1] ),
                 new WideVector2( hLoc[2], vLoc[2] ),
                 new WideVector2( hLoc[2], vLoc[3] ),
                 new WideVector2( hLoc[1], vLoc[3] ),
                 new WideVector2( hLoc[1], vLoc[2] ),
                 new WideVector2( hLoc[0], vLoc[1] ),
                 new WideVector2( hLoc[0], vLoc[0] ),
               } ;
      return points ;
    }

    public override IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction)
    {
      // Returns null when other is not a T-shape, so mixed profile kinds are not blended here.
      if ( !( other is IfcTShapeProfileDef that ) ) return null ;
      var result = new IfcTShapeProfileDef
                     {
                       filletRadius = this.filletRadius.Lerp(that.filletRadius, fraction),
                       flangeEdgeRadius = this.flangeEdgeRadius.Lerp(that.flangeEdgeRadius, fraction),
                       webEdgeRadius = this.webEdgeRadius.Lerp(that.webEdgeRadius, fraction),
                       webSlope = this.webSlope.Lerp(that.webSlope, fraction),
                       flangeSlope = this.flangeSlope.Lerp(that.flangeSlope, fraction),
                       depth = this.depth.Lerp(that.depth, fraction),
                       flangeWidth = this.flangeWidth.Lerp(that.flangeWidth, fraction),
                       webThickness = this.webThickness.Lerp(that.webThickness, fraction),
                       flangeThickness = this.flangeThickness.Lerp(that.flangeThickness, fraction),
                       transform = this.Transform(context).Lerp(that.Transform(context), fraction),
                     };
      return result;
    }

    public const string TypeName = "IFCTSHAPEPROFILEDEF" ;
    private double? filletRadius;
    private double? flangeEdgeRadius;
    private double? webEdgeRadius;
    private double? webSlope;
    private double? flangeSlope;
    private double depth;
    private double flangeWidth;
    private double webThickness;
    private double flangeThickness;
    /// <summary>
    /// Static, so every T-shape instance shares it, and once set it stays true.
    /// </summary>
    private static bool suppressTweaksMessage ;
  }
}

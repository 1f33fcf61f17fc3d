/*
 * Defines IFC4 geometry and style entities that load attributes from parsed file nodes, write them
 * to a binary archive, and in several cases sample curves for rendering. Each class's
 * AssignAttributes first calls the base with compression off, then reads its own values by
 * attribute index, then compresses sub-nodes if asked. Serialize writes the same fields back in a
 * fixed order. The circle and ellipse classes turn a parameter, measured in the file's angle unit,
 * into points in their placement frame and hand full-turn contours to the tessellator. The styled
 * item walks its style assignments to find an opacity and a cached packed ARGB diffuse colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Apex;
using System.Linq;

namespace MiviVan.IFC4
{
  [ApexResource(ClassID.IfcCartesianPointList3D4)]
  public class IfcCartesianPointList3D : IfcCartesianPointList
  {
    public new const string   TypeName = "IFCCARTESIANPOINTLIST3D";
    /// <summary>
    /// Read on each access from attribute 0 as rows of coordinate values, one row per point.
    /// </summary>
    [ApexResource(310)] public IfcDefinedType[][] CoordList { get { return IfcNode.GetJaggedArray<IfcDefinedType>(this, 0, false);   } }
    [ApexResource(332)] public string[] TagList { get { return this.tagList; } }

    string[] tagList;

    /// <summary>
    /// Passing compress as false to the base holds off sub-node compression until this class has
    /// read its own attributes.
    /// </summary>
    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      
      // The optional tag list at attribute 1 is read only for schemas from IFC2X3 upward;
      // otherwise tagList stays null.
      if( context.Schema >= IfcFileSchema.gs.IFC2X3 )
        this.tagList = IfcNode.GetOptionalStringList( this, 1 );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize(ar);
      // Archives older than version 40 have no tag list, so reading them leaves tagList untouched.
      if(ar.Version >= 40)
      {      
        ar.Serialize(ref this.tagList);
      }
    }

    #region Helper
    public override int Dim { get { return 3; } }

    /// <summary>
    /// Builds one WideVector3 per coordinate row; a missing coordinate list gives an empty array
    /// rather than null.
    /// </summary>
    public WideVector3[] ToWideVector3Array()
    {
      IfcDefinedType[][] coordList = this.CoordList;
      int count = coordList != null ? coordList.Length : 0;
      WideVector3[] wideVector3Array = new WideVector3[count];
      for( int index = 0; index < count; ++index )
        wideVector3Array[index] = new WideVector3( coordList[index] );
      return wideVector3Array;
    }
    #endregion

  }

  [ApexResource(ClassID.IfcCircle4)]
  public class IfcCircle : IfcConic, MiviVan.IFC4x3rc2.IIfcCurveSegmentCurve
  {
    public new const string TypeName = "IFCCIRCLE";
    [ApexResource(320)] public double Radius { get { return this.radius; } }

    /// <summary>
    /// Read from attribute 1 with a default of 0.0; attribute 0 is handled by the conic base.
    /// </summary>
    double radius;
    /// <summary>
    /// Captured by InitPolynomials and used only by the travel-contribution methods.
    /// </summary>
    RenderContext context;

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      this.radius = IfcNode.GetDouble( this, 1, 0.0 );
      // The radius is read before compression so the attribute index still refers to the
      // uncompressed node.
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      // The order of these calls sets the archive layout after the base fields; changing it
      // changes what older archives decode to.
      ar.SerializeExFloat( ref this.radius );
    }

    #region process helper
    internal override WideVector3[] ConicPoints3D( RenderContext context, bool backwards, double uStartRadians, double uEndRadians, out double[] t )
    {
      // A circle is handled as a conic whose two semi-axes both equal the radius.
      return this.CurvePoints3D( context, backwards, uStartRadians, uEndRadians, this.radius, this.radius, out t );
    }

    internal override WideVector3[] CurvePoints3D( RenderContext context, bool backwards, double tStart, double tEnd, out double[] t )
    {
      return this.CurvePoints3D( context, backwards, tStart, tEnd, this.radius, this.radius, out t );
    }

    internal override void AddToMesh( RenderContext context )
    {
      double[] numArray;
      // Samples a full turn from 0 to 2π radians and keeps only the XY part of each point as the
      // contour.
      WideVector2[] array = this.ConicPoints3D( context, false, 0.0, 6.2831853071795862, out numArray).Select<WideVector3, WideVector2>(
                (Func<WideVector3, WideVector2>)(p => p.XY )).ToArray<WideVector2>();
      // The contour goes to the tessellator together with its point count.
      context.DDC.dc.AddTessContour2( array, (uint) ((IEnumerable<WideVector2>) array).Count<WideVector2>() );
    }

    internal override double PointToU( RenderContext context, in WideVector3 pos )
    {
      // The angle comes back in radians and is divided by the file's angle unit. With degrees as
      // the unit, a point a quarter turn round gives (π/2)/(π/180) = 90.
      return IfcTrimmedCurve.PointToRadians( context, in pos, (IfcConic) this ) / context.AngleUnitInRadians;
    }

    internal override WideVector3 UToPoint( RenderContext context, double u )
    {
      // u is in the file's angle unit. With degrees, u = 90 and radius 2 give the local point (0,
      // 2, 0) before the placement transform.
      double angle = u * context.AngleUnitInRadians;
      WideVector3 point = new WideVector3( Math.Cos( angle ) * this.radius, Math.Sin( angle ) * this.radius, 0.0 );
      return this.Transform( context ).TransformCoord( in point );
    }

    internal override WideVector3[] CurvePoints3DTrimToEdgeCurve( RenderContext context, IfcEdgeCurve edgeCurve, bool sameSense )
    {
      RenderContext context1 = context;
      IfcEdgeCurve edgeCurve1 = edgeCurve;
      bool sameSense1 = sameSense;
      // The inverted placement maps the edge curve's points back into the circle's local frame,
      // where trimming against the radius is done.
      WideMatrix43 wideMatrix43 = this.Transform( context );
      wideMatrix43 = wideMatrix43.Inverted;
      ref WideMatrix43 local = ref wideMatrix43;
      return this.CurvePoints3DTrimToEdgeCurve( context1, edgeCurve1, sameSense1, in local, this.radius, this.radius );
    }

    internal override double ArcLengthToU( RenderContext context, double len )
    {
      // Arc length divided by radius times the angle unit. With radius 2 in degrees, len = π gives
      // π / (2·π/180) = 90.
      return len / this.UToArcLengthRatio( context );
    }

    internal double UToArcLength( RenderContext context, double u )
    {
      return this.UToArcLengthRatio( context ) * u;
    }

    internal double UToArcLengthRatio( RenderContext context )
    {
      // Arc length for one unit of parameter: radius multiplied by the size of one angle unit in
      // radians.
      return this.radius * context.AngleUnitInRadians;
    }

    internal override double BothTravelContributions( double s )
    {
      // The result is the constant 1 whatever s is.
      return 1.0;
    }

    /// <summary>
    /// Needs InitPolynomials to have stored a context first; while this.context is null, the call
    /// throws NullReferenceException. For s equal to a quarter circumference the angle is π/2, so
    /// this gives 0.
    /// </summary>
    internal override double HorizontalTravelContribution( double s )
    {
      return Math.Cos( this.ArcLengthToU( this.context, s ) * this.context.AngleUnitInRadians );
    }

    /// <summary>
    /// Sine of the same angle HorizontalTravelContribution uses; at a quarter circumference it
    /// gives 1.
    /// </summary>
    internal override double VerticalTravelContribution( double s )
    {
      return Math.Sin( this.ArcLengthToU( this.context, s ) * this.context.AngleUnitInRadians );
    }

    /// <summary>
    /// Stores the context for the later travel-contribution calls and does no other set-up.
    /// </summary>
    internal override void InitPolynomials( RenderContext context )
    {
      this.context = context;
    }
    #endregion

  }

  [ApexResource(ClassID.IfcEllipse4)]
  public class IfcEllipse : IfcConic
  {
    public new const string TypeName = "IFCELLIPSE";
    [ApexResource(320)] public double SemiAxis1 { get { return this.semiAxis1; } }
    [ApexResource(321)] public double SemiAxis2 { get { return this.semiAxis2; } }

    double semiAxis1;
    double semiAxis2;

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      // Semi-axis 1 lies along the local X axis and semi-axis 2 along local Y, as UToPoint shows;
      // both default to 0.0.
      this.semiAxis1 = IfcNode.GetDouble( this, 1, 0.0 );
      this.semiAxis2 = IfcNode.GetDouble( this, 2, 0.0 );
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      ar.SerializeExFloat( ref this.semiAxis1 );
      ar.SerializeExFloat( ref this.semiAxis2 );
    }

    #region process helper
    internal override double PointToU( RenderContext context, in WideVector3 pos )
    {
      // As in IfcCircle.PointToU, the result is divided by the angle unit, so it is in the file's
      // angle unit, the same unit UToPoint expects.
      return IfcTrimmedCurve.PointToRadians( context, in pos, (IfcConic) this ) / context.AngleUnitInRadians;
    }

    internal override WideVector3[] ConicPoints3D( RenderContext context, bool backwards, double uStartRadians, double uEndRadians, out double[] t )
    {
      // Passes the two semi-axes through properties; these return the fields that AssignAttributes
      // set.
      return this.CurvePoints3D( context, backwards, uStartRadians, uEndRadians, SemiAxis1, SemiAxis2, out t );
    }

    internal override WideVector3[] CurvePoints3D( RenderContext context, bool backwards, double tStart, double tEnd, out double[] t )
    {
      return this.CurvePoints3D( context, backwards, tStart, tEnd, SemiAxis1, SemiAxis2, out t );
    }

    internal override void AddToMesh( RenderContext context )
    {
      double[] numArray;
      // Samples the whole ellipse from 0 to 2π and drops Z, in the same way as the circle.
      WideVector2[] array = this.ConicPoints3D( context, false, 0.0, 6.2831853071795862, out numArray).Select<WideVector3, WideVector2>(
                (Func<WideVector3, WideVector2>)(p => p.XY )).ToArray<WideVector2>();
      context.DDC.dc.AddTessContour2( array, (uint) ((IEnumerable<WideVector2>) array ).Count<WideVector2>() );
    }

    internal override WideVector3 UToPoint( RenderContext context, double u )
    {
      double angle = u * context.AngleUnitInRadians;
      // With degrees, u = 90, semi-axis 1 = 3 and semi-axis 2 = 1, the local point is (0, 1, 0); u
      // = 0 gives (3, 0, 0).
      WideVector3 point = new WideVector3( Math.Cos( angle ) * this.semiAxis1, Math.Sin( angle ) * this.semiAxis2, 0.0 );
      return this.Transform( context ).TransformCoord( in point );
    }
    #endregion

  }

  [ApexResource(ClassID.IfcOffsetCurve2D4)]
  public class IfcOffsetCurve2D : IfcOffsetCurve
  {
    public new const string TypeName = "IFCOFFSETCURVE2D";

    bool selfIntersect;
    double distance;

    /// <summary>
    /// The dimension is the basis curve's, so reading it needs the basis curve to be present.
    /// </summary>
    public override int Dim { get { return this.BasisCurve.Dim; } }
    [ApexResource(311)] public double Distance { get { return this.distance; } }
    [ApexResource(312)] public bool SelfIntersect { get { return this.selfIntersect; } }

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      // Attribute 0 is left to the base; distance and the self-intersect flag come from attributes
      // 1 and 2, with defaults 0.0 and false.
      this.distance = IfcNode.GetDouble( this, 1, 0.0 );
      this.selfIntersect = IfcNode.GetValue( this, 2, false );
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      ar.SerializeExFloat( ref this.distance );
      ar.Serialize( ref this.selfIntersect );
    }
  }

  [ApexResource(ClassID.IfcOffsetCurve3D4)]
  public class IfcOffsetCurve3D : IfcOffsetCurve
  {
    public new const string TypeName = "IFCOFFSETCURVE3D";

    bool selfIntersect;
    double distance;

    /// <summary>
    /// Follows the basis curve's dimension; the offset itself does not change it.
    /// </summary>
    public override int Dim { get { return this.BasisCurve.Dim; } }
    [ApexResource(311)] public double Distance { get { return this.distance; } }
    [ApexResource(312)] public bool SelfIntersect { get { return this.selfIntersect; } }
    /// <summary>
    /// The reference direction is looked up among the child nodes on each access and is not stored
    /// in a field.
    /// </summary>
    [ApexResource(313)] public IfcDirection RefDirection { get { return IfcNode.GetChild<IfcDirection>((IfcNode) this); } }

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      this.distance = IfcNode.GetDouble( this, 1, 0.0 );
      this.selfIntersect = IfcNode.GetValue( this, 2, false );
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      ar.SerializeExFloat( ref this.distance );
      ar.Serialize( ref this.selfIntersect );
    }
  }

  [ApexResource(ClassID.IfcPlanarExtent4)]
  public class IfcPlanarExtent : IfcGeometricRepresentationItem
  {
    public new const string TypeName = "IFCPLANAREXTENT";
    [ApexResource(310)] public double SizeInX { get { return this.sizeInX; } }
    [ApexResource(311)] public double SizeInY { get { return this.sizeInY; } }

    double sizeInX;
    double sizeInY;

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      // Both sizes come from attributes 0 and 1 with a default of 0.0; they are not nested under
      // an earlier attribute.
      this.sizeInX = IfcNode.GetDouble( this, 0, 0.0 );
      this.sizeInY = IfcNode.GetDouble( this, 1, 0.0 );
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      ar.SerializeExFloat( ref this.sizeInX );
      ar.SerializeExFloat( ref this.sizeInY );
    }
  }

  [ApexResource(ClassID.IfcPointOnCurve4)]
  public class IfcPointOnCurve : IfcPoint
  {
    public new const string TypeName = "IFCPOINTONCURVE";
    /// <summary>
    /// The basis curve is found among child nodes on each access; PointParameter is measured along
    /// it.
    /// </summary>
    [ApexResource(310)] public IfcCurve BasisCurve { get { return IfcNode.GetChild<IfcCurve>((IfcNode) this); } }
    [ApexResource(311)] public double PointParameter { get { return this.pointParameter; } }

    double pointParameter;

    /// <summary>
    /// Reading Dim goes through BasisCurve, so it needs that child to be present.
    /// </summary>
    public override int Dim { get { return this.BasisCurve.Dim; } }

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      this.pointParameter = IfcNode.GetDouble( this, 1, 0.0 );
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      ar.SerializeExFloat( ref this.pointParameter );
    }
  }

  [ApexResource(ClassID.IfcPointOnSurface4)]
  public class IfcPointOnSurface : IfcPoint
  {
    public new const string TypeName = "IFCPOINTONSURFACE";
    [ApexResource(310)] public IfcSurface BasisSurface { get { return IfcNode.GetChild<IfcSurface>( (IfcNode) this ); } }
    [ApexResource(311)] public double PointParameterU { get { return this.pointParameterU; } }
    [ApexResource(312)] public double PointParameterV { get { return this.pointParameterV; } }

    double pointParameterU;
    double pointParameterV;

    /// <summary>
    /// The dimension comes from the basis surface found among the child nodes.
    /// </summary>
    public override int Dim { get { return this.BasisSurface.Dim; } }

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      // The U and V parameters are attributes 1 and 2; attribute 0 is the basis surface.
      this.pointParameterU = IfcNode.GetDouble( this, 1, 0.0 );
      this.pointParameterV = IfcNode.GetDouble( this, 2, 0.0 );
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      ar.SerializeExFloat( ref this.pointParameterU );
      ar.SerializeExFloat( ref this.pointParameterV );
    }

  }

  [ApexResource(ClassID.IfcRectangularTrimmedSurface4)]
  public class IfcRectangularTrimmedSurface : IfcBoundedSurface
  {
    public new const string TypeName = "IFCRECTANGULARTRIMMEDSURFACE";

    bool usense;
    bool vsense;
    double u1;
    double v1;
    double u2;
    double v2;

    [ApexResource(310)] public IfcSurface BasisSurface { get { return IfcNode.GetChild<IfcSurface>((IfcNode) this); } }
    [ApexResource(311)] public double U1 { get { return this.u1; } }
    [ApexResource(312)] public double V1 { get { return this.v1; } }
    [ApexResource(313)] public double U2 { get { return this.u2; } }
    [ApexResource(314)] public double V2 { get { return this.v2; } }
    [ApexResource(315)] public bool Usense { get { return this.usense; } }
    [ApexResource(316)] public bool Vsense { get { return this.vsense; } }

    /// <summary>
    /// Trimming does not change dimension, so the basis surface's value is passed through.
    /// </summary>
    public override int Dim { get { return this.BasisSurface.Dim; } }

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      // Attributes 1 to 4 hold the trim parameters, in the order u1, v1, u2, v2. The sense flags
      // at 5 and 6 default to false when missing.
      this.u1 = IfcNode.GetDouble( this, 1, 0.0 );
      this.v1 = IfcNode.GetDouble( this, 2, 0.0 );
      this.u2 = IfcNode.GetDouble( this, 3, 0.0 );
      this.v2 = IfcNode.GetDouble( this, 4, 0.0 );
      this.usense = IfcNode.GetValue( this, 5, false );
      this.vsense = IfcNode.GetValue( this, 6, false );
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      ar.SerializeExFloat( ref this.u1 );
      ar.SerializeExFloat( ref this.v1 );
      ar.SerializeExFloat( ref this.u2);
      ar.SerializeExFloat( ref this.v2 );
      // The sense flags are written after all four parameters, not next to their matching values.
      ar.Serialize( ref this.usense );
      ar.Serialize( ref this.vsense );
    }
  }

  [ApexResource(ClassID.IfcReparametrisedCompositeCurveSegment4)]
  public class IfcReparametrisedCompositeCurveSegment : IfcCompositeCurveSegment
  {
    public new const string TypeName = "IFCREPARAMETRISEDCOMPOSITECURVESEGMENT";
    [ApexResource(320)] public double ParamLength { get { return this.paramLength; } }

    double paramLength;

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      // Attribute 3 follows the segment's inherited attributes at indices 0 to 2.
      this.paramLength = IfcNode.GetDouble( this, 3, 0.0 );
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      ar.SerializeExFloat( ref this.paramLength );
    }

    /// <summary>
    /// Maps t in the basis range [t0, t1] onto [0, paramLength], counting backwards when SameSense
    /// is false. For t0 = 0, t1 = 10, t = 4 and paramLength 2, this gives 0.8, or 1.2 when
    /// reversed. If t0 equals t1, the double division yields infinity or NaN.
    /// </summary>
    public double Reparametrise( double t0, double t1, double t )
    {
        return ( this.SameSense ? t - t0 : t1 - t ) * this.paramLength / (t1 - t0);
    }
  }


  [ApexResource(ClassID.IfcStyledItem4)]
  public class IfcStyledItem : IfcRepresentationItem, IIfcStyledItem
  {
    public new const string TypeName = "IFCSTYLEDITEM";

    /// <summary>
    /// Exposes the same item through the interface type.
    /// </summary>
    public IIfcRepresentationItem IItem { get { return Item; } }

    /// <summary>
    /// The item is optional, so this can return null.
    /// </summary>
    [ApexResource(310)] public new IfcRepresentationItem Item { get { return IfcNode.GetOptionalChild<IfcRepresentationItem>( this ); } }
    [ApexResource(311, NonNullArray = true )] public IfcStyleAssignmentSelect[]  Styles { get { return IfcNode.GetChilds<IfcStyleAssignmentSelect>(this); } }
    [ApexResource(312 )] public override string Name { get { return base.Name; } set { base.Name = value; } }

    bool searchedForDiffuse;
    uint? diffuse;

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      // The styles list at attribute 1 is a select, so it is resolved through IfcSelect with the
      // compress flag passed on.
      IfcSelect.AssignAttributes<IfcStyleAssignmentSelect>(this, 1, context, compress);
      // A missing name at attribute 2 becomes an empty string, not null.
      this.Name = IfcNode.GetOptionalValue( this, 2, "" );
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
    }

    #region process sub tree helper
    /// <summary>
    /// Opacity is 1 minus the transparency of the first surface style's first element, clamped to
    /// [0, 1]. Transparency 0.3 gives 0.7, and a missing Transparency value leaves 1.0.
    /// </summary>
    public double Opacity
    {
      get
      {
        // Only the first style assignment is looked at; a styled item with no styles is fully
        // opaque.
        IfcStyleAssignmentSelect assignmentSelect = Styles.FirstOrDefault();
        if( assignmentSelect == null )
          return 1;
        // A surface style assigned directly, not through a presentation style assignment, falls
        // through and gives 1.
        if( assignmentSelect.Value is IfcPresentationStyleAssignment styleAssignment)
        {
          IfcSurfaceStyle surfaceStyle = styleAssignment.Styles.Select(psaStyle => psaStyle.Value).OfType<IfcSurfaceStyle>().FirstOrDefault();
          if( surfaceStyle == null )
            return 1;
          // Only the first element of the surface style is tested. If it is not a shading element,
          // the cast yields null and the result stays 1.0.
          IfcSurfaceStyleShading surfaceStyleShading = surfaceStyle.Styles.Select( shading => shading.Value ).FirstOrDefault() as IfcSurfaceStyleShading;
          double opacity = 1.0;
          IfcSurfaceStyleRendering surfaceStyleRendering = surfaceStyleShading as IfcSurfaceStyleRendering;
          // Plain shading with no rendering data has no transparency, so it also yields 1.0.
          if (surfaceStyleRendering != null)
          {
            if(surfaceStyleRendering.Transparency.HasValue)
            {
              opacity -= surfaceStyleRendering.Transparency.Value;
            }
            if( opacity < 0.0 )
              opacity = 0.0;
            if( opacity > 1.0 )
              opacity = 1.0;
          }
          return opacity;
        }
        return 1;
      }
    }

    public uint? Diffuse()
    {
      // The search runs once; later calls return the cached result, even null, without looking at
      // Styles again.
      if( !this.searchedForDiffuse)
      {
        this.searchedForDiffuse = true;
        // Accepts either a presentation style assignment or a surface style given directly, and
        // picks the first style that is one of these.
        IfcStyleAssignmentSelect styleItem = Styles.FirstOrDefault( sel => sel?.Value is IfcPresentationStyleAssignment || sel?.Value is IfcSurfaceStyle);
        if( styleItem == null )
        {
          this.diffuse = new uint?();
          return this.diffuse;
        }
        IfcSurfaceStyle surfaceStyle = null;
        IfcPresentationStyleAssignment styleAssignment;
        IfcSurfaceStyle directSurfaceStyle;
        if ((styleAssignment = styleItem.Value as IfcPresentationStyleAssignment) != null)
        {
          // Inside a presentation style assignment, the first element that is a surface style is
          // used.
          surfaceStyle = styleAssignment.Styles.Select(psaStyle => psaStyle.Value).OfType<IfcSurfaceStyle>()
            .FirstOrDefault<IfcSurfaceStyle>();
        }
        else if ((directSurfaceStyle = styleItem.Value as IfcSurfaceStyle) != null)
          surfaceStyle = directSurfaceStyle;
        // A null surfaceStyle here gives a null colour, which is then cached.
        this.diffuse = DiffuseFromSurfaceStyle(surfaceStyle);
      }
      return this.diffuse;
    }

    internal static uint? DiffuseFromSurfaceStyle( IfcSurfaceStyle surfaceStyle )
    {
      if( surfaceStyle == null )
        return new uint?();
      // Uses the first shading element among the surface style elements; with none there is no colour.
      IfcSurfaceStyleShading styleShading = surfaceStyle.Styles.Select(shading => shading.Value).OfType<IfcSurfaceStyleShading>().FirstOrDefault();
      if( styleShading == null )
        return new uint?();
      // Alpha starts fully opaque and is lowered only when rendering data gives a transparency.
      double opacity = 1.0;
      IfcSurfaceStyleRendering surfaceStyleRendering = styleShading as IfcSurfaceStyleRendering;
      if (surfaceStyleRendering != null)
      {
        if(surfaceStyleRendering.Transparency.HasValue)
          opacity -= surfaceStyleRendering.Transparency.Value;
        double num = opacity.Clamp01();
      }
      // Each channel is scaled to 0–255 and truncated. Transparency 0.25 gives alpha
      // (int)(0.75·255) = 191, and a red of 0.5 gives 127.
      IfcColourRgb surfaceColour = styleShading.SurfaceColour;
      return new uint?(Color.FromArgb(
          (int)(opacity * 255.0),
          (int)(surfaceColour.Red * 255.0),
          (int)(surfaceColour.Green * 255.0),
          (int)(surfaceColour.Blue * 255.0)).ARGB());
    }
    #endregion
    /// <summary>
    /// A styled item is its own material style, so the list holds just this instance.
    /// </summary>
    internal override List<IIfcStyledItem> FindMaterialStyleItems() => new List<IIfcStyledItem>()
    {
      this
    };
  }

  [ApexResource(ClassID.IfcSweptDiskSolid4)]
  public class IfcSweptDiskSolid : IfcSolidModel
  {
    public new const string TypeName = "IFCSWEPTDISKSOLID";
    [ApexResource(310)] public IfcCurve Directrix { get { return IfcNode.GetChild<IfcCurve>( (IfcNode) this); } }
    /// <summary>
    /// The solid's own radius hides the inherited member and comes from attribute 1 with a default
    /// of 0.0.
    /// </summary>
    [ApexResource(311)] public new double Radius { get { return this.radius; } }
    [ApexResource(312)] public double? InnerRadius { get { return this.innerRadius; } }
    [ApexResource(313)] public double? StartParam { get { return this.startParam; } }
    [ApexResource(314)] public double? EndParam { get { return this.endParam; } }

    double? innerRadius;
    double? startParam;
    double? endParam;
    double radius;

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      this.radius = IfcNode.GetDouble(this, 1, 0.0 );
      // The inner radius and the two directrix parameters are optional and stay null when absent.
      this.innerRadius = IfcNode.GetOptionalDouble( this, 2 );
      this.startParam = IfcNode.GetOptionalDouble( this, 3 );
      this.endParam = IfcNode.GetOptionalDouble( this, 4 );
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      ar.SerializeExFloat( ref this.radius );
      // The nullable fields go through SerializeExFloat in the same order as they are read, so the
      // absence of a value is kept in the archive.
      ar.SerializeExFloat( ref this.innerRadius );
      ar.SerializeExFloat( ref this.startParam );
      ar.SerializeExFloat( ref this.endParam );
    }
  }

  [ApexResource(ClassID.IfcTextLiteral4)]
  public class IfcTextLiteral : IfcGeometricRepresentationItem
  {
    public new const string TypeName = "IFCTEXTLITERAL";
    [ApexResource(310)] public string Literal { get { return this.literal; } }
    [ApexResource(311)] public IfcAxis2Placement Placement { get { return IfcNode.GetChild<IfcAxis2Placement>( (IfcNode) this); } }
    /// <summary>
    /// The path is stored as an sbyte and cast back to IfcTextPath each time it is read.
    /// </summary>
    [ApexResource(312)] public IfcTextPath Path { get { return (IfcTextPath) this.path; } }

    sbyte path;
    string literal;

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      this.literal = IfcNode.GetValue( this, 0, "" );
      // The placement at attribute 1 is a select, resolved through IfcSelect with the compress
      // flag passed on.
      IfcSelect.AssignAttributes<IfcAxis2Placement>(this, 1, context, compress);
      // The enum value is kept in a single byte, which is the form Serialize writes.
      this.path = IfcNode.GetEnum<IfcTextPath>( this, 2 );
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      ar.Serialize( ref this.literal );
      ar.Serialize( ref this.path );
    }
  }

  [ApexResource(ClassID.IfcVector4)]
  public class IfcVector : IfcGeometricRepresentationItem
  {
    public new const string TypeName = "IFCVECTOR";
    /// <summary>
    /// The direction comes from the child nodes; only the magnitude is stored in a field.
    /// </summary>
    [ApexResource(310)] public IfcDirection Orientation { get { return IfcNode.GetChild<IfcDirection>( (IfcNode) this); } }
    [ApexResource(311)] public double Magnitude { get { return this.magnitude; } }

    double magnitude;

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      base.AssignAttributes( parent, context, false );
      this.magnitude = IfcNode.GetDouble( this, 1, 0.0 );
      if( !compress )
        return;
      IfcNode.CompressSubNodes( this );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      ar.SerializeExFloat( ref this.magnitude );
    }
  }

  [ApexResource(ClassID.IfcBoundingBox4)]
  public class IfcBoundingBox : IfcGeometricRepresentationItem
  {
    public new const string TypeName = "IFCBOUNDINGBOX";
    /// <summary>
    /// The corner is a child node; the three extents measured from it are attributes 1 to 3.
    /// </summary>
    [ApexResource(310)] public IfcCartesianPoint Corner { get { return IfcNode.GetChild<IfcCartesianPoint>( (IfcNode) this); } }
    [ApexResource(311)] public double XDim { get { return this.xDim; } }
    [ApexResource(312)] public double YDim { get { return this.yDim; } }
    [ApexResource(313)] public double ZDim { get { return this.zDim; } }

    double xDim;
    double yDim;
    double zDim;

    public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress )
    {
      // After the three extents are read, no sub-node compression is done here, whatever the
      // compress flag says.
      base.AssignAttributes( parent, context, false );
      this.xDim = IfcNode.GetDouble( this, 1, 0.0 );
      this.yDim = IfcNode.GetDouble( this, 2, 0.0 );
      this.zDim = IfcNode.GetDouble( this, 3, 0.0 );
    }

    public override void Serialize( Archive ar )
    {
      base.Serialize( ar );
      // The three extents are written in X, Y, Z order after the base fields.
      ar.SerializeExFloat( ref this.xDim );
      ar.SerializeExFloat( ref this.yDim );
      ar.SerializeExFloat( ref this.zDim );
    }
  }
}

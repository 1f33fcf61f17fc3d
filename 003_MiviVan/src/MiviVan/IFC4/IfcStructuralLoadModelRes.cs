using System.Linq;
using Apex;

namespace MiviVan.IFC4
{
  //-----------------------------------------------------------------------------

  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcRelConnectsStructuralMember4)]
  public class IfcRelConnectsStructuralMember : IfcRelConnects
  {
    /// <summary>
    /// Links a structural member to a connection. The object ends and the optional condition,
    /// additional conditions and coordinate system all come from child nodes. Only the supported
    /// length is held in a field.
    /// </summary>
    public new const string TypeName = "IFCRELCONNECTSSTRUCTURALMEMBER";

    /// <summary>Referenced structural model element.</summary>
    [ApexResource(320)]
    public IfcStructuralMember RelatingStructuralMember { get { return IfcNode.GetChild<IfcStructuralMember>(this); } }

    /// <summary>Connected structural entity.</summary>
    [ApexResource(321)]
    public IfcStructuralConnection RelatedStructuralConnection { get { return IfcNode.GetChild<IfcStructuralConnection>(this); } }

    /// <summary>Boundary condition, for example to allow definition of a supported condition.</summary>
    [ApexResource(322)]
    public IfcBoundaryCondition AppliedCondition { get { return IfcNode.GetOptionalChild<IfcBoundaryCondition>(this); } }

    /// <summary>For composed structural connection entities, that have a type of ConnectionCompositeProfile or ConnectionCompositeBeam, the assigned additional (manual) connection conditions. Can be only asserted, if attribute AppliedCondition is asserted.</summary>
    [ApexResource(323)]
    public IfcStructuralConnectionCondition AdditionalConditions { get { return IfcNode.GetOptionalChild<IfcStructuralConnectionCondition>(this); } }

    /// <summary>
    /// Null when the attribute at index 8 is missing.
    /// </summary>
    private double? supportedLength = null;
    /// <summary>Length of the supported part of the member, set against the connection element or member, used for eccentricity calculation.</summary>
    [ApexResource(324)]
    public double? SupportedLength { get { return supportedLength; } }

    /// <summary>Coordinate system in which the condition is defined.</summary>
    [ApexResource(325)]
    public IfcAxis2Placement3D ConditionCoordinateSystem { get { return IfcNode.GetOptionalChild<IfcAxis2Placement3D>(this); } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      // Index 8 is read directly. The node-valued attributes around it are resolved from children
      // instead.
      supportedLength = IfcNode.GetOptionalDouble(this, 8);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      // Written with SerializeExFloat, not Serialize, so the nullable double must be read back the
      // same way.
      ar.SerializeExFloat(ref supportedLength);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>The IfcStructuralAnalysisModelis a group of structural analysis model elements all using the same coordinate reference systems and placement.
  /// NOTE IfcStructuralAnalysisModel uses IfcGroup rather than IfcSystem, since structural elements (curve members, surface members and connections) are defined in separate classes, and System requires a single class or a compatible class in its definition.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcStructuralAnalysisModel4)]
  public class IfcStructuralAnalysisModel : IfcSystem, IStructuralAnalysisDomain
  {
    /// <summary>
    /// Analysis model group. Its required predefined type sits at attribute index 5. The plane
    /// orientation, load groups, result groups and placement are optional children.
    /// </summary>
    public new const string TypeName = "IFCSTRUCTURALANALYSISMODEL";

    private sbyte predefinedType;
    /// <summary>PredefinedType of the analysis model combining all pre-defined and user-defined analysis model types.</summary>
    [ApexResource(330)]
    public IfcAnalysisModelTypeEnum PredefinedType { get { return (IfcAnalysisModelTypeEnum)predefinedType; } }

    /// <summary>Orientation of a plane, into which all structural elements are projected. This attribute is applicable for a plane structural analysis (for example PredefinedType = IN_PLANE_LOADING_2D or PredefinedType = OUT_PLANE_LOADING_2D), but can still be used in a 3D model.</summary>
    [ApexResource(331)]
    public IfcAxis2Placement3D OrientationOf2DPlane { get { return IfcNode.GetOptionalChild<IfcAxis2Placement3D>(this); } }

    /// <summary>Relationship between the load groups and structural analysis model(s) into which the loads are loaded.</summary>
    [ApexResource(332)]
    public IfcStructuralLoadGroup[] LoadedBy { get { return IfcNode.GetOptionalChilds<IfcStructuralLoadGroup>(this); } }

    /// <summary>Relationship between the result groups and the structural analysis model(s) that the results were derived from.</summary>
    [ApexResource(333)]
    public IfcStructuralResultGroup[] HasResults { get { return IfcNode.GetOptionalChilds<IfcStructuralResultGroup>(this); } }

    /// <summary>Placement of the analysis model into a building. The placement is realized by either an IfcLocalPlacement attached to model.</summary>
    [ApexResource(334)]
    public IfcObjectPlacement SharedPlacement { get { return IfcNode.GetOptionalChild<IfcObjectPlacement>(this); } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      // GetEnum rather than GetOptionalEnum, because the type is mandatory. It is stored as an
      // sbyte.
      predefinedType = IfcNode.GetEnum<IfcAnalysisModelTypeEnum>(this, 5);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      // A single sbyte follows the base state.
      ar.Serialize(ref predefinedType);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>Curve action defines a load or temperature condition due to a force, a moment or due to conditions such as movement that are not load type forces or moments.
  /// NOTE  IfcStructuralCurveAction can specify either an equipment load, placed at a specific location within the structure or a distributed load, as a function of position along the element. There are additional attributes to define projected or true length values and to specify a load case type, and to allow further specification of the load.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcStructuralCurveAction4)]
  public class IfcStructuralCurveAction : IfcStructuralAction, IStructuralAnalysisDomain
  {
    /// <summary>
    /// Curve action with an optional projected-or-true flag at index 10 and a required predefined
    /// type at index 11.
    /// </summary>
    public new const string TypeName = "IFCSTRUCTURALCURVEACTION";

    /// <summary>
    /// Null when index 10 is absent. It is archived as a nullable sbyte.
    /// </summary>
    private sbyte? projectedOrTrue = null;
    /// <summary>Indication of whether the actions are based on the projected length or the true length. This applies to a case where the distributed load is based on a distance along the curve. The false alternative applies when the load has (without eccentricity) zero moment resultant.</summary>
    [ApexResource(360)]
    public IfcProjectedOrTrueLengthEnum? ProjectedOrTrue { get { return (IfcProjectedOrTrueLengthEnum?)projectedOrTrue; } }

    private sbyte predefinedType;
    /// <summary>Predefined generic type for curve action that is specified in an enumeration. There is an "USERDEFINED" option to be used in case of any other predefined type.</summary>
    [ApexResource(361)]
    public IfcStructuralCurveActivityTypeEnum PredefinedType { get { return (IfcStructuralCurveActivityTypeEnum)predefinedType; } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      projectedOrTrue = IfcNode.GetOptionalEnum<IfcProjectedOrTrueLengthEnum>(this, 10);
      // Mandatory. It is cast back to the enum on access.
      predefinedType = IfcNode.GetEnum<IfcStructuralCurveActivityTypeEnum>(this, 11);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      // The order is projection flag, then predefined type. It must match on read.
      ar.Serialize(ref projectedOrTrue);
      ar.Serialize(ref predefinedType);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>A curve connection connects one or more curve members in a structural analysis model that are of the same or different types. For example, a curve connection can connect two curve members of the same type or of a different type.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcStructuralCurveConnection4)]
  public class IfcStructuralCurveConnection : IfcStructuralConnection, IStructuralAnalysisDomain
  {
    /// <summary>
    /// Curve connection whose axis direction is resolved from a child node. No fields of its own
    /// are stored.
    /// </summary>
    public new const string TypeName = "IFCSTRUCTURALCURVECONNECTION";

    /// <summary>The direction of the positive axis in the model where the connection is applied.</summary>
    [ApexResource(350)]
    public IfcDirection Axis { get { return IfcNode.GetChild<IfcDirection>(this); } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // The base gets compress false, and compression runs once here.
      base.AssignAttributes(parent, context, false);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    /// <summary>
    /// Only the base state is archived.
    /// </summary>
    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>Curve structural member represents an individual linear member within a structural analysis model.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcStructuralCurveMember4)]
  public class IfcStructuralCurveMember : IfcStructuralMember, IStructuralAnalysisDomain
  {
    /// <summary>
    /// Curve member with a required predefined type at index 7. The axis is a child node.
    /// </summary>
    public new const string TypeName = "IFCSTRUCTURALCURVEMEMBER";

    private sbyte predefinedType;
    /// <summary>The type of the curve in terms of its local orientation.</summary>
    [ApexResource(340)]
    public IfcStructuralCurveMemberTypeEnum PredefinedType { get { return (IfcStructuralCurveMemberTypeEnum)predefinedType; } }

    /// <summary>The direction of the positive local axis 2 of the member. If attribute is not provided, the direction is determined as follows: Axis 1 = global X if the value is closer to vertical than to horizontal or global Y if closer to horizontal (value is between - 45 deg and + 45 deg versus horizontal plane) Axis 2 cross product of axis 3 with axis 1</summary>
    [ApexResource(341)]
    public IfcDirection Axis { get { return IfcNode.GetChild<IfcDirection>(this); } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      // Index 7 is mandatory and stored as an sbyte.
      predefinedType = IfcNode.GetEnum<IfcStructuralCurveMemberTypeEnum>(this, 7);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref predefinedType);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>Curve reaction that results from curve action considering the characteristic of the structure.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcStructuralCurveReaction4)]
  public class IfcStructuralCurveReaction : IfcStructuralReaction, IStructuralAnalysisDomain
  {
    /// <summary>
    /// Curve reaction. Its required predefined type sits at index 9.
    /// </summary>
    public new const string TypeName = "IFCSTRUCTURALCURVEREACTION";

    private sbyte predefinedType;
    /// <summary>Predefined generic type for acting curve activity that is specified in an enumeration. There is an "USERDEFINED" option to be used in case of any other predefined type.</summary>
    [ApexResource(350)]
    public IfcStructuralCurveActivityTypeEnum PredefinedType { get { return (IfcStructuralCurveActivityTypeEnum)predefinedType; } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      // Index 9 here differs from index 11 on the action classes. The two branches have different
      // attribute counts.
      predefinedType = IfcNode.GetEnum<IfcStructuralCurveActivityTypeEnum>(this, 9);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref predefinedType);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>Point action defines a load or temperature condition due to a force, a moment or due to conditions such as movement that are not of load type forces or moments.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcStructuralPointAction4)]
  public class IfcStructuralPointAction : IfcStructuralAction, IStructuralAnalysisDomain
  {
    /// <summary>
    /// Point action with no attributes beyond its base. It has no Serialize override, so only the
    /// inherited state is archived.
    /// </summary>
    public new const string TypeName = "IFCSTRUCTURALPOINTACTION";

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // The base is uncompressed, and compression is applied here.
      base.AssignAttributes(parent, context, false);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>A point connection connects one or more point members in a structural analysis model that are of the same or different types. For example, a point connection can connect two point members of the same type or of a different type. It can also connect one or more point members to a point of another connection, for example a curve connection.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcStructuralPointConnection4)]
  public class IfcStructuralPointConnection : IfcStructuralConnection, IStructuralAnalysisDomain
  {
    /// <summary>
    /// Point connection. Its optional condition coordinate system is a child node.
    /// </summary>
    public new const string TypeName = "IFCSTRUCTURALPOINTCONNECTION";

    /// <summary>Coordinate system in which the condition is defined.</summary>
    [ApexResource(350)]
    public IfcAxis2Placement3D ConditionCoordinateSystem { get { return IfcNode.GetOptionalChild<IfcAxis2Placement3D>(this); } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // Compression is deferred until after the base has assigned its attributes.
      base.AssignAttributes(parent, context, false);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>Point reaction that results from curve action considering the characteristic of the structure.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcStructuralPointReaction4)]
  public class IfcStructuralPointReaction : IfcStructuralReaction, IStructuralAnalysisDomain
  {
    /// <summary>
    /// Point reaction with nothing of its own to read or archive.
    /// </summary>
    public new const string TypeName = "IFCSTRUCTURALPOINTREACTION";

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>Surface action defines a load or temperature condition due to a force, a moment or due to conditions such as movement that are not load type forces or moments.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcStructuralSurfaceAction4)]
  public class IfcStructuralSurfaceAction : IfcStructuralAction, IStructuralAnalysisDomain
  {
    /// <summary>
    /// Surface action, with the same layout as the curve action: an optional flag at index 10 and a
    /// required type at index 11.
    /// </summary>
    public new const string TypeName = "IFCSTRUCTURALSURFACEACTION";

    private sbyte? projectedOrTrue = null;
    /// <summary>Indication of whether the actions are based on the projected area or the true area. This applies to a case where the distribution is based on a distance along the surface. The false alternative applies when the load has (without eccentricity) zero moment resultant.</summary>
    [ApexResource(360)]
    public IfcProjectedOrTrueLengthEnum? ProjectedOrTrue { get { return (IfcProjectedOrTrueLengthEnum?)projectedOrTrue; } }

    private sbyte predefinedType;
    /// <summary>Predefined generic type for surface action that is specified by an enumeration. There is an "USERDEFINED" option to be used in case of any other predefined type.</summary>
    [ApexResource(361)]
    public IfcStructuralSurfaceActivityTypeEnum PredefinedType { get { return (IfcStructuralSurfaceActivityTypeEnum)predefinedType; } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      // Null when index 10 is absent.
      projectedOrTrue = IfcNode.GetOptionalEnum<IfcProjectedOrTrueLengthEnum>(this, 10);
      predefinedType = IfcNode.GetEnum<IfcStructuralSurfaceActivityTypeEnum>(this, 11);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      // The flag is written before the type, and readers must follow the same order.
      ar.Serialize(ref projectedOrTrue);
      ar.Serialize(ref predefinedType);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>A surface connection connects one or more surface members in a structural analysis model that are of the same or different types. For example, a surface connection can connect two surface members of the same type or of a different type. It can also connect one or more curve and/or one or more point members to an edge and a point of an edge, respectively.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcStructuralSurfaceConnection4)]
  public class IfcStructuralSurfaceConnection : IfcStructuralConnection, IStructuralAnalysisDomain
  {
    /// <summary>
    /// Surface connection with no own attributes. It inherits its serialization.
    /// </summary>
    public new const string TypeName = "IFCSTRUCTURALSURFACECONNECTION";

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>Surface structural member represents an individual surface member within a structural analysis model.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcStructuralSurfaceMember4)]
  public class IfcStructuralSurfaceMember : IfcStructuralMember, IStructuralAnalysisDomain
  {
    /// <summary>
    /// Surface member with a required type at index 7 and an optional thickness at index 8.
    /// </summary>
    public new const string TypeName = "IFCSTRUCTURALSURFACEMEMBER";

    private sbyte predefinedType;
    /// <summary>The type of the surface in terms of its local orientation.</summary>
    [ApexResource(340)]
    public IfcStructuralSurfaceMemberTypeEnum PredefinedType { get { return (IfcStructuralSurfaceMemberTypeEnum)predefinedType; } }

    private double? thickness = null;
    /// <summary>Optional thickness of the surface member.</summary>
    [ApexResource(341)]
    public double? Thickness { get { return thickness; } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      predefinedType = IfcNode.GetEnum<IfcStructuralSurfaceMemberTypeEnum>(this, 7);
      // Null when no thickness is given.
      thickness = IfcNode.GetOptionalDouble(this, 8);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref predefinedType);
      // The type goes first as an sbyte. The thickness follows through SerializeExFloat, which
      // must be mirrored on read.
      ar.SerializeExFloat(ref thickness);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>Surface reaction that results from curve action considering the characteristic of the structure.</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcStructuralSurfaceReaction4)]
  public class IfcStructuralSurfaceReaction : IfcStructuralReaction, IStructuralAnalysisDomain
  {
    /// <summary>
    /// Surface reaction. Its required predefined type sits at index 9.
    /// </summary>
    public new const string TypeName = "IFCSTRUCTURALSURFACEREACTION";

    private sbyte predefinedType;
    /// <summary>Predefined generic type for acting surface activity that is specified in an enumeration. There is an "USERDEFINED" option to be used in case of any other predefined type.</summary>
    [ApexResource(350)]
    public IfcStructuralSurfaceActivityTypeEnum PredefinedType { get { return (IfcStructuralSurfaceActivityTypeEnum)predefinedType; } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      // Mandatory, so it is always archived.
      predefinedType = IfcNode.GetEnum<IfcStructuralSurfaceActivityTypeEnum>(this, 9);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref predefinedType);
    }
  }
}

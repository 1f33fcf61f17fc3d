using System;

namespace MiviVan.IFC4
{
using Apex;

// TYPE
// IfcReinforcingBarTypeEnum
// IfcReinforcingBarRoleEnum
// IfcReinforcingBarSurfaceEnum
// ENTITY
// IfcReinforcingBar
/// <summary>
/// Declaration of a separately identified, long and slender element of steel for use within reinforced concrete.
/// </summary>
/// <remarks>
/// The steel reinforcing bar is used to reinforce concrete members in particular tensile stresses are introduced into concrete members. In order to be able to transfer end tension in prestressing steel will be used.
/// NOTE: Steel reinforcing bars are commonly available with cross sections deviating significantly from circular as well as in various grades with different dimensional and property standards and designations.
/// Definition from IAI: A steel bar specifically for use within reinforced cocrete. It is embedded into a concrete element by virtue of its shape or surface deformations.
/// </remarks>
[ApexResource(ClassID.IfcReinforcingBar4)]
public class IfcReinforcingBar : IfcReinforcingElement,IStructuralElementsDomain
{
    /// <summary>
    /// Tag naming this entity in the source model; it is only declared, and nothing in this class
    /// reads it.
    /// </summary>
    public const string TypeName="IFCREINFORCINGBAR";

    /// <summary>
    /// Each optional numeric attribute is null when the node leaves it unset, and stays null
    /// through serialization via SerializeExFloat.
    /// </summary>
    private double? nominalDiameter;
    [ApexResource(360)]
    public double? NominalDiameter { get { return nominalDiameter;  } }
    private double? crossSectionArea;
    [ApexResource(361)]
    public double? CrossSectionArea { get { return crossSectionArea;  } }
    private double? barLength;
    [ApexResource(362)]
    public double? BarLength { get { return barLength;  } }
    /// <summary>
    /// The enum is held as a nullable sbyte so it goes through the archive as one signed byte; the
    /// property casts it back to the enum type.
    /// </summary>
    private sbyte? predefinedType;
    [ApexResource(363)]
    public IfcReinforcingBarTypeEnum? PredefinedType { get { return (IfcReinforcingBarTypeEnum?)predefinedType;  } }
    private sbyte? barSurface;
    [ApexResource(364)]
    public IfcReinforcingBarSurfaceEnum? BarSurface { get { return (IfcReinforcingBarSurfaceEnum?)barSurface;  } }

	/// <summary>
	/// Attributes start at index 9 because the base class consumes the earlier positions; reorder
	/// nothing here without changing the base.
	/// </summary>
	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		// Passes false so the base never compresses the sub-nodes itself, and compression runs
		// once after this class has read its own attributes.
		base.AssignAttributes(parent,context,false);

		nominalDiameter = this.GetOptionalDouble(9);
		crossSectionArea = this.GetOptionalDouble(10);
		barLength = this.GetOptionalDouble(11);
		// Optional enum, so a missing predefined type leaves the field null rather than falling
		// back to a default member.
		predefinedType = this.GetOptionalEnum<IfcReinforcingBarTypeEnum>(12);
		barSurface = this.GetOptionalEnum<IfcReinforcingBarSurfaceEnum>(13);
		// Compression runs last so every attribute has been read from the sub-nodes before they
		// are compressed.
		if(compress) this.CompressSubNodes();
	}

    /// <summary>
    /// Field order must match the order used when reading the archive back; inserting or reordering
    /// a field breaks every existing archive.
    /// </summary>
    public override void Serialize(Archive ar)
    {
        // The base fields come first, so a subclass that adds fields must append them after its
        // own.
        base.Serialize(ar);
        ar.SerializeExFloat(ref nominalDiameter);
        ar.SerializeExFloat(ref crossSectionArea);
        ar.SerializeExFloat(ref barLength);
        ar.Serialize(ref predefinedType);
        ar.Serialize(ref barSurface);
    }
}
// ENTITY
// IfcReinforcingBarType
/// <summary>
/// Declaration of the type information of a steel bar that is intended to be used as a reinforcement within concrete.
/// </summary>
/// <remarks>
/// This entity is used to define the type information and commonly shared attribute values associated with an occurrence of <see cref="IfcReinforcingBar"/>.
/// NOTE: The number of <see cref="IfcReinforcingBarType"/> instances will be limited, and will only be needed in case an extensive list of characteristics and common values is required for establishment of a reinforcement schedule.
/// Definition from IAI: A steel bar specifically for use within reinforced cocrete. It is embedded into a concrete element by virtue of its shape or surface deformations.
/// </remarks>
[ApexResource(ClassID.IfcReinforcingBarType4)]
public class IfcReinforcingBarType : IfcReinforcingElementType,IStructuralElementsDomain
{
    public const string TypeName="IFCREINFORCINGBARTYPE";

    /// <summary>
    /// Non-nullable here, unlike on the occurrence entity: the type entity always has a predefined
    /// type.
    /// </summary>
    private sbyte predefinedType;
    [ApexResource(350)]
    public IfcReinforcingBarTypeEnum PredefinedType { get { return (IfcReinforcingBarTypeEnum)predefinedType;  } }
    private double? nominalDiameter;
    [ApexResource(351)]
    public double? NominalDiameter { get { return nominalDiameter;  } }
    private double? crossSectionArea;
    [ApexResource(352)]
    public double? CrossSectionArea { get { return crossSectionArea;  } }
    private double? barLength;
    [ApexResource(353)]
    public double? BarLength { get { return barLength;  } }
    private sbyte? barSurface;
    [ApexResource(354)]
    public IfcReinforcingBarSurfaceEnum? BarSurface { get { return (IfcReinforcingBarSurfaceEnum?)barSurface;  } }
    private string bendingShapeCode;
    [ApexResource(355)]
    public string BendingShapeCode { get { return bendingShapeCode;  } }
    /// <summary>
    /// Bending parameters live as child nodes and are looked up on each access, not stored in a
    /// field, so they are never written by Serialize.
    /// </summary>
    [ApexResource(356)]
    public IfcBendingParameterSelect[] BendingParameters { get { return this.GetOptionalChilds<IfcBendingParameterSelect>();  } }

	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		base.AssignAttributes(parent,context,false);

		// GetEnum is the required form, paired with the non-nullable field above.
		predefinedType = this.GetEnum<IfcReinforcingBarTypeEnum>(9);
		nominalDiameter = this.GetOptionalDouble(10);
		crossSectionArea = this.GetOptionalDouble(11);
		barLength = this.GetOptionalDouble(12);
		barSurface = this.GetOptionalEnum<IfcReinforcingBarSurfaceEnum>(13);
		// A missing shape code becomes an empty string, not null, so readers need not check it for
		// null.
		bendingShapeCode = this.GetOptionalValue(14,"");
        // Index 15 is handed to the child assignment with the caller's compress flag, so the
        // bending parameters are built as sub-nodes before this node compresses.
        this.AssignAttributes<IfcBendingParameterSelect>(15,context,compress);
		if(compress) this.CompressSubNodes();
	}

    public override void Serialize(Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize(ref predefinedType);
        ar.SerializeExFloat(ref nominalDiameter);
        ar.SerializeExFloat(ref crossSectionArea);
        ar.SerializeExFloat(ref barLength);
        ar.Serialize(ref barSurface);
        ar.Serialize(ref bendingShapeCode);
    }
}
// ENTITY
// IfcReinforcingMesh
/// <summary>
/// Regular pattern of steel bars that are not specifically tied together as a cage or reinforcing bar within a concrete element.
/// </summary>
/// <remarks>
/// The reinforcing steel bars are arranged longitudinally in two independently spaced directions, each perpendicular to each other and fused at all intersecting points. The same steel bar diameter is used in both longitudinal directions. The attribute <see cref="IfcReinforcingBar.NominalDiameter"/> indicates the nominal diameter of the steel bars to be used. Because of planarity of the elements, the attribute <see cref="IfcReinforcingBar.Representation"/> is of using the base geometric context without Axis or Body sub contexts.
/// Definition from IAI: Regular pattern of steel bars that are not specifically tied together as a cage or reinforcing bars within a concrete element.
/// </remarks>
[ApexResource(ClassID.IfcReinforcingMesh4)]
public class IfcReinforcingMesh : IfcReinforcingElement,IStructuralElementsDomain
{
    /// <summary>
    /// Like the bar, the mesh keeps its own attributes from index 9 on, after the base element's.
    /// </summary>
    public const string TypeName="IFCREINFORCINGMESH";

    private double? meshLength;
    [ApexResource(360)]
    public double? MeshLength { get { return meshLength;  } }
    private double? meshWidth;
    [ApexResource(361)]
    public double? MeshWidth { get { return meshWidth;  } }
    private double? longitudinalBarNominalDiameter;
    [ApexResource(362)]
    public double? LongitudinalBarNominalDiameter { get { return longitudinalBarNominalDiameter;  } }
    private double? transverseBarNominalDiameter;
    [ApexResource(363)]
    public double? TransverseBarNominalDiameter { get { return transverseBarNominalDiameter;  } }
    private double? longitudinalBarCrossSectionArea;
    [ApexResource(364)]
    public double? LongitudinalBarCrossSectionArea { get { return longitudinalBarCrossSectionArea;  } }
    private double? transverseBarCrossSectionArea;
    [ApexResource(365)]
    public double? TransverseBarCrossSectionArea { get { return transverseBarCrossSectionArea;  } }
    private double? longitudinalBarSpacing;
    [ApexResource(366)]
    public double? LongitudinalBarSpacing { get { return longitudinalBarSpacing;  } }
    private double? transverseBarSpacing;
    [ApexResource(367)]
    public double? TransverseBarSpacing { get { return transverseBarSpacing;  } }
    private sbyte? predefinedType;
    [ApexResource(368)]
    public IfcReinforcingMeshTypeEnum? PredefinedType { get { return (IfcReinforcingMeshTypeEnum?)predefinedType;  } }

	/// <summary>
	/// Reads nine optional attributes, indexes 9 to 17, in the same order that Serialize writes
	/// them.
	/// </summary>
	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		base.AssignAttributes(parent,context,false);

		meshLength = this.GetOptionalDouble(9);
		meshWidth = this.GetOptionalDouble(10);
		longitudinalBarNominalDiameter = this.GetOptionalDouble(11);
		transverseBarNominalDiameter = this.GetOptionalDouble(12);
		longitudinalBarCrossSectionArea = this.GetOptionalDouble(13);
		transverseBarCrossSectionArea = this.GetOptionalDouble(14);
		longitudinalBarSpacing = this.GetOptionalDouble(15);
		transverseBarSpacing = this.GetOptionalDouble(16);
		predefinedType = this.GetOptionalEnum<IfcReinforcingMeshTypeEnum>(17);
		if(compress) this.CompressSubNodes();
	}

    public override void Serialize(Archive ar)
    {
        base.Serialize(ar);
        ar.SerializeExFloat(ref meshLength);
        ar.SerializeExFloat(ref meshWidth);
        ar.SerializeExFloat(ref longitudinalBarNominalDiameter);
        ar.SerializeExFloat(ref transverseBarNominalDiameter);
        ar.SerializeExFloat(ref longitudinalBarCrossSectionArea);
        ar.SerializeExFloat(ref transverseBarCrossSectionArea);
        ar.SerializeExFloat(ref longitudinalBarSpacing);
        ar.SerializeExFloat(ref transverseBarSpacing);
        ar.Serialize(ref predefinedType);
    }
}
// ENTITY
// IfcReinforcingMeshType
/// <summary>
/// Declaration of the type information of the steel bar mesh, also called grid, that is intended to be used as a reinforcement within concrete.
/// </summary>
/// <remarks>
/// This entity is used to define the type information and commonly shared attribute values associated with an occurrence of <see cref="IfcReinforcingMesh"/>.
/// NOTE: The number of <see cref="IfcReinforcingMeshType"/> instances will be limited, and will only be needed in case an extensive list of characteristics and common values is required for establishment of a reinforcement schedule.
/// Definition from IAI: Regular pattern of steel bars that are not specifically tied together as a cage or reinforcing bars within a concrete element.
/// </remarks>
[ApexResource(ClassID.IfcReinforcingMeshType4)]
public class IfcReinforcingMeshType : IfcReinforcingElementType,IStructuralElementsDomain
{
    /// <summary>
    /// The mesh type reads a required enum at 9, eight optional doubles at 10 to 17, the shape code
    /// at 18 and the bending parameters at 19.
    /// </summary>
    public const string TypeName="IFCREINFORCINGMESHTYPE";

    private sbyte predefinedType;
    [ApexResource(350)]
    public IfcReinforcingMeshTypeEnum PredefinedType { get { return (IfcReinforcingMeshTypeEnum)predefinedType;  } }
    private double? meshLength;
    [ApexResource(351)]
    public double? MeshLength { get { return meshLength;  } }
    private double? meshWidth;
    [ApexResource(352)]
    public double? MeshWidth { get { return meshWidth;  } }
    private double? longitudinalBarNominalDiameter;
    [ApexResource(353)]
    public double? LongitudinalBarNominalDiameter { get { return longitudinalBarNominalDiameter;  } }
    private double? transverseBarNominalDiameter;
    [ApexResource(354)]
    public double? TransverseBarNominalDiameter { get { return transverseBarNominalDiameter;  } }
    private double? longitudinalBarCrossSectionArea;
    [ApexResource(355)]
    public double? LongitudinalBarCrossSectionArea { get { return longitudinalBarCrossSectionArea;  } }
    private double? transverseBarCrossSectionArea;
    [ApexResource(356)]
    public double? TransverseBarCrossSectionArea { get { return transverseBarCrossSectionArea;  } }
    private double? longitudinalBarSpacing;
    [ApexResource(357)]
    public double? LongitudinalBarSpacing { get { return longitudinalBarSpacing;  } }
    private double? transverseBarSpacing;
    [ApexResource(358)]
    public double? TransverseBarSpacing { get { return transverseBarSpacing;  } }
    private string bendingShapeCode;
    [ApexResource(359)]
    public string BendingShapeCode { get { return bendingShapeCode;  } }
    /// <summary>
    /// As on the bar type, the bending parameters are computed from the child nodes and left out of
    /// the archive.
    /// </summary>
    [ApexResource(360)]
    public IfcBendingParameterSelect[] BendingParameters { get { return this.GetOptionalChilds<IfcBendingParameterSelect>();  } }

	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		base.AssignAttributes(parent,context,false);

		// Required predefined type, read before the optional dimensions to keep the index order.
		predefinedType = this.GetEnum<IfcReinforcingMeshTypeEnum>(9);
		meshLength = this.GetOptionalDouble(10);
		meshWidth = this.GetOptionalDouble(11);
		longitudinalBarNominalDiameter = this.GetOptionalDouble(12);
		transverseBarNominalDiameter = this.GetOptionalDouble(13);
		longitudinalBarCrossSectionArea = this.GetOptionalDouble(14);
		transverseBarCrossSectionArea = this.GetOptionalDouble(15);
		longitudinalBarSpacing = this.GetOptionalDouble(16);
		transverseBarSpacing = this.GetOptionalDouble(17);
		// A missing value yields an empty string, so the archive never sees a null here.
		bendingShapeCode = this.GetOptionalValue(18,"");
        this.AssignAttributes<IfcBendingParameterSelect>(19,context,compress);
		if(compress) this.CompressSubNodes();
	}

    /// <summary>
    /// Write order is the enum, the eight doubles, then the shape code; a reader must follow the
    /// same order.
    /// </summary>
    public override void Serialize(Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize(ref predefinedType);
        ar.SerializeExFloat(ref meshLength);
        ar.SerializeExFloat(ref meshWidth);
        ar.SerializeExFloat(ref longitudinalBarNominalDiameter);
        ar.SerializeExFloat(ref transverseBarNominalDiameter);
        ar.SerializeExFloat(ref longitudinalBarCrossSectionArea);
        ar.SerializeExFloat(ref transverseBarCrossSectionArea);
        ar.SerializeExFloat(ref longitudinalBarSpacing);
        ar.SerializeExFloat(ref transverseBarSpacing);
        ar.Serialize(ref bendingShapeCode);
    }
}
// ENTITY
// IfcRelConnectsWithEccentricity
/// <summary>
/// Structural connection where at least one of the connected structural members or the structural curve connection has an eccentricity represented by physically different locations.
/// </summary>
/// <remarks>
/// The connection as realized between physically separated objects is indicated by this class as the connection constraint directly. It is represented by a simple structural connection, defining the joint referenced by two points in which the connection may be placed.
/// EXAMPLE Connection of two columns with an offset as defined by the two coordinate pairs (X, Y and X, Y respectively)
/// Definition from IAI: Structural connection where the connected structural member(s) has/have eccentricities represented by physically different locations.
/// </remarks>
[ApexResource(ClassID.IfcRelConnectsWithEccentricity4)]
public class IfcRelConnectsWithEccentricity : IfcRelConnectsStructuralMember
{
    public const string TypeName="IFCRELCONNECTSWITHECCENTRICITY";

    /// <summary>
    /// The connection constraint is found among the child nodes on each access, so it adds no field
    /// of its own to the archive.
    /// </summary>
    [ApexResource(330)]
    public IfcConnectionGeometry ConnectionConstraint { get { return this.GetChild<IfcConnectionGeometry>();  } }

	/// <summary>
	/// Adds no stored attributes; it only keeps the compression order of the base pattern.
	/// </summary>
	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		base.AssignAttributes(parent,context,false);

		if(compress) this.CompressSubNodes();
	}

    /// <summary>
    /// Nothing beyond the base is stored, so the archive layout equals that of the base class.
    /// </summary>
    public override void Serialize(Archive ar) { base.Serialize(ar); }
}
// ENTITY
// IfcStructuralCurveMemberVarying
/// <summary>
/// Member for distributing loads that can vary in terms of cross section, eccentricity and orientation over its length.
/// </summary>
/// <remarks>
/// The varying member subtype allows assigning a variable cross-section and a variable local axis system to beam or column type elements. The representation of those elements could be made with a combination of special <see cref="IfcConnectedFaceSet"/> and <see cref="IfcSweptDiscSolid"/>.
/// Definition from IAI: Member for distributing loads that can vary in terms of cross-section, eccentricity and orientation over their length.
/// </remarks>
[ApexResource(ClassID.IfcStructuralCurveMemberVarying4)]
public class IfcStructuralCurveMemberVarying : IfcStructuralCurveMember,IStructuralAnalysisDomain
{
    public const string TypeName="IFCSTRUCTURALCURVEMEMBERVARYING";

	/// <summary>
	/// No own attributes; the override exists only so that compression follows the base assignment.
	/// </summary>
	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		base.AssignAttributes(parent,context,false);

		if(compress) this.CompressSubNodes();
	}
}
// ENTITY
// IfcStructuralLinearAction
/// <summary>
/// Action representing structure, for which at least one cross-sectional dimension is significantly smaller than the other dimension.
/// </summary>
/// <remarks>
/// Definition from IAI: Model for action applied to curve members (only one dimension known).
/// </remarks>
[ApexResource(ClassID.IfcStructuralLinearAction4)]
public class IfcStructuralLinearAction : IfcStructuralCurveAction,IStructuralAnalysisDomain
{
    public const string TypeName="IFCSTRUCTURALLINEARACTION";

	/// <summary>
	/// No own attributes; the base reads everything, and compression runs after it.
	/// </summary>
	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		base.AssignAttributes(parent,context,false);

		if(compress) this.CompressSubNodes();
	}
}
// ENTITY
// IfcStructuralPlanarAction
/// <summary>
/// Action applied on a structure, for which one cross-sectional dimension is significantly smaller than the other cross-sectional dimensions.
/// </summary>
/// <remarks>
/// Definition from IAI: Planar action acting on a structure.
/// </remarks>
[ApexResource(ClassID.IfcStructuralPlanarAction4)]
public class IfcStructuralPlanarAction : IfcStructuralSurfaceAction,IStructuralAnalysisDomain
{
    public const string TypeName="IFCSTRUCTURALPLANARACTION";

	/// <summary>
	/// No own attributes; the base reads everything, and compression runs after it.
	/// </summary>
	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		base.AssignAttributes(parent,context,false);

		if(compress) this.CompressSubNodes();
	}
}
// ENTITY
// IfcStructuralSurfaceMemberVarying
/// <summary>
/// Member for distributing loads that can vary in terms of thickness and orientation over its surface.
/// </summary>
/// <remarks>
/// The varying subtype allows to assign a variable thickness and a variable local axis system to a slab or wall type element. The representation of those elements could be made with the usage of a <see cref="IfcFaceBasedSurfaceModel"/>.
/// Definition from IAI: Member for distributing loads that can vary in terms of thickness and orientation over its surface.
/// </remarks>
[ApexResource(ClassID.IfcStructuralSurfaceMemberVarying4)]
public class IfcStructuralSurfaceMemberVarying : IfcStructuralSurfaceMember,IStructuralAnalysisDomain
{
    public const string TypeName="IFCSTRUCTURALSURFACEMEMBERVARYING";

	/// <summary>
	/// No own attributes; the base reads everything, and compression runs after it.
	/// </summary>
	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		base.AssignAttributes(parent,context,false);

		if(compress) this.CompressSubNodes();
	}
}
// ENTITY
// IfcTendon
/// <summary>
/// Declaration of a separately identified long and slender element of steel or glass fiber composite (GFC), used within reinforced concrete for applying a tension to the concrete in its environment.
/// </summary>
/// <remarks>
/// Tendons are used to introduce a controlled means of tensile stresses within a reinforced concrete member. The main feature of the tendon, comparing with <see cref="IfcReinforcingBar"/> is that the tendons are represented propertywise as an assembly of individual strands. The individual strands in an tendon are dimensioned with a nominal diameter and a cross-sectional area. The strength of an individual tendon can support a certain tension force, which could be used for establishing the necessary number of tendons within a concrete member. The tendon itself is a physical element and planned to be placed within a concrete sheath passing through the surrounding concrete environment, which might require to be corrugated. The tendon is stressed itself by two anchors - one in the beginning and one at the end of tendon. The stress transfer into concrete is also calculated using the following tendon specific parameters: initial coefficient of friction between tendon and sheath in concrete, and the expected friction loss due to slippage of tendons within the concrete sheath.
/// Definition from IAI: Separately identified long and slender element of steel or glass fiber composite (GFC), used within reinforced concrete for applying a tension to the concrete in its environment.
/// </remarks>
[ApexResource(ClassID.IfcTendon4)]
public class IfcTendon : IfcReinforcingElement,IStructuralElementsDomain
{
    public const string TypeName="IFCTENDON";

    /// <summary>
    /// For the tendon the predefined type is the first own attribute, at index 9, so it also comes
    /// first in the archive.
    /// </summary>
    private sbyte? predefinedType;
    [ApexResource(360)]
    public IfcTendonTypeEnum? PredefinedType { get { return (IfcTendonTypeEnum?)predefinedType;  } }
    private double? nominalDiameter;
    [ApexResource(361)]
    public double? NominalDiameter { get { return nominalDiameter;  } }
    private double? crossSectionArea;
    [ApexResource(362)]
    public double? CrossSectionArea { get { return crossSectionArea;  } }
    private double? tensionForce;
    [ApexResource(363)]
    public double? TensionForce { get { return tensionForce;  } }
    private double? preStress;
    [ApexResource(364)]
    public double? PreStress { get { return preStress;  } }
    private double? frictionCoefficient;
    [ApexResource(365)]
    public double? FrictionCoefficient { get { return frictionCoefficient;  } }
    private double? anchorageSlip;
    [ApexResource(366)]
    public double? AnchorageSlip { get { return anchorageSlip;  } }
    private double? minCurvatureRadius;
    [ApexResource(367)]
    public double? MinCurvatureRadius { get { return minCurvatureRadius;  } }

	/// <summary>
	/// Reads one optional enum and seven optional doubles from indexes 9 to 16; any unset value
	/// stays null.
	/// </summary>
	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		base.AssignAttributes(parent,context,false);

		predefinedType = this.GetOptionalEnum<IfcTendonTypeEnum>(9);
		nominalDiameter = this.GetOptionalDouble(10);
		crossSectionArea = this.GetOptionalDouble(11);
		tensionForce = this.GetOptionalDouble(12);
		preStress = this.GetOptionalDouble(13);
		frictionCoefficient = this.GetOptionalDouble(14);
		anchorageSlip = this.GetOptionalDouble(15);
		minCurvatureRadius = this.GetOptionalDouble(16);
		if(compress) this.CompressSubNodes();
	}

    /// <summary>
    /// Same order as the reading above: the enum first, then the doubles in index order.
    /// </summary>
    public override void Serialize(Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize(ref predefinedType);
        ar.SerializeExFloat(ref nominalDiameter);
        ar.SerializeExFloat(ref crossSectionArea);
        ar.SerializeExFloat(ref tensionForce);
        ar.SerializeExFloat(ref preStress);
        ar.SerializeExFloat(ref frictionCoefficient);
        ar.SerializeExFloat(ref anchorageSlip);
        ar.SerializeExFloat(ref minCurvatureRadius);
    }
}
// ENTITY
// IfcTendonAnchor
/// <summary>
/// Declaration of one end of a tendon (<see cref="IfcTendon"/>) attachment at a specific location within a reinforced concrete element.
/// </summary>
/// <remarks>
/// Tendons are anchored on both ends by <see cref="IfcTendonAnchor"/>, which are distinguished by their installation location, either at the start or end of a <see cref="IfcTendon"/>.
/// </remarks>
[ApexResource(ClassID.IfcTendonAnchor4)]
public class IfcTendonAnchor : IfcReinforcingElement,IStructuralElementsDomain
{
    public const string TypeName="IFCTENDONANCHOR";

    private sbyte? predefinedType;
    [ApexResource(360)]
    public IfcTendonAnchorTypeEnum? PredefinedType { get { return (IfcTendonAnchorTypeEnum?)predefinedType;  } }

	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		base.AssignAttributes(parent,context,false);

		// Optional, so an anchor with no type stays null and is archived as a null sbyte.
		predefinedType = this.GetOptionalEnum<IfcTendonAnchorTypeEnum>(9);
		if(compress) this.CompressSubNodes();
	}

    public override void Serialize(Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize(ref predefinedType);
    }
}
// ENTITY
// IfcTendonAnchorType
/// <summary>
/// Declaration of the type information of a tendon anchor that is intended to be attached to a tendon, and is used as a reinforcement within concrete.
/// </summary>
/// <remarks>
/// This entity is used to define the type information and commonly shared attribute values associated with an occurrence of <see cref="IfcTendonAnchor"/>.
/// NOTE: The number of <see cref="IfcTendonAnchorType"/> instances will be limited, and will only be needed in case an extensive list of characteristics and common values is required for establishment of a reinforcement schedule.
/// </remarks>
[ApexResource(ClassID.IfcTendonAnchorType4)]
public class IfcTendonAnchorType : IfcReinforcingElementType,IStructuralElementsDomain
{
    public const string TypeName="IFCTENDONANCHORTYPE";

    /// <summary>
    /// The type entity always has a predefined type, so this field is not nullable.
    /// </summary>
    private sbyte predefinedType;
    [ApexResource(350)]
    public IfcTendonAnchorTypeEnum PredefinedType { get { return (IfcTendonAnchorTypeEnum)predefinedType;  } }

	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		base.AssignAttributes(parent,context,false);

		// Required enum at index 9, the first attribute after the base element type.
		predefinedType = this.GetEnum<IfcTendonAnchorTypeEnum>(9);
		if(compress) this.CompressSubNodes();
	}

    public override void Serialize(Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize(ref predefinedType);
    }
}
// ENTITY
// IfcTendonType
/// <summary>
/// Declaration of the type information of a tendon that is intended to be anchored at its both ends, and is used as a reinforcement within reinforced concrete.
/// </summary>
/// <remarks>
/// This entity is used to define the type information and commonly shared attribute values associated with an occurrence of <see cref="IfcTendon"/>.
/// NOTE: The number of <see cref="IfcTendonType"/> instances will be limited, and will only be needed in case an extensive list of characteristics and common values is required for establishment of a reinforcement schedule.
/// </remarks>
[ApexResource(ClassID.IfcTendonType4)]
public class IfcTendonType : IfcReinforcingElementType,IStructuralElementsDomain
{
    public const string TypeName="IFCTENDONTYPE";

    private sbyte predefinedType;
    [ApexResource(350)]
    public IfcTendonTypeEnum PredefinedType { get { return (IfcTendonTypeEnum)predefinedType;  } }
    private double? nominalDiameter;
    [ApexResource(351)]
    public double? NominalDiameter { get { return nominalDiameter;  } }
    private double? crossSectionArea;
    [ApexResource(352)]
    public double? CrossSectionArea { get { return crossSectionArea;  } }
    private double? sheathDiameter;
    [ApexResource(353)]
    public double? SheathDiameter { get { return sheathDiameter;  } }

	public override void AssignAttributes(IfcNode parent,AssignContext context,bool compress)
	{
		base.AssignAttributes(parent,context,false);

		// Required type at index 9, then the optional nominal diameter, cross-section area and
		// sheath diameter at 10 to 12.
		predefinedType = this.GetEnum<IfcTendonTypeEnum>(9);
		nominalDiameter = this.GetOptionalDouble(10);
		crossSectionArea = this.GetOptionalDouble(11);
		sheathDiameter = this.GetOptionalDouble(12);
		if(compress) this.CompressSubNodes();
	}

    /// <summary>
    /// Archive order is the enum, diameter, area, then sheath diameter, matching the reading order.
    /// </summary>
    public override void Serialize(Archive ar)
    {
        base.Serialize(ar);
        ar.Serialize(ref predefinedType);
        ar.SerializeExFloat(ref nominalDiameter);
        ar.SerializeExFloat(ref crossSectionArea);
        ar.SerializeExFloat(ref sheathDiameter);
    }
}
}

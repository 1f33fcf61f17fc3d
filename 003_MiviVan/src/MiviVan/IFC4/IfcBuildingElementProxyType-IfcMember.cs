/*
 * Defines IFC4 entity classes for building elements and their type objects, a storey, distribution
 * elements and feature elements, each tagged with a ClassID through ApexResource. Loading runs
 * through AssignAttributes: each override first lets the base class read the inherited attribute
 * positions, then reads its own attributes by position from the node, and only then compresses
 * sub-nodes if the caller asked for it. Serialize has the same shape, giving the inherited fields
 * to the base before passing its own fields to the archive in declaration order. Public properties
 * are read-only views over private fields, and enumerations are stored as sbyte and cast back on
 * each access.
 */
using Apex;
using MiviVan.IFC4;
using System.Linq;
using System.Windows;
namespace MiviVan.IFC4
{
    /// <summary>
    /// Declares no members of its own; it only extends IIfcFeatureElement and is implemented by
    /// IfcFeatureElementSubtraction further down.
    /// </summary>
    public interface IIfcFeatureElementSubtraction : IIfcFeatureElement { }

    /// <summary>
    /// Type object for proxy elements. Like the other type classes here, it reads a required
    /// PredefinedType from position 9 with GetEnum, one position later than the position 8 used by
    /// the element occurrence classes, because positions before it are read by
    /// IfcBuildingElementType.
    /// </summary>
    [ApexResource(ClassID.IfcBuildingElementProxyType4)]
    public class IfcBuildingElementProxyType : IfcBuildingElementType, IBuildingElementsDomain
    {
        /// <summary>
        /// Upper-case entity keyword in the form IFC STEP files use. It is a const, so it can be
        /// compared without an instance.
        /// </summary>
        public const string TypeName = "IFCBUILDINGELEMENTPROXYTYPE";

        /*9, 350*/ private sbyte predefinedType;
        [ApexResource(350)] public IfcBuildingElementProxyTypeEnum PredefinedType { get { return (IfcBuildingElementProxyTypeEnum)predefinedType; } }

        /// <summary>
        /// This override passes false to the base, so the inherited readers do not compress before
        /// position 9 is read here. CompressSubNodes then runs once, as the last step, and only
        /// when compress is true.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // The attribute is required, so the field is a plain sbyte and takes whatever GetEnum
            // returns. Until this runs, the field holds 0.
            predefinedType = GetEnum<IfcBuildingElementProxyTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }

        /// <summary>
        /// Base data goes first, then predefinedType. The call order fixes where each field sits in
        /// the archive after the base data, so inserting or reordering a call moves every later
        /// field. The field is passed by ref so that the archive call can assign it.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// IfcBuildingStorey is a decomposition concept that denotes a single floor within a particular building. It is assigned a building coordinate (commonly the distance of the floor above the base level of a building), for which the alphanumeric notations could be '3rd floor,' 'Level 3,' 'Grundriss OG 2,' a number '3', or even a negative number or a letter such as the '-1' or 'B' for a basement). NOTE: The BaseQuantity Height represents the clear height of the storey and not the height difference between this storey and the next one.
    /// </summary>
    [ApexResource(ClassID.IfcBuildingStorey4)]
    public class IfcBuildingStorey : IfcFacilityPart, IIfcBuildingStorey
    {
        /// <summary>
        /// The storey adds a single attribute of its own, the optional elevation at position 9, on
        /// top of what IfcFacilityPart reads.
        /// </summary>
        public const string TypeName = "IFCBUILDINGSTOREY";

        /*9, 360*/ private double? elevation;
        /// <summary>
        /// Held as double? so the property can report no elevation as null instead of a number.
        /// </summary>
        [ApexResource(360)] public double? Elevation { get { return elevation; } } // IfcElevationMeasure

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Read after the base call, so the positions before 9 have already been handled by
            // IfcFacilityPart.
            elevation = GetOptionalDouble(this, 9);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // In this file every nullable double goes through SerializeExFloat rather than
            // Serialize. The door sizes and fastener lengths below follow the same rule, and a new
            // double? field should match it.
            ar.SerializeExFloat(ref elevation);
        }

        /// <summary>
        /// Adds nothing to base rendering; the override only forwards the context.
        /// </summary>
        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }

    /// <summary>
    /// NOTE Chimneys and chimney stacks are special building elements. For geometric representation forms see the description at IfcProductDefinitionShape.The PredefinedType for IfcChimney supports only the generic elements set. Other predefined types may be addded in later versions
    /// </summary>
    [ApexResource(ClassID.IfcChimney4)]
    public class IfcChimney : IfcBuildingElement, IBuildingElementsDomain
    {
        /// <summary>
        /// Occurrence class for chimneys. Its type-level counterpart IfcChimneyType shares
        /// IfcChimneyTypeEnum but reads it as required.
        /// </summary>
        public const string TypeName = "IFCCHIMNEY";

        /*8, 350*/ private sbyte? predefinedType;
        /// <summary>
        /// Occurrence classes hold PredefinedType as sbyte? and check HasValue before casting. A
        /// field holding 1 yields (IfcChimneyTypeEnum)1, and a field with no value yields null.
        /// </summary>
        [ApexResource(350)] public IfcChimneyTypeEnum? PredefinedType { get { var at = predefinedType; return at.HasValue ? (IfcChimneyTypeEnum?)at : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Optional reader at position 8, the first position after those read by
            // IfcBuildingElement in these occurrence classes.
            predefinedType = GetOptionalEnum<IfcChimneyTypeEnum>(this, 8);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The nullable sbyte is passed to the same Serialize name as the plain sbyte fields,
            // so an overload taking ref sbyte? handles it.
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// Here PredefinedType is required, so the field is a plain sbyte that stays 0 until
    /// AssignAttributes or Serialize assigns it.
    /// </summary>
    [ApexResource(ClassID.IfcChimneyType4)]
    public class IfcChimneyType : IfcBuildingElementType, IBuildingElementsDomain
    {
        public const string TypeName = "IFCCHIMNEYTYPE";

        /*9, 350*/ private sbyte predefinedType;
        [ApexResource(350)] public IfcChimneyTypeEnum PredefinedType { get { return (IfcChimneyTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Position 9 rather than the occurrence's 8, since the type base class reads one more
            // inherited position.
            predefinedType = GetEnum<IfcChimneyTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// Column occurrence with the same layout as IfcChimney: one optional enum at position 8,
    /// resource id 350.
    /// </summary>
    [ApexResource(ClassID.IfcColumn4)]
    public class IfcColumn : IfcBuildingElement, IBuildingElementsDomain
    {
        public const string TypeName = "IFCCOLUMN";

        /*8, 350*/ private sbyte? predefinedType;
        /// <summary>
        /// Returns null when no predefined type was read; otherwise the stored byte is cast. For
        /// example, 3 becomes (IfcColumnTypeEnum)3.
        /// </summary>
        [ApexResource(350)] public IfcColumnTypeEnum? PredefinedType { get { var at = predefinedType; return at.HasValue ? (IfcColumnTypeEnum?)at : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetOptionalEnum<IfcColumnTypeEnum>(this, 8);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// Column type object: required enum at position 9, serialized as one sbyte after the base
    /// data.
    /// </summary>
    [ApexResource(ClassID.IfcColumnType4)]
    public class IfcColumnType : IfcBuildingElementType, IBuildingElementsDomain
    {
        public const string TypeName = "IFCCOLUMNTYPE";

        /*9, 350*/ private sbyte predefinedType;
        [ApexResource(350)] public IfcColumnTypeEnum PredefinedType { get { return (IfcColumnTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcColumnTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// An IfcCovering is a building construction element typically used to provide a finishing layer over an internal or external construction. Common instances are flooring, roof coverings or external cladding. &#xA;An IfcCovering often makes a significant contribution to the thermal or acoustic insulation performance of a construction.
    /// </summary>
    [ApexResource(ClassID.IfcCovering4)]
    public class IfcCovering : IfcBuildingElement, IBuildingElementsDomain
    {
        /// <summary>
        /// Covering occurrence: an optional IfcCoveringTypeEnum at position 8 is its only attribute
        /// of its own.
        /// </summary>
        public const string TypeName = "IFCCOVERING";

        /*8, 350*/ private sbyte? predefinedType;
        [ApexResource(350)] public IfcCoveringTypeEnum? PredefinedType { get { var at = predefinedType; return at.HasValue ? (IfcCoveringTypeEnum?)at : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetOptionalEnum<IfcCoveringTypeEnum>(this, 8);
            // Compression stays after the read at position 8, so all attribute reads in the chain
            // finish before CompressSubNodes runs.
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// Covering type object; its enum is required and stored without a null state.
    /// </summary>
    [ApexResource(ClassID.IfcCoveringType4)]
    public class IfcCoveringType : IfcBuildingElementType, IBuildingElementsDomain
    {
        public const string TypeName = "IFCCOVERINGTYPE";

        /*9, 350*/ private sbyte predefinedType;
        [ApexResource(350)] public IfcCoveringTypeEnum PredefinedType { get { return (IfcCoveringTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcCoveringTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// Curtain wall occurrence with one optional enum at position 8 and no other attributes of its
    /// own.
    /// </summary>
    [ApexResource(ClassID.IfcCurtainWall4)]
    public class IfcCurtainWall : IfcBuildingElement, IBuildingElementsDomain
    {
        public const string TypeName = "IFCCURTAINWALL";

        /*8, 350*/ private sbyte? predefinedType;
        [ApexResource(350)] public IfcCurtainWallTypeEnum? PredefinedType { get { var at = predefinedType; return at.HasValue ? (IfcCurtainWallTypeEnum?)at : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetOptionalEnum<IfcCurtainWallTypeEnum>(this, 8);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// Curtain wall type object; the same enum type as the occurrence, but read as required from
    /// position 9.
    /// </summary>
    [ApexResource(ClassID.IfcCurtainWallType4)]
    public class IfcCurtainWallType : IfcBuildingElementType, IBuildingElementsDomain
    {
        public const string TypeName = "IFCCURTAINWALLTYPE";

        /*9, 350*/ private sbyte predefinedType;
        [ApexResource(350)] public IfcCurtainWallTypeEnum PredefinedType { get { return (IfcCurtainWallTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcCurtainWallTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// An IfcDiscreteAccessory is a building component that may be used to augment the capability of another building construct or element, such as a seal within a fire rated door or grip within a handrail.
    /// </summary>
    [ApexResource(ClassID.IfcDiscreteAccessory4)]
    public class IfcDiscreteAccessory : IfcElementComponent, IBuildingComponentsDomain
    {
        /// <summary>
        /// Derives from IfcElementComponent and implements IBuildingComponentsDomain, unlike the
        /// building elements above, which implement IBuildingElementsDomain. Its own attribute
        /// layout is still a single optional enum at position 8.
        /// </summary>
        public const string TypeName = "IFCDISCRETEACCESSORY";

        /*8, 350*/ private sbyte? predefinedType;
        [ApexResource(350)] public IfcDiscreteAccessoryTypeEnum? PredefinedType { get { var at = predefinedType; return at.HasValue ? (IfcDiscreteAccessoryTypeEnum?)at : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetOptionalEnum<IfcDiscreteAccessoryTypeEnum>(this, 8);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// Component type counterpart built on IfcElementComponentType, with a required enum at
    /// position 9.
    /// </summary>
    [ApexResource(ClassID.IfcDiscreteAccessoryType4)]
    public class IfcDiscreteAccessoryType : IfcElementComponentType, IBuildingComponentsDomain
    {
        public const string TypeName = "IFCDISCRETEACCESSORYTYPE";

        /*9, 350*/ private sbyte predefinedType;
        [ApexResource(350)] public IfcDiscreteAccessoryTypeEnum PredefinedType { get { return (IfcDiscreteAccessoryTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcDiscreteAccessoryTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// IfcDistributionCircuits are a special form of the systems that consist of IfcDistributionControlElements and IfcDistributionFlowElements connected by the relationship IfcRelAssignsToGroup flow to group them as a system. &#xA;In case of a circuit the elements are connected with their ports by the relationship IfcRelConnectsPorts.
    /// </summary>
    [ApexResource(ClassID.IfcDistributionCircuit4)]
    public class IfcDistributionCircuit : IfcDistributionSystem
    {
        /// <summary>
        /// Adds no attributes of its own, so there is no Serialize override and the archive layout
        /// is that of IfcDistributionSystem.
        /// </summary>
        public const string TypeName = "IFCDISTRIBUTIONCIRCUIT";

        /// <summary>
        /// Exists only so that compression follows the base reads at this concrete level; no
        /// position of its own is read.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress) CompressSubNodes(this);
        }
    }

    /// <summary>
    /// An IfcDistributionControlElement is a physical element that is used for the supervisory control over distribution systems. Examples are actuators and sensors.
    /// </summary>
    [ApexResource(ClassID.IfcDistributionControlElement4)]
    public class IfcDistributionControlElement : IfcDistributionElement
    {
        /// <summary>
        /// Concrete distribution control element with nothing beyond IfcDistributionElement's
        /// attributes, so nothing of its own is read or serialized.
        /// </summary>
        public const string TypeName = "IFCDISTRIBUTIONCONTROLELEMENT";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress) CompressSubNodes(this);
        }
    }

    /// <summary>
    /// Abstract type whose AssignAttributes passes false to the base and never acts on compress
    /// itself, so no compression happens at this level.
    /// </summary>
    public abstract class IfcDistributionControlElementType : IfcDistributionElementType
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
    }

    /// <summary>
    /// An IfcDistributionFlowElement is a physical element through which the medium that is distributed, flows inside a building. As such the element may require certain space for accessibility.
    /// </summary>
    [ApexResource(ClassID.IfcDistributionFlowElement4)]
    public class IfcDistributionFlowElement : IfcDistributionElement
    {
        /// <summary>
        /// Concrete flow element with no attributes of its own; AssignAttributes only orders the
        /// base read before the optional compression.
        /// </summary>
        public const string TypeName = "IFCDISTRIBUTIONFLOWELEMENT";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress) CompressSubNodes(this);
        }
    }

    /// <summary>
    /// Same pass-through as IfcDistributionControlElementType: it forwards with false and reads no
    /// positions of its own.
    /// </summary>
    public abstract class IfcDistributionFlowElementType : IfcDistributionElementType
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
    }

    /// <summary>
    /// An IfcDoor is an opening, vertical or inclined, which affords passage between one space and another or between the inside and the outside of the building. It may have a frame and a suitable lining, and be provided with a complete or partial infill that is moveable, affording openability of the passage.
    /// </summary>
    [ApexResource(ClassID.IfcDoor4)]
    public class IfcDoor : IfcBuildingElement, IBuildingElementsDomain
    {
        /// <summary>
        /// Door occurrence with five attributes of its own, more than any other class in this file.
        /// </summary>
        public const string TypeName = "IFCDOOR";

        /*8, 350*/ private double? overallHeight;
        /// <summary>
        /// Height at position 8 and width at 9 are both optional lengths. Storing them as double?
        /// lets a missing size be told apart from 0.
        /// </summary>
        [ApexResource(350)] public double? OverallHeight { get { return overallHeight; } } // IfcPositiveLengthMeasure

        /*9, 351*/ private double? overallWidth;
        [ApexResource(351)] public double? OverallWidth { get { return overallWidth; } } // IfcPositiveLengthMeasure

        /*10, 352*/ private sbyte? predefinedType;
        /// <summary>
        /// Both enums are optional on the occurrence, while IfcDoorType holds the same two as
        /// required plain sbytes.
        /// </summary>
        [ApexResource(352)] public IfcDoorTypeEnum? PredefinedType { get { var at = predefinedType; return at.HasValue ? (IfcDoorTypeEnum?)at : null; } }

        /*11, 353*/ private sbyte? operationType;
        [ApexResource(353)] public IfcDoorTypeOperationEnum? OperationType { get { var at = operationType; return at.HasValue ? (IfcDoorTypeOperationEnum?)at : null; } }

        /*12, 354*/ private string userDefinedOperationType;
        [ApexResource(354)] public string UserDefinedOperationType { get { return userDefinedOperationType; } } // IfcLabel

        /// <summary>
        /// Reads positions 8 to 12 in declaration order. The resource ids 350 to 354 on the
        /// properties follow the same order, one id per position.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            overallHeight = GetOptionalDouble(this, 8);
            overallWidth = GetOptionalDouble(this, 9);
            predefinedType = GetOptionalEnum<IfcDoorTypeEnum>(this, 10);
            operationType = GetOptionalEnum<IfcDoorTypeOperationEnum>(this, 11);
            userDefinedOperationType = GetOptionalValue(this, 12, "");
            if (compress) CompressSubNodes(this);
        }

        /// <summary>
        /// Write order matches the read order: two lengths through SerializeExFloat, two enum
        /// bytes, then the label string.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref overallHeight);
            ar.SerializeExFloat(ref overallWidth);
            ar.Serialize(ref predefinedType);
            ar.Serialize(ref operationType);
            ar.Serialize(ref userDefinedOperationType);
        }
    }

    [ApexResource(ClassID.IfcDoorType4)]
    public class IfcDoorType : IfcBuildingElementType, IBuildingElementsDomain
    {
        /// <summary>
        /// Door type object. Its positions start at 9, so its four attributes occupy 9 to 12 and
        /// carry resource ids 350 to 353.
        /// </summary>
        public const string TypeName = "IFCDOORTYPE";

        /*9, 350*/ private sbyte predefinedType;
        [ApexResource(350)] public IfcDoorTypeEnum PredefinedType { get { return (IfcDoorTypeEnum)predefinedType; } }

        /*10, 351*/ private sbyte operationType;
        /// <summary>
        /// Required, so OperationType always yields an enum value, which is 0 cast to
        /// IfcDoorTypeOperationEnum before anything is assigned.
        /// </summary>
        [ApexResource(351)] public IfcDoorTypeOperationEnum OperationType { get { return (IfcDoorTypeOperationEnum)operationType; } }

        /*11, 352*/ private bool? parameterTakesPrecedence;
        /// <summary>
        /// bool? keeps three states: true, false and null.
        /// </summary>
        [ApexResource(352)] public bool? ParameterTakesPrecedence { get { return parameterTakesPrecedence; } } // IfcBoolean

        /*12, 353*/ private string userDefinedOperationType;
        [ApexResource(353)] public string UserDefinedOperationType { get { return userDefinedOperationType; } } // IfcLabel

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcDoorTypeEnum>(this, 9);
            operationType = GetEnum<IfcDoorTypeOperationEnum>(this, 10);
            // Only this flag and the label are optional in the type; positions 9 and 10 go through
            // GetEnum.
            parameterTakesPrecedence = GetOptionalBool(this, 11);
            userDefinedOperationType = GetOptionalValue(this, 12, "");
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Two enum bytes, then the nullable bool, then the label. This matches the declaration
            // order, which the archive layout depends on.
            ar.Serialize(ref predefinedType);
            ar.Serialize(ref operationType);
            ar.Serialize(ref parameterTakesPrecedence);
            ar.Serialize(ref userDefinedOperationType);
        }
    }

    /// <summary>
    /// An IfcExternalSpatialElement  is a space that does not bound the area of any enclosed building spaces, being instead a space that is immediately external to the building. Common examples include rooftops, balconies, terraces, or grounds.
    /// </summary>
    [ApexResource(ClassID.IfcExternalSpatialElement4)]
    public class IfcExternalSpatialElement : IfcExternalSpatialStructureElement
    {
        /// <summary>
        /// External spatial element built on IfcExternalSpatialStructureElement. It implements no
        /// domain interface, and its only attribute of its own is an optional enum at position 8.
        /// </summary>
        public const string TypeName = "IFCEXTERNALSPATIALELEMENT";

        /*8, 350*/ private sbyte? predefinedType;
        [ApexResource(350)] public IfcExternalSpatialElementTypeEnum? PredefinedType { get { var at = predefinedType; return at.HasValue ? (IfcExternalSpatialElementTypeEnum?)at : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetOptionalEnum<IfcExternalSpatialElementTypeEnum>(this, 8);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(ClassID.IfcFastener4)]
    public class IfcFastener : IfcElementComponent, IBuildingComponentsDomain
    {
        /// <summary>
        /// Fastener occurrence: an IfcElementComponent with one optional enum at position 8.
        /// </summary>
        public const string TypeName = "IFCFASTENER";

        /*8, 350*/ private sbyte? predefinedType;
        [ApexResource(350)] public IfcFastenerTypeEnum? PredefinedType { get { var at = predefinedType; return at.HasValue ? (IfcFastenerTypeEnum?)at : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetOptionalEnum<IfcFastenerTypeEnum>(this, 8);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(ClassID.IfcFastenerType4)]
    public class IfcFastenerType : IfcElementComponentType, IBuildingComponentsDomain
    {
        /// <summary>
        /// Fastener type object, reading its required enum from position 9.
        /// </summary>
        public const string TypeName = "IFCFASTENERTYPE";

        /*9, 350*/ private sbyte predefinedType;
        [ApexResource(350)] public IfcFastenerTypeEnum PredefinedType { get { return (IfcFastenerTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcFastenerTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// Abstract addition feature with no attributes of its own and no Serialize override. Like the
    /// other abstract classes, it passes false to the base and ignores compress.
    /// </summary>
    public abstract class IfcFeatureElementAddition : IfcFeatureElement
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
    }

    /// <summary>
    /// The IfcFeatureElementSubtraction is an abstract supertype that may be used at subtypes to define shape features that are used to subtract a particular shape from the existing representation of the element.
    /// </summary>
    public abstract class IfcFeatureElementSubtraction : IfcFeatureElement, IIfcFeatureElementSubtraction
    {
        /// <summary>
        /// Mirrors IfcFeatureElementAddition; its only difference is that it implements
        /// IIfcFeatureElementSubtraction.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
    }

    [ApexResource(ClassID.IfcFurniture4)]
    public class IfcFurniture : IfcFurnishingElement, IFacilitiesDomain
    {
        /// <summary>
        /// Furniture occurrence in the facilities domain, built on IfcFurnishingElement.
        /// </summary>
        public const string TypeName = "IFCFURNITURE";

        /*8, 350*/ private sbyte? predefinedType;
        [ApexResource(350)] public IfcFurnitureTypeEnum? PredefinedType { get { var at = predefinedType; return at.HasValue ? (IfcFurnitureTypeEnum?)at : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetOptionalEnum<IfcFurnitureTypeEnum>(this, 8);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(ClassID.IfcFurnitureType4)]
    public class IfcFurnitureType : IfcFurnishingElementType, IFacilitiesDomain
    {
        /// <summary>
        /// Unlike the other type classes here, its required attribute is AssemblyPlace at position
        /// 9, while PredefinedType is optional and sits at position 10.
        /// </summary>
        public const string TypeName = "IFCFURNITURETYPE";

        /*9, 350*/ private sbyte assemblyPlace;
        [ApexResource(350)] public IfcAssemblyPlaceEnum AssemblyPlace { get { return (IfcAssemblyPlaceEnum)assemblyPlace; } }

        /*10, 351*/ private sbyte? predefinedType;
        /// <summary>
        /// Because of that shift, PredefinedType carries resource id 351 here, not 350 as in
        /// IfcFurniture.
        /// </summary>
        [ApexResource(351)] public IfcFurnitureTypeEnum? PredefinedType { get { var at = predefinedType; return at.HasValue ? (IfcFurnitureTypeEnum?)at : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            assemblyPlace = GetEnum<IfcAssemblyPlaceEnum>(this, 9);
            predefinedType = GetOptionalEnum<IfcFurnitureTypeEnum>(this, 10);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // AssemblyPlace goes first, then the optional predefined type, matching the read order
            // in AssignAttributes.
            ar.Serialize(ref assemblyPlace);
            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(ClassID.IfcMechanicalFastener4)]
    public class IfcMechanicalFastener : IfcElementComponent, IBuildingComponentsDomain
    {
        public const string TypeName = "IFCMECHANICALFASTENER";

        /*8, 350*/ private double? nominalDiameter;
        /// <summary>
        /// Diameter at position 8 and length at 9 are optional lengths, followed by the optional
        /// enum at 10.
        /// </summary>
        [ApexResource(350)] public double? NominalDiameter { get { return nominalDiameter; } } // IfcPositiveLengthMeasure

        /*9, 351*/ private double? nominalLength;
        [ApexResource(351)] public double? NominalLength { get { return nominalLength; } } // IfcPositiveLengthMeasure

        /*10, 352*/ private sbyte? predefinedType;
        [ApexResource(352)] public IfcMechanicalFastenerTypeEnum? PredefinedType { get { var at = predefinedType; return at.HasValue ? (IfcMechanicalFastenerTypeEnum?)at : null; } }

        /// <summary>
        /// The occurrence reads its lengths before the enum. IfcMechanicalFastenerType puts the
        /// enum first, at 9, and the lengths at 10 and 11, so the two classes also differ in
        /// archive order.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            nominalDiameter = GetOptionalDouble(this, 8);
            nominalLength = GetOptionalDouble(this, 9);
            predefinedType = GetOptionalEnum<IfcMechanicalFastenerTypeEnum>(this, 10);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref nominalDiameter);
            ar.SerializeExFloat(ref nominalLength);
            ar.Serialize(ref predefinedType);
        }
    }

    /// <summary>
    /// Here the enum is required and comes first, so both classes expose the same three properties
    /// under different resource ids: PredefinedType is 350 here but 352 on the occurrence.
    /// </summary>
    [ApexResource(ClassID.IfcMechanicalFastenerType4)]
    public class IfcMechanicalFastenerType : IfcElementComponentType, IBuildingComponentsDomain
    {
        public const string TypeName = "IFCMECHANICALFASTENERTYPE";

        /*9, 350*/ private sbyte predefinedType;
        [ApexResource(350)] public IfcMechanicalFastenerTypeEnum PredefinedType { get { return (IfcMechanicalFastenerTypeEnum)predefinedType; } }

        /*10, 351*/ private double? nominalDiameter;
        [ApexResource(351)] public double? NominalDiameter { get { return nominalDiameter; } } // IfcPositiveLengthMeasure

        /*11, 352*/ private double? nominalLength;
        [ApexResource(352)] public double? NominalLength { get { return nominalLength; } } // IfcPositiveLengthMeasure

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcMechanicalFastenerTypeEnum>(this, 9);
            nominalDiameter = GetOptionalDouble(this, 10);
            nominalLength = GetOptionalDouble(this, 11);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
            // The lengths follow the enum in the archive, the reverse of
            // IfcMechanicalFastener.Serialize.
            ar.SerializeExFloat(ref nominalDiameter);
            ar.SerializeExFloat(ref nominalLength);
        }
    }

    [ApexResource(ClassID.IfcMember4)]
    public class IfcMember : IfcBuildingElement, IBuildingElementsDomain
    {
        /// <summary>
        /// Structural member occurrence: one optional IfcMemberTypeEnum at position 8 with resource
        /// id 350.
        /// </summary>
        public const string TypeName = "IFCMEMBER";

        /*8, 350*/ private sbyte? predefinedType;
        [ApexResource(350)] public IfcMemberTypeEnum? PredefinedType { get { var at = predefinedType; return at.HasValue ? (IfcMemberTypeEnum?)at : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Read after the base so that positions up to 7 are already consumed; compression, if
            // requested, follows.
            predefinedType = GetOptionalEnum<IfcMemberTypeEnum>(this, 8);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Base fields first, then the single nullable enum byte; any attribute added later
            // must go after it to keep this order.
            ar.Serialize(ref predefinedType);
        }
    }
}

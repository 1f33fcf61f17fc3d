/*
 * Maps the IFC2x3 distribution entities, the flow occurrences and their type objects, onto node
 * classes that load data in AssignAttributes and store it in Serialize. Each AssignAttributes
 * first runs the base chain with compression off. It then reads this class's own attribute by
 * position, and only then compresses the sub-nodes if the caller asked. Compression therefore
 * happens once per object, after every level has read its values. Serialize follows the same
 * layering: base state first, then the single enum byte a type class adds. The abstract type
 * classes add no members and only shape the inheritance tree.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    #region IfcDistributionControlElementType
    /// <summary>
    /// Adds no members. It is the shared base of the actuator, alarm, controller, flow instrument
    /// and sensor types below, and each of those adds one predefined-type enum.
    /// </summary>
    public abstract class IfcDistributionControlElementType : IfcDistributionElementType
    { }
	#endregion

    #region IfcValveType
    /// <summary>
    /// Type object for valves. It stores one enum, the predefined type, read from attribute
    /// position 9 and written after the base state in the archive.
    /// </summary>
    [ApexResource(ClassID.IfcValveType)]
    public class IfcValveType : IfcFlowControllerType, IHVACDomain
    {
        /// <summary>
        /// Upper-case entity name as used in IFC files, kept as a constant on each class here.
        /// </summary>
        public const string TypeName = "IFCVALVETYPE";

        /// <summary>
        /// The enum is held as a signed byte, which is also what Serialize passes to the archive.
        /// The getter casts it back without a range check, so whatever byte was loaded comes back
        /// unchanged.
        /// </summary>
        private sbyte predefinedType; // IfcValveTypeEnum
        [ApexResource(340)]
        public IfcValveTypeEnum PredefinedType { get { return (IfcValveTypeEnum)predefinedType; } }

        /// <summary>
        /// Builds this object's values from the parsed node. The base call with compress false
        /// fills the inherited attributes, GetEnum reads position 9, and only then does
        /// CompressSubNodes run, if requested.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // False here stops every base level from compressing sub-nodes before this class has
            // read its own attribute. The caller's flag is honoured once, below.
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcValveTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }
        /// <summary>
        /// Base state goes first so that reading and writing walk the fields in the same order.
        /// Inserting or reordering a field changes the archive layout.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
	#endregion

    #region IfcWasteTerminalType
    /// <summary>
    /// Same pattern as the valve type but under the flow terminal branch: one predefined-type byte
    /// from position 9, written after the base state.
    /// </summary>
    [ApexResource(ClassID.IfcWasteTerminalType)]
    public class IfcWasteTerminalType : IfcFlowTerminalType, IPlumbingFireProtectionDomain
    {
        public const string TypeName = "IFCWASTETERMINALTYPE";

        private sbyte predefinedType; // IfcWasteTerminalTypeEnum
        [ApexResource(340)]
        public IfcWasteTerminalTypeEnum PredefinedType { get { return (IfcWasteTerminalTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcWasteTerminalTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
	#endregion

    #region IfcActuatorType
    /// <summary>
    /// Control-side type that derives from the abstract control element type rather than from a
    /// flow type. Its attribute note marks the predefined type optional, yet the value is still
    /// read from position 9 and Serialize always writes it.
    /// </summary>
    [ApexResource(ClassID.IfcActuatorType)]
    public class IfcActuatorType : IfcDistributionControlElementType, IBuildingControlsDomain
    {
        public const string TypeName = "IFCACTUATORTYPE";

        private sbyte predefinedType; // IfcActuatorTypeEnum , optional
        [ApexResource((int)IfcActuatorTypeResource.PredefinedType)]
        public IfcActuatorTypeEnum PredefinedType { get { return (IfcActuatorTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcActuatorTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
	#endregion

    #region IfcAlarmType
    /// <summary>
    /// Alarm type, handled exactly like the actuator type, with IfcAlarmTypeEnum as the stored
    /// byte.
    /// </summary>
    [ApexResource(ClassID.IfcAlarmType)]
    public class IfcAlarmType : IfcDistributionControlElementType, IBuildingControlsDomain
    {
        public const string TypeName = "IFCALARMTYPE";

        private sbyte predefinedType; // IfcAlarmTypeEnum , optional
        [ApexResource((int)IfcAlarmTypeResource.PredefinedType)]
        public IfcAlarmTypeEnum PredefinedType { get { return (IfcAlarmTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcAlarmTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
	#endregion

    #region IfcControllerType
    /// <summary>
    /// Controller type with one optional predefined-type byte, read from position 9 and archived
    /// after the base fields.
    /// </summary>
    [ApexResource(ClassID.IfcControllerType)]
    public class IfcControllerType : IfcDistributionControlElementType, IBuildingControlsDomain
    {
        public const string TypeName = "IFCCONTROLLERTYPE";

        private sbyte predefinedType; // IfcControllerTypeEnum , optional
        [ApexResource((int)IfcControllerTypeResource.PredefinedType)]
        public IfcControllerTypeEnum PredefinedType { get { return (IfcControllerTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcControllerTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
	#endregion

    #region IfcFlowInstrumentType
    /// <summary>
    /// Flow instrument type, with the same single-byte enum layout as the other control element
    /// types.
    /// </summary>
    [ApexResource(ClassID.IfcFlowInstrumentType)]
    public class IfcFlowInstrumentType : IfcDistributionControlElementType, IBuildingControlsDomain
    {
        public const string TypeName = "IFCFLOWINSTRUMENTTYPE";

        private sbyte predefinedType; // IfcFlowInstrumentTypeEnum , optional
        [ApexResource((int)IfcFlowInstrumentTypeResource.PredefinedType)]
        public IfcFlowInstrumentTypeEnum PredefinedType { get { return (IfcFlowInstrumentTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcFlowInstrumentTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
	#endregion

    #region IfcSensorType
    /// <summary>
    /// Sensor type with the same single-byte layout. If Serialize writes before AssignAttributes
    /// has run, the stored byte is still the language default of zero.
    /// </summary>
    [ApexResource(ClassID.IfcSensorType)]
    public class IfcSensorType : IfcDistributionControlElementType, IBuildingControlsDomain
    {
        public const string TypeName = "IFCSENSORTYPE";

        private sbyte predefinedType; // IfcSensorTypeEnum , optional
        [ApexResource((int)IfcSensorTypeResource.PredefinedType)]
        public IfcSensorTypeEnum PredefinedType { get { return (IfcSensorTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcSensorTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
	#endregion

    #region IfcDistributionChamberElement
    /// <summary>
    /// Occurrence entity with no attributes of its own. It only runs the base load and then the
    /// optional compression, and it has no Serialize override, so the archive holds only the
    /// inherited state.
    /// </summary>
    [ApexResource(ClassID.IfcDistributionChamberElement)]
    public class IfcDistributionChamberElement : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCDISTRIBUTIONCHAMBERELEMENT";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress) CompressSubNodes(this);
        }
    }
	#endregion

    #region IfcDistributionChamberElementType
    /// <summary>
    /// Chamber type, placed under the flow element type branch. It stores one predefined-type byte
    /// from position 9.
    /// </summary>
    [ApexResource(ClassID.IfcDistributionChamberElementType)]
    public class IfcDistributionChamberElementType : IfcDistributionFlowElementType
    {
        public const string TypeName = "IFCDISTRIBUTIONCHAMBERELEMENTTYPE";

        private sbyte predefinedType; // IfcDistributionChamberElementTypeEnum , optional
        [ApexResource(340)]
        public IfcDistributionChamberElementTypeEnum PredefinedType { get { return (IfcDistributionChamberElementTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            predefinedType = GetEnum<IfcDistributionChamberElementTypeEnum>(this, 9);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
	#endregion

    #region IfcEnergyConversionDeviceType
    /// <summary>
    /// Abstract and empty; it serves only as a base type.
    /// </summary>
    public abstract class IfcEnergyConversionDeviceType : IfcDistributionFlowElementType
    { }
	#endregion

    #region IfcFlowController
    /// <summary>
    /// Flow controller occurrence with no attributes of its own. Loading is the base load plus
    /// optional compression, and archiving is fully inherited.
    /// </summary>
    [ApexResource(ClassID.IfcFlowController)]
    public class IfcFlowController : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCFLOWCONTROLLER";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);	// v6.3
            if (compress) CompressSubNodes(this);
        }
        /// <summary>
        /// Passes the render context straight to the base renderer, so drawing is the same as for
        /// the distribution flow element.
        /// </summary>
        protected override void Render(RenderContext context) { base.Render(context); }
    }
	#endregion

    #region IfcFlowControllerType
    /// <summary>
    /// Abstract and empty; the valve type above derives from it.
    /// </summary>
    public abstract class IfcFlowControllerType : IfcDistributionFlowElementType
    { }
	#endregion

    #region IfcFlowFitting
    /// <summary>
    /// Fitting occurrence, shaped like the flow controller, storing nothing beyond the inherited
    /// state.
    /// </summary>
    [ApexResource(ClassID.IfcFlowFitting)]
    public class IfcFlowFitting : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCFLOWFITTING";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);	// v6.3
            if (compress) CompressSubNodes(this);
        }
        protected override void Render(RenderContext context) { base.Render(context); }
    }
	#endregion

    #region IfcFlowFittingType
    /// <summary>
    /// Abstract and empty; it only extends the flow element type hierarchy.
    /// </summary>
    public abstract class IfcFlowFittingType : IfcDistributionFlowElementType
    { }
	#endregion

    #region IfcFlowMovingDevice
    /// <summary>
    /// Moving device occurrence with no attributes beyond the base, so AssignAttributes only adds
    /// the compression step.
    /// </summary>
    [ApexResource(ClassID.IfcFlowMovingDevice)]
    public class IfcFlowMovingDevice : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCFLOWMOVINGDEVICE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);	// v6.3
            if (compress) CompressSubNodes(this);
        }
        protected override void Render(RenderContext context) { base.Render(context); }
    }
	#endregion

    #region IfcFlowMovingDeviceType
    public abstract class IfcFlowMovingDeviceType : IfcDistributionFlowElementType
    { }
	#endregion

    #region IfcFlowSegment
    /// <summary>
    /// Segment occurrence, with the same load, render and archive behaviour as the other flow
    /// occurrences here.
    /// </summary>
    [ApexResource(ClassID.IfcFlowSegment)]
    public class IfcFlowSegment : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCFLOWSEGMENT";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);	// v6.3
            if (compress) CompressSubNodes(this);
        }
        protected override void Render(RenderContext context) { base.Render(context); }
    }
	#endregion

    #region IfcFlowSegmentType
    public abstract class IfcFlowSegmentType : IfcDistributionFlowElementType
    { }
	#endregion

    #region IfcFlowStorageDevice
    /// <summary>
    /// Storage device occurrence. It inherits all its data, and rendering passes through to the
    /// base.
    /// </summary>
    [ApexResource(ClassID.IfcFlowStorageDevice)]
    public class IfcFlowStorageDevice : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCFLOWSTORAGEDEVICE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);	// v6.3
            if (compress) CompressSubNodes(this);
        }
        protected override void Render(RenderContext context) { base.Render(context); }
    }
	#endregion

    #region IfcFlowStorageDeviceType
    public abstract class IfcFlowStorageDeviceType : IfcDistributionFlowElementType
    { }
	#endregion

    #region IfcFlowTerminal
    /// <summary>
    /// Terminal occurrence; its matching abstract type below is the base of the waste terminal
    /// type.
    /// </summary>
    [ApexResource(ClassID.IfcFlowTerminal)]
    public class IfcFlowTerminal : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCFLOWTERMINAL";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);	// v6.3
            if (compress) CompressSubNodes(this);
        }
        protected override void Render(RenderContext context) { base.Render(context); }
    }
	#endregion

    #region IfcFlowTerminalType
    /// <summary>
    /// Abstract and empty; it is the base of IfcWasteTerminalType above.
    /// </summary>
    public abstract class IfcFlowTerminalType : IfcDistributionFlowElementType
    { }
	#endregion

    #region IfcFlowTreatmentDevice
    /// <summary>
    /// Treatment device occurrence that stores nothing beyond the base fields.
    /// </summary>
    [ApexResource(ClassID.IfcFlowTreatmentDevice)]
    public class IfcFlowTreatmentDevice : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCFLOWTREATMENTDEVICE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);	// v6.3
            if (compress) CompressSubNodes(this);
        }
        protected override void Render(RenderContext context) { base.Render(context); }
    }
	#endregion

    #region IfcFlowTreatmentDeviceType
    public abstract class IfcFlowTreatmentDeviceType : IfcDistributionFlowElementType
    { }
	#endregion

    #region IfcEnergyConversionDevice
    /// <summary>
    /// Energy conversion occurrence. Like the other flow occurrences, it defers compression until
    /// after the base load and overrides Render only to delegate to the base.
    /// </summary>
    [ApexResource(ClassID.IfcEnergyConversionDevice)]
    public class IfcEnergyConversionDevice : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCENERGYCONVERSIONDEVICE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);	// v6.3
            if (compress) CompressSubNodes(this);
        }
        protected override void Render(RenderContext context) { base.Render(context); }
    }
	#endregion
}

/*
 * Node classes for IFC2x3 flow elements, circuits, fasteners, task and control entities, and
 * construction resources. Each AssignAttributes runs the base load with compression off, reads its
 * own attributes by fixed position, then compresses once if asked, and Serialize writes base state
 * before the class's own fields. Select-typed values go through IfcSelect.AssignAttributes and are
 * read back with GetChild or GetChilds, with no field of their own, so Serialize adds nothing for
 * them. IfcMove shows how the archive version changes the layout of one field.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    #region IfcDistributionFlowElement
    /// <summary>
    /// Concrete base of the chamber, controller, fitting, moving, segment, storage, terminal,
    /// treatment and energy conversion occurrences. It has no attributes of its own and adds only
    /// the deferred compression step.
    /// </summary>
    [ApexResource(ClassID.IfcDistributionFlowElement)]
    public class IfcDistributionFlowElement : IfcDistributionElement
    {
        public const string TypeName = "IFCDISTRIBUTIONFLOWELEMENT";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);	// v6.3
            if (compress) CompressSubNodes(this);
        }
    }
	#endregion

    #region IfcDistributionFlowElementType
    /// <summary>
    /// Abstract and empty; the controller, fitting, terminal and other flow type bases derive from
    /// it.
    /// </summary>
    public abstract class IfcDistributionFlowElementType : IfcDistributionElementType
    { }
	#endregion

    #region IfcElectricalCircuit
    [ApexResource(ClassID.IfcElectricalCircuit)]
    public class IfcElectricalCircuit : IfcSystem
    {
        public const string TypeName = "IFCELECTRICALCIRCUIT";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress) CompressSubNodes(this);
        }
    }
	#endregion

    #region IfcMechanicalFastener
    /// <summary>
    /// Fastener occurrence with two optional sizes: nominal diameter from position 8 and nominal
    /// length from position 9. Both are kept as double? and archived in that order after the base
    /// state.
    /// </summary>
    [ApexResource(ClassID.IfcMechanicalFastener)]
    public class IfcMechanicalFastener : IfcFastener, IBuildingComponentsDomain
    {
        public const string TypeName = "IFCMECHANICALFASTENER";

        private double? nominalDiameter;  // optional
        [ApexResource((int)IfcMechanicalFastenerResource.NominalDiameter)]
        public double? NominalDiameter { get { return nominalDiameter; } }
        private double? nominalLength;  // optional
        [ApexResource((int)IfcMechanicalFastenerResource.NominalLength)]
        public double? NominalLength { get { return nominalLength; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            nominalDiameter = GetOptionalDouble(this, 8);
            nominalLength = GetOptionalDouble(this, 9);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref nominalDiameter);
            ar.SerializeExFloat(ref nominalLength);
        }
    }
	#endregion

    #region IfcMechanicalFastenerType
    [ApexResource(ClassID.IfcMechanicalFastenerType)]
    public class IfcMechanicalFastenerType : IfcFastenerType, IBuildingComponentsDomain
    {
        public const string TypeName = "IFCMECHANICALFASTENERTYPE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress) CompressSubNodes(this);
        }
    }
	#endregion

    #region IfcMove
    /// <summary>
    /// Task subclass holding a from and a to spatial element, plus an optional list of strings.
    /// </summary>
    [ApexResource(ClassID.IfcMove)]
    public class IfcMove : IfcTask
    {
        public const string TypeName = "IFCMOVE";

        [ApexResource((int)IfcMoveResource.MoveFrom)]
        public IfcSpatialStructureElement MoveFrom { get { return GetChild<IfcSpatialStructureElement>(this, 0); } }
        [ApexResource((int)IfcMoveResource.MoveTo)]
        public IfcSpatialStructureElement MoveTo { get { return GetChild<IfcSpatialStructureElement>(this, 1); } }
        private string[] punchList;  // optional
        [ApexResource((int)IfcMoveResource.PunchList)]
        public string[] PunchList { get { return punchList; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // The string list sits at position 12. The two spatial elements are reached as child
            // nodes rather than through stored fields.
            punchList = GetStringList(this, 12);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // From V11 on, the archive holds the whole string array; older archives hold a single
            // string in this slot instead.
            if (ar.Version >= ApexVersion.V11)
                ar.Serialize(ref punchList);
            else
            {
                // This local shadows the field, so with an older archive one string still passes
                // through to keep the stream in step, while the punchList array is neither written
                // nor filled.
                string punchList = "";
                ar.Serialize(ref punchList);
            }
        }
    }
	#endregion

    #region IfcCondition
    [ApexResource(ClassID.IfcCondition)]
    public class IfcCondition : IfcGroup
    {
        public const string TypeName = "IFCCONDITION";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress) CompressSubNodes(this);
        }
    }
	#endregion

    #region IfcConditionCriterion
    /// <summary>
    /// Control subclass whose two values are select types, the criterion and an optional date-time,
    /// both reached as child nodes instead of fields.
    /// </summary>
    [ApexResource(ClassID.IfcConditionCriterion)]
    public class IfcConditionCriterion : IfcControl
    {
        public const string TypeName = "IFCCONDITIONCRITERION";

        [ApexResource((int)IfcConditionCriterionResource.Criterion)]
        public IfcConditionCriterionSelect Criterion { get { return GetChild<IfcConditionCriterionSelect>(this); } }
        [ApexResource((int)IfcConditionCriterionResource.CriterionDateTime)]
        public IfcDateTimeSelect CriterionDateTime { get { return GetChild<IfcDateTimeSelect>(this); } } // Optional

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Unlike the other loaders here, this one passes the caller's context and compress
            // flag on, for positions 5 and 6.
            IfcSelect.AssignAttributes<IfcConditionCriterionSelect>(this, 5, context, compress);
            IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 6, context, compress); // Optional
            if (compress) CompressSubNodes(this);
        }
        /// <summary>
        /// Only the base state is archived, because the criterion values have no field here to
        /// write.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
	#endregion

    #region IfcConstructionEquipmentResource
    [ApexResource(ClassID.IfcConstructionEquipmentResource)]
    public class IfcConstructionEquipmentResource : IfcConstructionResource, IConstructionManagementDomain
    {
        public const string TypeName = "IFCCONSTRUCTIONEQUIPMENTRESOURCE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            if (compress) CompressSubNodes(this);
        }
    }
	#endregion

    #region IfcConstructionMaterialResource
    /// <summary>
    /// Material resource. The suppliers at position 9 are a select list reached as child nodes, and
    /// the usage ratio at position 10 is an optional double stored in a field.
    /// </summary>
    [ApexResource(ClassID.IfcConstructionMaterialResource)]
    public class IfcConstructionMaterialResource : IfcConstructionResource, IConstructionManagementDomain
    {
        public const string TypeName = "IFCCONSTRUCTIONMATERIALRESOURCE";

        [ApexResource((int)IfcConstructionMaterialResourceResource.Suppliers)]
        public IfcActorSelect[] Suppliers { get { return GetChilds<IfcActorSelect>(this); } }
        private double? usageRatio;  // optional
        [ApexResource((int)IfcConstructionMaterialResourceResource.UsageRatio)]
        public double? UsageRatio { get { return usageRatio; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            IfcSelect.AssignAttributes<IfcActorSelect>(this, 9, context, compress);
            usageRatio = GetOptionalDouble(this, 10);
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Only the usage ratio is written; the suppliers have no field, so this override does
            // not output them.
            ar.SerializeExFloat(ref usageRatio);
        }
    }
	#endregion

    #region IfcOrderAction
    /// <summary>
    /// Task subclass storing one action identifier, read from position 10 and archived after the
    /// base state.
    /// </summary>
    [ApexResource(ClassID.IfcOrderAction)]
    public class IfcOrderAction : IfcTask
    {
        public const string TypeName = "IFCORDERACTION";

        private string actionID;
        [ApexResource((int)IfcOrderActionResource.ActionID)]
        public string ActionID { get { return actionID; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            actionID = GetValue(this, 10, "");
            if (compress) CompressSubNodes(this);
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref actionID);
        }
    }
	#endregion
}

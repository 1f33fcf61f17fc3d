/*
 * Holds reinforcement data for a cross-section. AssignAttributes copies two required positions,
 * one optional position and a role enum from attributes 0 to 3 into fields, and Serialize archives
 * them after the base data. The section definition and bar definitions are not stored: their
 * getters fetch child nodes on each access.
 */
using Apex;

namespace MiviVan.IFC4
{
  [ApexResource( ClassID.IfcSectionReinforcementProperties4 )]
  public class IfcSectionReinforcementProperties : IfcPreDefinedProperties
  {
    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);
      this.longitudinalStartPosition = IfcNode.GetDouble(this, 0);
      this.longitudinalEndPosition = IfcNode.GetDouble(this, 1);
      // The transverse position may be missing, so it is kept as a nullable double and archived as
      // such.
      this.transversePosition = IfcNode.GetOptionalDouble(this, 2);
      // The enum is held in an sbyte field. The ReinforcementRole getter casts it back, so the
      // enum's values must fit that range.
      this.reinforcementRole = IfcNode.GetEnum<IfcReinforcingBarRoleEnum>(this, 3);
      if (compress)
      {
        IfcNode.CompressSubNodes(this);
      }
    }

    /// <summary>
    /// Fields go through the archive in this fixed order after the base class's own. Changing the
    /// order changes the layout the archive sees.
    /// </summary>
    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.SerializeExFloat(ref this.longitudinalStartPosition);
      ar.SerializeExFloat(ref this.longitudinalEndPosition);
      ar.SerializeExFloat(ref this.transversePosition);
      ar.Serialize(ref this.reinforcementRole);
    }

    [ApexResource( 310 )]
    public double LongitudinalStartPosition
    {
      get
      {
        return this.longitudinalStartPosition;
      }
    }

    [ApexResource( 311 )]
    public double LongitudinalEndPosition
    {
      get
      {
        return this.longitudinalEndPosition;
      }
    }

    [ApexResource( 312 )]
    public double? TransversePosition
    {
      get
      {
        return this.transversePosition;
      }
    }

    [ApexResource( 313 )]
    public IfcReinforcingBarRoleEnum ReinforcementRole
    {
      get
      {
        return (IfcReinforcingBarRoleEnum) this.reinforcementRole;
      }
    }

    [ApexResource( 314 )]
    public IfcSectionProperties SectionDefinition
    {
      get
      {
        return IfcNode.GetChild<IfcSectionProperties>(this);
      }
    }

    [ApexResource( 315 )]
    public IfcReinforcementBarProperties[] CrossSectionReinforcementDefinitions
    {
      get
      {
        return IfcNode.GetChilds<IfcReinforcementBarProperties>(this);
      }
    }

    public const string TypeName = "IFCSECTIONREINFORCEMENTPROPERTIES" ;
    private double? transversePosition;
    private double longitudinalStartPosition;
    private double longitudinalEndPosition;
    private sbyte reinforcementRole;
  }
}

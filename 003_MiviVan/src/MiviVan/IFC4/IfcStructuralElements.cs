using Apex;

namespace MiviVan.IFC4
{
  //-----------------------------------------------------------------------------

  /// <remarks>IFC4</remarks>
  public abstract class IfcReinforcingElement : IfcElementComponent, IStructuralElementsDomain
  {
    /// <summary>
    /// Null until AssignAttributes runs.
    /// </summary>
    private string steelGrade = null;

    /// <summary>Steel grade of the steel used for the reinforcing element. It can be used to differentiate the steel grade into several different gradesand to keep it available for strength calculation.</summary>
    [ApexResource(350)]
    public string SteelGrade { get { return steelGrade; } }

    /// <summary>
    /// This abstract base does no compression. Concrete subclasses are expected to do it after
    /// their own attributes.
    /// </summary>
    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);

      // An absent steel grade becomes an empty string, not null.
      steelGrade = IfcNode.GetOptionalValue(this, 8, "");
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      // Written after the base state and before any subclass fields.
      ar.Serialize(ref steelGrade);
    }
  }

  //-----------------------------------------------------------------------------

  /// <remarks>IFC4</remarks>
  public abstract class IfcReinforcingElementType : IfcElementComponentType, IStructuralElementsDomain
  {
    /// <summary>
    /// Adds nothing over its base. It passes compress false so that subclasses decide on
    /// compression.
    /// </summary>
    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);
    }
  }
}

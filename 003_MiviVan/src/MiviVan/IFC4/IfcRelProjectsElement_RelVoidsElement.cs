using System.Linq;
using Apex;

namespace MiviVan.IFC4
{
  /// <summary>Ifc Relations - Projecting</summary>
  /// <remarks>IFC2x3/IFC4</remarks>
  [ApexResource(ClassID.IfcRelProjectsElement4)]
  public class IfcRelProjectsElement : IfcRelDecomposes
  {
    /// <summary>
    /// Projection relation from an element to an added feature. It is modelled as a decomposition.
    /// </summary>
    public new const string TypeName = "IFCRELPROJECTSELEMENT";

    /// <summary>Element with a feature, in IFC2x3 "assigned to" is replaced by a decomposition relation.</summary>
    [ApexResource(320)]
    public IfcElement RelatingElement { get { return IfcNode.GetChild<IfcElement>(this); } }

    /// <summary>Feature element.</summary>
    [ApexResource(321)]
    public IfcFeatureElementAddition RelatedFeatureElement { get { return IfcNode.GetChild<IfcFeatureElementAddition>(this); } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // Compression waits until the base attributes are assigned.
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

  /// <summary>Ifc Relations - Voiding</summary>
  /// <remarks>IFC2x3/IFC4</remarks>
  [ApexResource(ClassID.IfcRelVoidsElement4)]
  public class IfcRelVoidsElement : IfcRelDecomposes
  {
    /// <summary>
    /// Relation from a building element to the subtraction feature that voids it. Both ends are
    /// taken from the flattened children, and each is null when none matches.
    /// </summary>
    public new const string TypeName = "IFCRELVOIDSELEMENT";

    /// <summary>Element being decomposed into an opening.</summary>
    [ApexResource(320)]
    public IfcElement RelatingBuildingElement { get { return this.FlatChilds<IfcElement>().FirstOrDefault(); } }

    /// <summary>Opening element that describe the material to be taken out from the building element.</summary>
    [ApexResource(321)]
    public IfcFeatureElementSubtraction RelatedOpeningElement { get { return this.FlatChilds<IfcFeatureElementSubtraction>().FirstOrDefault(); } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // Deferred compression, as in the other relations.
      base.AssignAttributes(parent, context, false);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
    }

    public override string ToString()
    {
      // If no element child is found, this ends in "for " with nothing after it.
      return base.ToString() + " for " + RelatingBuildingElement?.ToString();
    }
  }
}

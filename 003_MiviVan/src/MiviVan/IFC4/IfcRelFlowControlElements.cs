using Apex;

namespace MiviVan.IFC4
{
  /// <summary>Ifc Relations - HVAC</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcRelFlowControlElements4)]
  public class IfcRelFlowControlElements : IfcRelConnects
  {
    /// <summary>
    /// Relation between control elements and one controlled flow element. Both ends are looked up
    /// among child nodes.
    /// </summary>
    public new const string TypeName = "IFCRELFLOWCONTROLELEMENTS";

    /// <summary>Distribution control elements that provide control over the distribution elements.</summary>
    [ApexResource(320)]
    public IfcDistributionControlElement[] RelatedControlElements { get { return IfcNode.GetChilds<IfcDistributionControlElement>(this); } }

    /// <summary>Distribution flow element that are controlled by the distribution control element</summary>
    [ApexResource(321)]
    public IfcDistributionFlowElement RelatingFlowElement { get { return IfcNode.GetChild<IfcDistributionFlowElement>(this); } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // The base is called with compress false so that sub-nodes are compressed only once, here.
      base.AssignAttributes(parent, context, false);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    /// <summary>
    /// Nothing of its own is archived.
    /// </summary>
    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
    }
  }
}

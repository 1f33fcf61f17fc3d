/*
 * Defines three IFC4 relationship classes whose related objects are not kept in fields; they are
 * looked up among the node's children each time a property is read. Because they add no fields,
 * Serialize only forwards to the base, and AssignAttributes only calls the base with compression
 * off and then compresses sub-nodes once if asked. The fills relation returns the last IfcElement
 * child as the inserted element, so that property throws InvalidOperationException when the child
 * array is empty, while ToString tolerates a null opening.
 */
using System.Linq;
using Apex;

namespace MiviVan.IFC4
{
  //-----------------------------------------------------------------------------

  [ApexResource(ClassID.IfcRelCoversBldgElements4)]
  public class IfcRelCoversBldgElements : IfcRelConnects
  {
    public new const string TypeName = "IFCRELCOVERSBLDGELEMENTS";

    /// <summary>Primary element that coverings are attached onto.</summary>
    [ApexResource(320)]
    public IfcElement RelatingBuildingElement { get { return IfcNode.GetChild<IfcElement>(this); } }

    /// <summary>Coverings attached on a primary element.</summary>
    [ApexResource(321)]
    public IfcCovering[] RelatedCoverings { get { return IfcNode.GetChilds<IfcCovering>(this); } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // Compression waits for the check below, so this call must keep passing false.
      base.AssignAttributes(parent, context, false);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      // Nothing beyond the base data is archived, since both properties are rebuilt from child
      // nodes.
      base.Serialize(ar);
    }
  }

  //-----------------------------------------------------------------------------

  [ApexResource(ClassID.IfcRelCoversSpaces4)]
  public class IfcRelCoversSpaces : IfcRelConnects
  {
    public new const string TypeName = "IFCRELCOVERSSPACES";

    /// <summary>Primary element that coverings are attached onto.</summary>
    [ApexResource(320)]
    public IfcSpace RelatingSpace { get { return IfcNode.GetChild<IfcSpace>(this); } }

    /// <summary>Coverings attached on a primary element.</summary>
    [ApexResource(321)]
    public IfcCovering[] RelatedCoverings { get { return IfcNode.GetChilds<IfcCovering>(this); } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // Same pattern as the covering relation above: the base never compresses, and this level
      // decides.
      base.AssignAttributes(parent, context, false);

      if (compress)
        IfcNode.CompressSubNodes(this);
    }

    public override void Serialize(Archive ar)
    {
      // No fields of its own, so only the base data reaches the archive.
      base.Serialize(ar);
    }
  }

  //-----------------------------------------------------------------------------

  /// <summary>Ifc Relations - Openings</summary>
  /// <remarks>IFC4</remarks>
  [ApexResource(ClassID.IfcRelFillsElement4)]
  public class IfcRelFillsElement : IfcRelConnects
  {
    public new const string TypeName = "IFCRELFILLSELEMENT";

    /// <summary>Opening element that host an element being inserted.</summary>
    [ApexResource(320)]
    public IfcOpeningElement RelatingOpeningElement { get { return IfcNode.GetChild<IfcOpeningElement>(this); } }

    /// <summary>Element being inserted into an opening.</summary>
    [ApexResource(321)]
    public IfcElement RelatedBuildingElement { get { return IfcNode.GetChilds<IfcElement>(this).Last(); } }

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      // The base runs with compression off, so sub-nodes compress at most once, below.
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
      // If RelatingOpeningElement is null, the null-conditional yields null, which concatenation
      // treats as empty, so the text ends in " for ".
      return base.ToString() + " for " + RelatingOpeningElement?.ToString();
    }
  }
}

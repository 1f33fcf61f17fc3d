/*
 * Defines an externally referenced text font with no extra attributes. The base class loads it,
 * and child-node compression happens here only when requested.
 */
using Apex;

namespace MiviVan.IFC4
{
  [ApexResource( ClassID.IfcExternallyDefinedTextFont4 )]
  public class IfcExternallyDefinedTextFont : IfcExternalReference
  {
    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);
      if (compress)
      {
        IfcNode.CompressSubNodes(this);
      }
    }

    public const string TypeName = "IFCEXTERNALLYDEFINEDTEXTFONT" ;
  }
}

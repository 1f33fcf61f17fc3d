/*
 * Abstract curve-font base: it passes loading to its parent and leaves compression to subclasses.
 */
using Apex;

namespace MiviVan.IFC4
{
  public abstract class IfcPreDefinedCurveFont : IfcPreDefinedItem
  {
    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
    {
      base.AssignAttributes(parent, context, false);
    }
  }
}

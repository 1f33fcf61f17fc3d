/*
 * Adds a radius and a convex flag to a vertical alignment segment. They are read from positional
 * attributes 9 and 10 after the base segment's attributes, and stored after the base data in that
 * same order.
 */
using MiviVan.IFC4x3rc3;
using Apex;
using MiviVan.IFC4;


namespace MiviVan.IFC4x3rc2
{
  [ApexCodeGen]
  [ApexResource(ClassID.IfcAlignment2DVerSegCircularArc_4x3rc2)]
  public class IfcAlignment2DVerSegCircularArc : IfcAlignmentVerticalSegment
  {
    public new const string TypeName = "IFCALIGNMENT2DVERSEGCIRCULARARC";

    private double radius;
    private bool isConvex;

    [ApexResource(340)] public double Radius => radius;
    [ApexResource(341)] public bool IsConvex => isConvex;

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = true)
    {
      // The base runs with compress false, so sub-nodes are compressed once, after attributes 9
      // and 10 have been read.
      base.AssignAttributes(parent, context, false);
      radius = GetDouble(9);
      // true is passed as the fallback value for the convex flag.
      isConvex = GetValue(10, true);

      if (compress)
        this.CompressSubNodes();
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref radius);
      ar.Serialize(ref isConvex);
    }
  }
}

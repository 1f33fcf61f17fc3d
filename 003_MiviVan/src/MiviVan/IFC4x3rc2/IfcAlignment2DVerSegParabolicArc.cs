/*
 * Adds a parabola constant and a convex flag to a vertical alignment segment. They are read from
 * attributes 9 and 10, with true passed as the flag's fallback, and archived after the base data
 * in the same order.
 */
using MiviVan.IFC4x3rc3;
using Apex;
using MiviVan.IFC4;


namespace MiviVan.IFC4x3rc2
{
  [ApexCodeGen]
  [ApexResource(ClassID.IfcAlignment2DVerSegParabolicArc_4x3rc2)]
  public class IfcAlignment2DVerSegParabolicArc : IfcAlignmentVerticalSegment
  {
    public new const string TypeName = "IFCALIGNMENT2DVERSEGPARABOLICARC";

    double parabolaConstant;
    bool isConvex;

    [ApexResource(340)] public double ParabolaConstant => parabolaConstant;
    [ApexResource(341)] public bool IsConvex => isConvex;

    public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = true)
    {
      // Compression is deferred to the end of this method so it happens once, after this class's
      // own attributes are read.
      base.AssignAttributes(parent, context, false);
      parabolaConstant = GetDouble(9);
      isConvex = GetValue(10, true);

      if (compress)
        this.CompressSubNodes();
    }

    public override void Serialize(Archive ar)
    {
      base.Serialize(ar);
      ar.Serialize(ref parabolaConstant);
      ar.Serialize(ref isConvex);
    }

  }

}

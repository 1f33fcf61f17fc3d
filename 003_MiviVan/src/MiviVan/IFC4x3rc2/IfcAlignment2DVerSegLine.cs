/*
 * Declares the straight vertical alignment segment by its type name alone; all attributes come
 * from IfcAlignmentVerticalSegment.
 */
using MiviVan.IFC4x3rc3;
using Apex;


namespace MiviVan.IFC4x3rc2
{
  [ApexCodeGen]
  [ApexResource(ClassID.IfcAlignment2DVerSegLine_4x3rc2)]
  public class IfcAlignment2DVerSegLine : IfcAlignmentVerticalSegment
  {
    public new const string TypeName = "IFCALIGNMENT2DVERSEGLINE";
  }

}

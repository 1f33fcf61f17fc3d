/*
 * Groups nodes under a stored Type. Contains(t) is true when t is assignable from it, ToString
 * shows its name when set, and Serialize stores it after the entity data.
 */
using System;
using Apex;
using MiviVan.IFC2x3;

namespace MiviVan {
[ApexResource(ClassID.IfcFileGroupingByClass)]
public class IfcFileGroupingByClass : IfcEntity, IIfcDontSave
{
  Type type;
         
  public Type ContainsType { get { return type; } set { type = value; } }

  public bool Contains(Type t) => t.IsAssignableFrom(ContainsType);

  public override string ToString()
  {
    if (ContainsType != null) return ContainsType.Name;
    return base.ToString();
  }

  public override void Serialize( Archive ar)
  {
    base.Serialize( ar);
    ar.Serialize( ref type);
  }
}
}

/*
 * Wraps a single boolean as an IFC defined type. The value starts as false or as given to the
 * constructor. Assigning attributes may overwrite it from the first subnode. Clone copies it, and
 * Serialize passes it to the archive after the base data.
 */
namespace MiviVan {
using Apex;

[ApexResource(ClassID.IfcBoolean)]
public class  IfcBoolean  : IfcDefinedType
{
  public const string TypeName = "IFCBOOLEAN";

  bool value;

  [ApexResource(350)]public bool Value { get { return value; } }

  // constructors and methods -----------------------------------------------------------

  public IfcBoolean() { this.value = false; }

  public IfcBoolean( bool value) { this.value = value; }

  public override void AssignAttributes( IfcNode parent, AssignContext context, bool compress)
  {
    // With no subnodes, the value keeps whatever it already held.
    if ( Nodes.Length > 0)
    {
      value = GetValue( this, 0, false);
      CompressSubNodes( this);
    }
  }

  internal override IfcNode Clone()
  {
    IfcNode clone = new IfcBoolean( value);
    CloneNodes( this, clone);
    return clone;
  }

  public override void Serialize( Archive ar)
  {
    base.Serialize( ar);
    ar.Serialize( ref value);
  }

  public override string ToString()
  {
    string s = ClassInfo.GetClassName(this);
    s += "=" + value.ToString();
    return s;
  }
}
}

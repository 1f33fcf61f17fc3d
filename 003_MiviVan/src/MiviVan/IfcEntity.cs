namespace MiviVan {
using System;
using Apex;

  // abstract class for IFC entities
  //
  public abstract class IfcEntity : IfcNonFileNode
  {
    string name;

    [ApexResource( 1)]
    public virtual string Name
    {
      get
      {
        // Records whether Name is unset, before the "" fallback hides that.
        ClassInfo.IsDefaultValue = name == null;
        return name ?? "";
      }
      set
      {
        // The transaction is recorded before the field changes, so Names and Properties are
        // invalidated.
        Transact( this, 1, Inval.Names | Inval.Properties);

        // An empty string is stored as null, so "" and unset read back the same.
        if (string.IsNullOrEmpty( value)) // zero length value means default value.
          name = null;
        else
          name = value;
      }
    }

    public override string ToString() {
      var className = ClassInfo.GetClassName(this);
      // the IFC file strings often start with the class name
      var desc = Name.StartsWith(className) ? Name : $"{className}={Name}";
      // Strips the namespace prefix from names that carry a full type name.
      desc = desc.Replace("MiviVan.IFC", "");

      if (IDNumber <= 0) return desc;
      
      return $"#{IDNumber} {desc}";
    }

    public override void Serialize( Archive ar)
    {
      // Writes name before the base data, unlike the other subclasses here; reading must match
      // this order.
      ar.Serialize( ref name);
      base.Serialize( ar);
    }
  }
}

/*
 * Holds an enumeration value as text and converts it to an enum's integer value. It first tries a
 * case-insensitive parse, then retries with the dots stripped if the text is wrapped in dots. If
 * both fail, it returns null.
 */
namespace MiviVan {
using Apex;
using MiviVan.IFC4;

[ApexResource( ClassID.IfcEnumText)]
public class IfcEnumText : IfcDefinedType
{
  string text;
  public const string TypeName = "IFCEnumText";  

  public string Text { get { return text; } set { text = value; } } 

  public IfcEnumText()
  {
    this.text = string.Empty;
  }

  public IfcEnumText(string text)
  {
    this.text = text;
  }

  internal override IfcNode Clone()
  {
    IfcNode clone = new IfcEnumText( this.text);
    CloneNodes( this, clone);
    return clone;
  }

  /// <summary>
  /// Null or empty text, or a T that is not an enum, throws instead of returning null.
  /// </summary>
  public static int? ToEnum<T>(string text) where T:struct {
    if (string.IsNullOrEmpty(text) || !typeof(T).IsEnum)
      throw new System.Exception($"Can't convert {text} to {typeof(T)}");
    if (System.Enum.TryParse<T>(text, true, out T val)) return (int)(object)val;
    // For example, ".NOTDEFINED." fails the first parse and then becomes "NOTDEFINED". Replace
    // drops every dot, not only the outer pair.
    if ((text.StartsWith(".") && text.EndsWith(".")) &&
        System.Enum.TryParse<T>(text = text.Replace(".", ""), true, out val)) return (int)(object)val;
    return default;
  }

  public int? ToEnum<T>() where T:struct => ToEnum<T>(text);
  public override void Serialize( Archive ar)
  {
    base.Serialize( ar);
    ar.Serialize( ref text);
  }

  public override string ToString()
  {
    return this.Text;
  }

}
}

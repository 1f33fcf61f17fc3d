/*
 * Limits the culture list to names longer than two characters, e.g. keeping "en-GB" but dropping
 * "en" and the invariant culture.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Apex
{
  class CultureInfoConverter : System.ComponentModel.CultureInfoConverter
  {
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      return new StandardValuesCollection(base.GetStandardValues(context).Cast<CultureInfo>().Where(p => p.Name.Length > 2).ToList());
    }
  }
}

using System;
using System.Runtime.InteropServices;
using MiviVan.Api;
using Xunit;

namespace Apex.Tests.Api
{
    /// <summary>
    /// The records that Query.GetPropertySets hands to a COM client. Mono cannot convert a SAFEARRAY field
    /// (it aborts), so these read the records' native layout and the form their lists are marshaled in.
    /// </summary>
    public class QueryMarshalingTests
    {
        [Fact]
        public void APropertySetPassesAllItsPropertiesByReference()
        {
            // ID, Name, Properties and Products are one pointer each, not an inline room for one property.
            Assert.Equal(4 * IntPtr.Size, Marshal.SizeOf(typeof(PropertySet)));
        }
    }
}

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

        [Fact]
        public void SubPropertiesAndReferencedUnitsAreMarshaledAsSafeArrays()
        {
            // A list in a record field can only be a SAFEARRAY; an LPArray field cannot be marshaled.
            foreach (var field in new[] { typeof(PropertyValue).GetField("SubProperties"), typeof(Unit).GetField("RefUnits") })
                Assert.Equal(UnmanagedType.SafeArray, ((MarshalAsAttribute)Attribute.GetCustomAttribute(field, typeof(MarshalAsAttribute))).Value);
        }
    }
}

/*
 * Treats settings as production when EmsServerHost contains ".prod." anywhere, ignoring case.
 */
using System;

namespace ConnectedClientLib.ExtensionMethods
{
    public static class EmsSettingsExtensions
    {
        public static bool IsProd(this EmsSettings settings)
        {
            return settings.EmsServerHost.IndexOf(".prod.", StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}

/*
 * Matches features by name and treats a null f2 version as any version, so f1.SameAs(f2) can
 * differ from f2.SameAs(f1).
 */
using System;

namespace ConnectedClientLib
{
    public static class NameAndVersionExtensions
    {
        public static bool SameAs(this Garbelio.Sentinel.V5.FeatureNameVersion f1, Garbelio.Sentinel.V5.FeatureNameVersion f2)
        {
            return f1.Name == f2.Name && (f2.Version == null || f1.Version == f2.Version);
        }
    }
}

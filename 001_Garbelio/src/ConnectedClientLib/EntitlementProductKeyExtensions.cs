/*
 * Reads licensing limits and features out of a Sentinel EntitlementProductKey. Named-user capacity
 * comes from the NO_OF_NAMEDUSERS common attribute. Per-feature concurrency comes from a matching
 * feature's CONCURRENCY_LIMIT attribute, and either limit reads as 0 when absent. The slot helpers
 * compare that capacity with the key's NamedUsers list. GetFeatures wraps each included feature of
 * an enabled key in an EmsFeatureModel that points back to the key for its date checks.
 */
using ConnectedClientLib.Models;
using Garbelio.Sentinel.V5;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConnectedClientLib
{
    public static class EntitlementProductKeyExtensions
    {
        public static int MaxNamedUsers(this EntitlementProductKey productKey)
        {
            // Convert.ToInt32 throws on a non-numeric value. An absent attribute gives 0, which
            // HasNamedUsers reads as no named-user limit.
            var maxUsers = productKey.CommonLicenseAttributes.FirstOrDefault(x => x.Name == "NO_OF_NAMEDUSERS")?.Value;
            if (maxUsers == null)
                return 0;
            return Convert.ToInt32(maxUsers);
        }

        public static int ConcurrencyLimit(this EntitlementProductKey productKey, FeatureNameVersion nameVersion)
        {
            // A null requested version is matched as "", so it finds only features stored with an
            // empty version.
            var nv = productKey
                .ProductKeyItem.Item.EntitlementProductFeature.FirstOrDefault(x => x.Feature.NameVersion.Name == nameVersion.Name && x.Feature.NameVersion.Version == (nameVersion.Version ?? ""));

            if (nv == null)
                return 0;

            var maxUsers = nv
                .ItemFeatureLicenseModel.Attributes.FirstOrDefault(x => x.Name == "CONCURRENCY_LIMIT")?.Value;

            if (maxUsers == null)
                return 0;

            return Convert.ToInt32(maxUsers);
        }

        public static bool HasNamedUsers(this EntitlementProductKey productKey)
        {
            return productKey.MaxNamedUsers() > 0;
        }

        public static int NamedUserCount(this EntitlementProductKey productKey)
        {
            return productKey.NamedUsers.Count();
        }

        public static int FreeSlotCount(this EntitlementProductKey productKey)
        {
            // This can go negative: a capacity of 5 with 7 users gives -2.
            return productKey.MaxNamedUsers() - productKey.NamedUserCount();
        }

        public static bool IsAssociatedWith(this EntitlementProductKey productKey, EntitlementProductKeyNamedUser namedUser)
        {
            var users = productKey.NamedUsers;
            // Names are compared ordinal case-insensitively, so "USER1" matches "user1". A null
            // NamedUsers list means not associated.
            return users != null && users.Any(x => string.Equals(x.Name, namedUser.Name, StringComparison.OrdinalIgnoreCase));
        }

        public static List<EmsFeatureModel> GetFeatures(this EntitlementProductKey productKey)
        {
            var featureInfoList = new List<EmsFeatureModel>();

            // Any state other than ENABLE yields an empty list, not null.
            if (productKey.State != EntitlementProductKeyState.ENABLE)
                return featureInfoList;

            if (!productKey.Expiry.NeverExpires)
            {
                var expiryTime = productKey.Expiry.EndDate;
            }

            var includedFeatures = productKey
                .ProductKeyItem.Item.EntitlementProductFeature
                .Where(f => f.ItemFeatureState == FeatureState.INCLUDED);

            foreach (var feature in includedFeatures)
            {
                var info = new EmsFeatureModel
                {
                    Id = feature.Feature.Id,
                    NameVersion = feature.Feature.NameVersion,
                    ProductKey = productKey
                };

                featureInfoList.Add(info);
            }

            return featureInfoList;
        }
    }
}

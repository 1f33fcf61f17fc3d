/*
 * Flattens the features of each product key into one list, in key order, and FindFeature searches
 * that list.
 */
using Garbelio.Sentinel.V5;
using ConnectedClientLib.Models;
using System.Collections.Generic;
using System.Linq;

namespace ConnectedClientLib
{
    public static class EntitlementExtensions
    {
        public static IEnumerable<EmsFeatureModel> Features(this Entitlement entitlement)
        {
            var list = new List<EmsFeatureModel>();

            foreach (var pk in entitlement.ProductKeys)
            {
                var features = pk.GetFeatures();
                list.AddRange(features);
            }

            return list;
        }

        /// <summary>
        /// Returns the first feature whose NameVersion matches, or null when none does. The list is
        /// rebuilt on every call.
        /// </summary>
        public static EmsFeatureModel FindFeature(this Entitlement entitlement, FeatureNameVersion nameVersion)
        {
            return entitlement.Features().FirstOrDefault(f => f.NameVersion.SameAs(nameVersion));
        }
    }
}

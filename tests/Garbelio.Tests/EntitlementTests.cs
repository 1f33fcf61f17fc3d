using ConnectedClientLib;
using ConnectedClientLib.Models;
using Garbelio.Sentinel.V5;
using System;
using System.Linq;
using Xunit;

namespace Garbelio.Tests
{
    public class EntitlementTests
    {
        /// <summary>
        /// The feature's Id is its name. Without a limit the attribute list is empty, not null.
        /// </summary>
        private static EntitlementProductFeature Feature(string name, string version, FeatureState state, string concurrencyLimit = null) =>
            new EntitlementProductFeature
            {
                Feature = new Feature { Id = name, NameVersion = new FeatureNameVersion { Name = name, Version = version } },
                ItemFeatureState = state,
                ItemFeatureLicenseModel = new ItemFeatureLicenseModel
                {
                    Attributes = concurrencyLimit == null ? new EntitlementProductKeyCommonLicenseAttribute[0]
                        : new[] { new EntitlementProductKeyCommonLicenseAttribute { Name = "CONCURRENCY_LIMIT", Value = concurrencyLimit } }
                }
            };

        /// <summary>
        /// Each key started yesterday, never expires, and has 3 named-user slots with one of them
        /// taken.
        /// </summary>
        private static EntitlementProductKey Key(EntitlementProductKeyState state, params EntitlementProductFeature[] features) =>
            new EntitlementProductKey
            {
                State = state,
                StartDate = DateTime.Now.AddDays(-1),
                Expiry = new EntitlementProductKeyExpiry { NeverExpires = true },
                ProductKeyItem = new EntitlementProductKeyItem { Item = new ItemProduct { EntitlementProductFeature = features } },
                CommonLicenseAttributes = new[] { new EntitlementProductKeyCommonLicenseAttribute { Name = "NO_OF_NAMEDUSERS", Value = "3" } },
                NamedUsers = new[] { new EntitlementProductKeyNamedUser { Name = "Ann" } }
            };

        [Fact]
        public void Features_OnlyIncludedFeaturesOfEnabledKeys()
        {
            var entitlement = new Entitlement
            {
                ProductKeys = new[]
                {
                    Key(EntitlementProductKeyState.ENABLE, Feature("Viewer", "1.0", FeatureState.INCLUDED), Feature("Editor", "1.0", FeatureState.EXCLUDED)),
                    Key(EntitlementProductKeyState.DISABLE, Feature("Planner", "1.0", FeatureState.INCLUDED))
                }
            };

            // The EXCLUDED feature of the enabled key and the INCLUDED feature of the disabled key
            // are both left out.
            Assert.Equal(new[] { "Viewer" }, entitlement.Features().Select(f => f.NameVersion.Name));
            Assert.NotNull(entitlement.FindFeature(new FeatureNameVersion { Name = "Viewer" }));
            // A lookup without a version finds the 1.0 feature; one with a version that no feature
            // has finds nothing.
            Assert.Null(entitlement.FindFeature(new FeatureNameVersion { Name = "Viewer", Version = "2.0" }));
            Assert.Null(entitlement.FindFeature(new FeatureNameVersion { Name = "Planner" }));
        }

        [Fact]
        public void ConcurrencyLimit_OfTheFeatureWithThatNameAndVersion()
        {
            var key = Key(EntitlementProductKeyState.ENABLE, Feature("Viewer", "1.0", FeatureState.INCLUDED, "5"), Feature("Viewer", "", FeatureState.INCLUDED));

            Assert.Equal(5, key.ConcurrencyLimit(new FeatureNameVersion { Name = "Viewer", Version = "1.0" }));
            // Asking without a version gives 0, not the 5 of the 1.0 feature.
            Assert.Equal(0, key.ConcurrencyLimit(new FeatureNameVersion { Name = "Viewer" }));
            Assert.Equal(0, key.ConcurrencyLimit(new FeatureNameVersion { Name = "Viewer", Version = "2.0" }));
        }

        [Fact]
        public void NamedUsers_FreeSlotsAndAssociationIgnoringCase()
        {
            var key = Key(EntitlementProductKeyState.ENABLE);

            Assert.True(key.HasNamedUsers());
            // There are 3 slots and one named user, so 2 slots are free.
            Assert.Equal(2, key.FreeSlotCount());
            Assert.True(key.IsAssociatedWith(new EntitlementProductKeyNamedUser { Name = "ann" }));
            Assert.False(key.IsAssociatedWith(new EntitlementProductKeyNamedUser { Name = "Bob" }));
        }

        [Theory]
        [InlineData(-1, null, true)]
        [InlineData(-2, -1, false)]
        [InlineData(1, 2, false)]
        public void DateIsOk_OnlyBetweenStartAndExpiry(int startInDays, int? endInDays, bool ok)
        {
            var key = Key(EntitlementProductKeyState.ENABLE);
            key.StartDate = DateTime.Now.AddDays(startInDays);
            // EndDate is set even when NeverExpires is true.
            key.Expiry = new EntitlementProductKeyExpiry { NeverExpires = endInDays == null, EndDate = DateTime.Now.AddDays(endInDays ?? 0) };
            var feature = new EmsFeatureModel { ProductKey = key };
            Assert.Equal(ok, feature.DateIsOk);

            // The fail-over dates use UTC. With no end given, the end is tomorrow, so the first
            // row is not expired.
            var failOverFeature = new FailOverFeature { StartDate = DateTime.UtcNow.AddDays(startInDays), EndDate = DateTime.UtcNow.AddDays(endInDays ?? 1) };
            Assert.Equal(!ok, failOverFeature.IsExpired);
        }
    }
}

/*
 * Wraps one included feature together with its product key. It derives start and expiry checks
 * from that key, measured against local DateTime.Now.
 */
using Garbelio.Sentinel.V5;
using System;

namespace ConnectedClientLib.Models
{
    public class EmsFeatureModel
    {
        public string Id { get; set; }

        public FeatureNameVersion NameVersion { get; set; }

        public EntitlementProductKey ProductKey { get; set; }

        public bool Expires { get { return !ProductKey.Expiry.NeverExpires; } }

        public bool HasExpired { get { return Expires && ProductKey.Expiry.EndDate < DateTime.Now; } }

        /// <summary>
        /// The comparison is strict, so a key starting at this exact instant has not yet started.
        /// </summary>
        public bool HasStarted { get { return ProductKey.StartDate < DateTime.Now; } }

        public bool DateIsOk { get { return HasStarted && !HasExpired; } }
    }
}

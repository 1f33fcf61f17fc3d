/*
 * Shapes the JSON entitlement returned by the fall-back licence service. FailOverWebServiceClient
 * deserializes into FailOverEntitlement and returns features.feature only when the entitlement is
 * enabled.
 */
using System.Collections.Generic;

namespace ConnectedClientLib
{
    public class Features
    {
        public List<FailOverFeature> feature { get; set; }
    }
    public class FailOverEntitlement
    {
        public string entitlementid { get; set; }

        public EntitlementState state { get; set; }

        /// <summary>
        /// Only ENABLE counts, so DRAFT, DISABLE and CLOSED all read as disabled.
        /// </summary>
        public bool IsEnabled => state == EntitlementState.ENABLE;

        public string customername { get; set; }

        public bool maintenanceended { get; set; }

        public int serialnumber { get; set; }

        public string typeofagreement { get; set; }

        public Features features { get; set; }
    }
}

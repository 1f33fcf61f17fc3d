namespace Garbelio.Sentinel.V5
{
    /// <summary>
    /// An entitlement with its product keys.
    /// </summary>
    public class Entitlement
    {
        public EntitlementProductKey[] ProductKeys { get; set; }
    }

    /// <summary>
    /// The product of a product key item with the features it grants.
    /// </summary>
    public class ItemProduct
    {
        public EntitlementProductFeature[] EntitlementProductFeature { get; set; }
    }

    public class EntitlementProductFeature
    {
        public Feature Feature { get; set; }

        public FeatureState ItemFeatureState { get; set; }

        public ItemFeatureLicenseModel ItemFeatureLicenseModel { get; set; }
    }

    /// <summary>
    /// The licence model of an item feature, as name/value attributes such as CONCURRENCY_LIMIT.
    /// </summary>
    public class ItemFeatureLicenseModel
    {
        public EntitlementProductKeyCommonLicenseAttribute[] Attributes { get; set; }
    }

    public class Fingerprint { }

    public class Product { }

    public class FeatureLicenseModel { }

    public class CustomAttribute { }

    public class EnforcementAttribute { }
}

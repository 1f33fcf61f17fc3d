/*
 * Holds one feature record returned by the fall-back licence service.
 */
using System;

namespace ConnectedClientLib
{
    public class FailOverFeature
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public string ApplicationFeatureName { get; set; }

        public int LicenseModel { get; set; }

        public EmsDeploymentType DeploymentType { get; set; }

        public CollectedLicenseFrom CollectedLicenseFrom { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// Compared with DateTime.UtcNow, so StartDate and EndDate need UTC values. A feature
        /// counts as expired before its start as well as after its end.
        /// </summary>
        public bool IsExpired => StartDate > DateTime.UtcNow || EndDate < DateTime.UtcNow;
    }
}

/*
 * Names the numeric error codes of the connected licensing web service, all between 2001 and 2034.
 * Explicit values let a received integer code be cast straight to a member.
 */
namespace ConnectedClientLib
{
    public enum ConnectedWebServiceErrorCode
    {
        WebServiceVersionNotSupported = 2001,
        UserIsInvalid = 2002,
        CustomerIsInvalid = 2003,
        UnitsNotSupportedWithLimitedConcurrencyPerUser = 2004,
        /// <summary>
        /// Codes 2005 and 2006 have no member, so casting either of them gives an unnamed enum
        /// value.
        /// </summary>
        InvalidVendorId = 2007,
        FeatureNameIsInvalid = 2008,
        RequestFromVendorIdNotSupported = 2009,
        FeatureVersionIsInvalid = 2010,
        RequestXmlIsNotWellFormed = 2011,
        NotAuthorisedToProcessAnyRequest = 2012,
        InvalidSessionId = 2013,
        InvalidUsageCount = 2014,
        InternalError = 2015,
        ErrorInUsageUpdate = 2016,
        /// <summary>
        /// Codes 2017 and 2020 are also skipped around here.
        /// </summary>
        LicenseIsExpired = 2018,
        LicenseIsDisabled = 2019,
        MaxConcurrentUserLimitedReached = 2021,
        /// <summary>
        /// Two members share the usage-count name and differ only by suffix and value, 2022 and
        /// 2032.
        /// </summary>
        MaxUsageCountReached_1 = 2022,
        LicenseDoesNotExistOrLicenseIsNotInActiveState = 2023,
        InvalidParameter = 2024,
        SessionTerminated = 2025,
        AccessDeniedToTheRequestedFeature = 2026,
        AuthenticationFailed = 2027,
        AuthorisationHeaderNotFound = 2028,
        DateHeaderNotFound = 2029,
        InvalidUnitsRequired = 2030,
        NoAuthorisationServerMappedToVendorId = 2031,
        MaxUsageCountReached_2 = 2032,
        InvalidDateHeader = 2033,
        AuthenticationFailedDueToMismatch = 2034
    }
}

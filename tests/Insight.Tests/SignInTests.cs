using System;
using VisionBrokerLogin;
using Xunit;

/// <summary>
/// Sign-in with a token from the B2C sign-in stand-in; the claims are read without validation.
/// </summary>
public class SignInTests
{
    static readonly B2cSettings Settings = new B2cSettings
    {
        AppID = "00000000-0000-0000-0000-00000000a11d", TenantID = "builder.onmicrosoft.example", SignInPolicy = "B2C_1_signin",
        Redirect = "login.builder.example", Scopes = "https://builder.example/api/read", VisionApiEndpoint = "http://cloud.builder.example/"
    };

    /// <summary>
    /// Claims are given as name=value. The token expires an hour on, so SignIn accepts it without
    /// going to the client sign-in.
    /// </summary>
    static string Token(params string[] claims)
    {
        return B2cSignInStandIn.IssueToken(DateTime.UtcNow.AddHours(1), claims);
    }

    [Fact]
    public void Sign_in_reads_user_company_and_federation_claims()
    {
        string token = Token("emails=Site.Admin@Builder.example", "oid=5a1d0c3e", "extension_CompanyGUID=11111111-2222-3333-4444-555555555555",
            "extension_SiteProgressCompanyGuid=7c9e6679-7425-40de-944b-e07fc1f90ae7", "isFederated=false");
        SecurityInfo.SignIn(Settings, token);
        // The emails claim comes back lower-cased.
        Assert.Equal("site.admin@builder.example", SecurityInfo.GetLoggedInUser());
        Assert.Equal("5a1d0c3e", SecurityInfo.GetLoggedInUserGuid());
        Assert.Equal("11111111-2222-3333-4444-555555555555", SecurityInfo.GetCompanyGuid());
        Assert.Equal("7c9e6679-7425-40de-944b-e07fc1f90ae7", SecurityInfo.GetSiteProgressCompanyGuid());
        Assert.False(SecurityInfo.GetIsFederated());
        Assert.Equal(token, SecurityInfo.GetAccessToken());
        // This endpoint is taken from the settings, not from the token.
        Assert.Equal("http://cloud.builder.example/", SecurityInfo.GetCloudUrl());

        // A federated user shows as the issuer's user id; the placeholder company leaves the real one.
        SecurityInfo.SignIn(Settings, Token("email=federatedlogin@customer.example", "issuerUserId=Jo@Customer.example",
            "extension_SiteProgressCompanyGuid=site_progress_company_id", "isFederated=TRUE"));
        Assert.Equal("jo@customer.example", SecurityInfo.GetLoggedInUser());
        Assert.Equal("7c9e6679-7425-40de-944b-e07fc1f90ae7", SecurityInfo.GetSiteProgressCompanyGuid());
        Assert.True(SecurityInfo.GetIsFederated());
    }

    [Fact]
    public void Sign_out_clears_the_cached_identity()
    {
        SecurityInfo.SignIn(Settings, Token("emails=site.admin@builder.example", "extension_SiteProgressCompanyGuid=7c9e6679-7425-40de-944b-e07fc1f90ae7", "isFederated=true"));
        // A cached user id is set here, so the sign-out below can be seen putting it back to -1.
        SecurityInfo.CacheSiteProgressUser(4, true, 5001);
        SecurityInfo.SignOut();
        Assert.Equal("", SecurityInfo.GetLoggedInUser());
        Assert.Equal("", SecurityInfo.GetSiteProgressCompanyGuid());
        Assert.Equal(-1, SecurityInfo.GetSiteProgressUserID());
        Assert.False(SecurityInfo.GetIsFederated());
        Assert.Null(SecurityInfo.GetAccessToken());
    }

    [Fact]
    public void An_expired_or_missing_token_goes_to_the_client_sign_in_which_fails_without_a_browser()
    {
        // Expired five minutes ago.
        string expired = B2cSignInStandIn.IssueToken(DateTime.UtcNow.AddMinutes(-5), "emails=late@builder.example");
        Assert.Throws<LoginException>(() => SecurityInfo.SignIn(Settings, expired));
        Assert.Throws<LoginException>(() => SecurityInfo.SignIn(Settings, null));
        // A failed sign-in must not leave the expired token's user signed in.
        Assert.NotEqual("late@builder.example", SecurityInfo.GetLoggedInUser());
    }
}

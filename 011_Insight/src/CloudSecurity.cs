/*
 * Holds the signed-in user's session as static state shared by the whole process. SignIn builds a
 * B2C public client from the settings and runs AsyncCaller's token methods on separate threads,
 * joining each before going on. It then reads the user, company and federation claims from the
 * token into static fields, which the getters return. SignOut removes the cached accounts and
 * resets every field to its empty or -1 value. The site-progress user and company values come from
 * callers, not from the token. SignOut and GetCloudUrl read the stored settings, so they need a
 * SignIn to have run first.
 */
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using CloudSettings = VisionBrokerLogin;
using System.Runtime.CompilerServices;

public class SecurityInfo
{
    /// <summary>
    /// When the stored name equals this one fixed sign-in name, the issuerUserId claim stands in
    /// for it. That value is empty if the token had no such claim.
    /// </summary>
    public static string GetLoggedInUser()
    {
        // For federated users we will return issuerUserID
        if (_loggedInUser == "federatedlogin@customer.example")
            return _issuerUserID;
        return _loggedInUser;
    }

    public static string GetLoggedInUserGuid()
    {
        return _loggedInUserGuid;
    }

    public static string GetCompanyGuid()
    {
        return _companyGuid;
    }

    public static string GetSiteProgressCompanyGuid()
    {
        return _siteProgressCompanyGuid;
    }

    public static string GetPolicy()
    {
        return _policy;
    }

    public static int GetVisionCompatibleSchema()
    {
        return _visionCompatibleSchema;
    }

    public static int GetSiteProgressUserID()
    {
        return _siteProgressUserID;
    }

    /// <summary>
    /// The bool is marshalled as a single byte for native callers; the same applies to the other U1
    /// attributes in this class.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool GetSiteProgressUserIsAdmin()
    {
        return _siteProgressUserIsAdmin;
    }

    public static int GetSiteProgressCompanyID()
    {
        return _siteProgressCompanyID;
    }

    /// <summary>
    /// Nothing in the token sets these three values, so they stay at -1 and false until a caller
    /// caches them here.
    /// </summary>
    public static void CacheSiteProgressUser(int user_id, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool is_admin, int company_id)
    {
        _siteProgressUserID = user_id;
        _siteProgressUserIsAdmin = is_admin;
        _siteProgressCompanyID = company_id;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool GetIsFederated()
    {
        return _isFederated;
    }

    public static void SetFederatedSiteProgressCompanyGuid(string companyGuid)
    {
        _siteProgressCompanyGuid = companyGuid;
        _checkedFederatedSiteProgressCompany = true;
    }
    /// <summary>
    /// Either call marks the check as done. An invalid result clears the GUID, including any value
    /// read from the token.
    /// </summary>
    public static void SetCheckedFederatedSiteProgressCompany([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool valid)
    {
        if (!valid)
            _siteProgressCompanyGuid = string.Empty;
        _checkedFederatedSiteProgressCompany = true;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool CheckedFederatedSiteProgressCompany()
    {
        return _checkedFederatedSiteProgressCompany;
    }

    /// <summary>
    /// Signs in with the B2C client built from the settings: a cached account silently first,
    /// then the interactive prompt, each on its own thread through AsyncCaller. Throws
    /// LoginException when neither gives a token.
    /// </summary>
    public static void SignIn(CloudSettings.B2cSettings settings)
    {
        UseSettings(settings);
        // Both attempts share one AsyncCaller, so the interactive attempt runs only if the silent
        // one left no result.
        var caller = new AsyncCaller(_pca, _policy, settings.AppID, settings.Scopes);
        var t = new Thread(caller.SilentGetToken);
        t.Start();
        t.Join();
        if (caller.GetResult() == null)
        {
            t = new Thread(caller.InteractiveGetToken);
            // The interactive prompt runs on an STA thread, because Windows UI components need a
            // single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
        }
        AuthenticationResult result = caller.GetResult();
        if (result == null)
            throw new LoginException(caller.GetException() ?? "Sign-in did not return a token", caller.GetHResult());
        _accessToken = result.AccessToken;
        // The claims come from the ID token when there is one, or else from the access token. The
        // access token is kept either way.
        GetClaimsInfo(result.IdToken ?? result.AccessToken);
    }

    /// <summary>
    /// Takes a token that another sign-in (the broker program) already holds; a missing or
    /// expired token goes through the client sign-in above instead.
    /// </summary>
    public static void SignIn(CloudSettings.B2cSettings settings, string token)
    {
        // Only the expiry of the supplied token is read. ReadJwtToken throws on a string that is
        // not a JWT, so that case never reaches the fallback sign-in.
        if (string.IsNullOrEmpty(token) || new JwtSecurityTokenHandler().ReadJwtToken(token).ValidTo < DateTime.UtcNow)
        {
            SignIn(settings);
            return;
        }
        UseSettings(settings);
        _accessToken = token;
        GetClaimsInfo(token);
    }

    private static void UseSettings(CloudSettings.B2cSettings settings)
    {
        _settings = settings;
        _policy = settings.SignInPolicy;
        // A new client is built on each sign-in. Its account cache is the one that SilentGetToken
        // and SignOut later read.
        _pca = PublicClientApplicationBuilder.Create(settings.AppID)
            .WithB2CAuthority(settings.Authority())
            .WithRedirectUri("http://localhost")
            .Build();
    }

    public static string GetAccessToken()
    {
        return _accessToken;
    }

    /// <summary>
    /// The REST cloud's base address, from the sign-in settings.
    /// </summary>
    public static string GetCloudUrl()
    {
        return _settings.VisionApiEndpoint;
    }

    public static void SignOut()
    {
        // SignOut blocks until every cached account is removed. Any failure stays inside
        // AsyncCaller, so the fields below are reset whatever happens.
        var t = new Thread(new AsyncCaller(_pca, _policy, "", _settings.Scopes).SignOut);
        t.Start();
        t.Join(); // waits for the thread to finish
        _accessToken = null;
        _loggedInUser = "";
        _issuerUserID = "";
        _companyGuid = "";
        _siteProgressCompanyGuid = "";
        _loggedInUserGuid = "";

        _siteProgressUserID = -1;
        _siteProgressUserIsAdmin = false;
        _siteProgressCompanyID = -1;

        _isFederated = false;
        _checkedFederatedSiteProgressCompany = false;
    }

    /// <summary>
    /// Claims missing from the token leave their fields as they were. When "emails" and "email"
    /// both appear, the later claim wins. User names and issuer IDs are lowercased, but GUIDs are
    /// kept as given.
    /// </summary>
    private static void GetClaimsInfo(string tok)
    {
        var jwt = new JwtSecurityTokenHandler();
        var s = jwt.ReadJwtToken(tok);
        foreach (Claim claim in s.Claims)
        {
            if (claim.Type.Equals("emails"))
                _loggedInUser = claim.Value.ToLower();
            else if (claim.Type.Equals("email"))
                _loggedInUser = claim.Value.ToLower();
            else if (claim.Type.Equals("issuerUserId"))
                _issuerUserID = claim.Value.ToLower();
            else if (claim.Type.Equals("extension_CompanyGUID", StringComparison.InvariantCultureIgnoreCase))
                _companyGuid = claim.Value;
            else if (claim.Type.Equals("extension_SiteProgressCompanyGuid", StringComparison.InvariantCultureIgnoreCase))
            {
                // A claim holding this literal text is skipped, and any earlier company GUID is
                // kept.
                if (claim.Value == "site_progress_company_id")
                    continue;
                _siteProgressCompanyGuid = claim.Value;
            }
            else if (claim.Type.Equals("oid"))
                _loggedInUserGuid = claim.Value;
            else if (claim.Type.Equals("isFederated"))
            {
                // Lowercasing first makes "True" and "TRUE" count as federated; any other text
                // counts as not federated.
                string s_value = claim.Value.ToLower();
                _isFederated = s_value.Equals("true");
            }
        }
    }

    static IPublicClientApplication _pca = null;
    static CloudSettings.B2cSettings _settings = null;
    private static string _accessToken = null;
    private static string _loggedInUser = "";
    private static string _issuerUserID = "";
    private static string _loggedInUserGuid = "";
    private static string _companyGuid = "";
    private static string _siteProgressCompanyGuid = "";

    private static bool _isFederated = false;
    private static bool _checkedFederatedSiteProgressCompany = false;

    private static int _visionCompatibleSchema = 0;
    private static int _siteProgressUserID = -1;  // -1 if not set
    private static bool _siteProgressUserIsAdmin = false;
    private static int _siteProgressCompanyID = -1;
    private static string _policy = "";
}

/// <summary>
/// Carries the HResult of the inner exception that AsyncCaller caught, or 0 when nothing was
/// caught.
/// </summary>
public class LoginException : Exception
{
    public LoginException(string message, int hresult) : base(message)
    {
        HResult = hresult;
    }
};

// See https://blogs.msdn.microsoft.com/pfxteam/2012/02/02/await-synchronizationcontext-and-console-apps/
public class AsyncCaller
{

    /// <summary>
    /// Each instance stores one result and one error. Its methods block on MSAL tasks with Wait, so
    /// they are meant to run on a dedicated thread, as SecurityInfo does.
    /// </summary>
    public AsyncCaller(IPublicClientApplication pca, string signInPolicy, string appID, string scopes)
    {
        _pca = pca;
        _signInPolicy = signInPolicy;
        _appID = appID;
        _scopes = scopes;
    }

    /// <summary>
    /// This leaves the result null when no cached account matches the policy or when any step
    /// throws. That null is the signal for SecurityInfo to try the interactive prompt.
    /// </summary>
    public void SilentGetToken()
    {
        try
        {
            var accounts = _pca.GetAccountsAsync();
            accounts.Wait();
            IAccount account = GetAccountByPolicy(accounts.Result, _signInPolicy);

            Task<AuthenticationResult> result;
            string[] scopes = { _scopes };
            if (account != null)
            {
                var acquireTokenSilentParameterBuilder = _pca.AcquireTokenSilent(scopes, account);
                // The token is refreshed from the service even when a valid one is cached.
                acquireTokenSilentParameterBuilder.WithForceRefresh(true);
                result = acquireTokenSilentParameterBuilder.ExecuteAsync();
                result.Wait();

                _result = result.Result;
            }
        }
        catch (Exception)
        {
        }

        // Keeps the instance reachable until the method ends; the same call appears in the other
        // methods.
        GC.KeepAlive(this);
    }

    public void InteractiveGetToken()
    {
        try
        {
            Task<AuthenticationResult> result = null;
            string[] scopes = { _scopes };
            string extraQueryParameters = "";

            Task<IEnumerable<IAccount>> accounts = _pca.GetAccountsAsync();
            accounts.Wait();
            AcquireTokenInteractiveParameterBuilder builder = _pca.AcquireTokenInteractive(scopes);
            // A null account, when no account matches, just leaves the prompt without a
            // preselected account.
            builder.WithAccount(GetAccountByPolicy(accounts.Result, _signInPolicy));
            builder.WithPrompt(Prompt.SelectAccount);
            builder.WithExtraQueryParameters(extraQueryParameters);
            result = builder.ExecuteAsync();

            result.Wait();
            _result = result.Result;
        }
        catch (AggregateException ex)
        {
            // Wait wraps MSAL failures in AggregateException, so the inner exception's message and
            // HResult are stored for LoginException.
            _exception = ex.InnerException.Message;
            _hresult = ex.InnerException.HResult;
        }
        catch (Exception)
        {
        }

        GC.KeepAlive(this);
    }

    public void SignOut()
    {
        try
        {
            var accounts = _pca.GetAccountsAsync();
            accounts.Wait();
            foreach (var account in accounts.Result)
            {
                // Accounts are removed one at a time, each awaited, and the first failure stops
                // the loop.
                _pca.RemoveAsync(account).Wait();
            }
        }
        catch (AggregateException ex)
        {
            _exception = ex.InnerException.Message;
            _hresult = ex.InnerException.HResult;
        }
        catch (Exception)
        {
        }

        GC.KeepAlive(this);
    }

    private IAccount GetAccountByPolicy(IEnumerable<IAccount> accounts, string policy)
    {
        foreach (var account in accounts)
        {
            // Only the part of the object ID before the first '.' is compared. The policy is
            // lowercased but the identifier is not, so the match is case-sensitive on that side.
            string userIdentifier = account.HomeAccountId.ObjectId.Split('.')[0];
            if (userIdentifier.EndsWith(policy.ToLower()))
            {
                GC.KeepAlive(this);
                return account;
            }
        }
        GC.KeepAlive(this);
        return null;
    }

    private string Base64UrlDecode(string s)
    {
        s = s.Replace('-', '+').Replace('_', '/');
        // Restores Base64 padding: a 6-character input gets (4 - 2) % 4 = 2 '=' signs, and an
        // 8-character input gets none.
        int pad = (4 - s.Length % 4) % 4;
        s = s.PadRight(s.Length + pad, '=');
        byte[] byteArray = Convert.FromBase64String(s);
        var decoded = System.Text.Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);

        GC.KeepAlive(this);
        return decoded;
    }

    public AuthenticationResult GetResult()
    {
        return _result;
    }

    public string GetException()
    {
        return _exception;
    }

    public int GetHResult()
    {
        return _hresult;
    }

    IPublicClientApplication _pca;
    String _aadInstance = "https://tenant.login.example/tfp/";
    String _signInPolicy = "";
    String _appID = "";
    String _scopes = "";
    private AuthenticationResult _result = null;
    private string _exception = null;
    private int _hresult = 0;
}

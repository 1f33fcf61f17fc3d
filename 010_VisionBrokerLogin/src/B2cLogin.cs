/*
 * Reads login settings from an Azure table, builds an MSAL public client that uses the Windows
 * broker, and gets a token silently when it can. TryToSignIn expects commandLine[0] to be a
 * partition key and commandLine[1] a SAS table URI. It copies the first matching row into
 * _settings, whose Authority and ApiScopes then configure the client. A file-backed token cache in
 * the temp folder is registered before any token request, so earlier sign-ins can be reused.
 * SignIn prompts only when MSAL demands user interaction; errors go to debug output and no token
 * is returned.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Azure.Data.Tables;

using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Broker;
using Microsoft.Identity.Client.Extensions.Msal;

namespace VisionBrokerLogin
{

    /// <summary>
    /// Implementation of Azure AD B2C authentication with MSAL.NET
    /// </summary>
    public class B2cLogin
    {
        private IPublicClientApplication _clientApp;
        private B2cSettings _settings;

public async Task TryToSignIn(List<string> commandLine)
    {
            // Create a TableServiceClient based on the SAS URI
            var tableClient = new TableClient(
                new Uri(commandLine[1]),
                options: null);

            // get the login settings
            string partitionKey = commandLine[0];

            // The filter builder quotes and escapes partitionKey, so a key p1 becomes PartitionKey
            // eq 'p1' and is matched as a literal string.
            var entry = tableClient.Query<TableEntity>(TableClient.CreateQueryFilter($"PartitionKey eq {partitionKey}"));

            // Process the result
            foreach (var entity in entry)
                {
                this._settings = new B2cSettings
                {
                    PartitionKey = entity.PartitionKey,
                    RowKey = entity.RowKey,
                    Timestamp = entity.Timestamp,
                    ETag = entity.ETag,
                    TenantID = entity.GetString("TenantID"),
                    AppID = entity.GetString("AppID"),
                    SignInPolicy = entity.GetString("SignInPolicy"),
                    Redirect = entity.GetString("Redirect"),
                    Scopes = entity.GetString("Scopes")
                };
                // Only the first matching row is used; if none matches, _settings stays null and
                // reading AppID below throws a NullReferenceException.
                break;
                }
            var brokerOptions = new BrokerOptions(BrokerOptions.OperatingSystems.Windows);

            var builder = PublicClientApplicationBuilder.Create(this._settings.AppID)
                    .WithBroker(brokerOptions)
                    .WithB2CAuthority(this._settings.Authority())
                    .WithRedirectUri("http://localhost");
            this._clientApp = builder
                    .Build();

            // Names the cache file per app, machine and user: AppID abc, machine M1 and user u
            // give abcM1u in the temp folder.
            string userName = this._settings.AppID + Environment.MachineName + Environment.UserName;
            // Create cache options
            string tempPath = Path.GetTempPath();
            var cacheOptions = 
                new StorageCreationPropertiesBuilder(userName, tempPath)
                    // Used on Linux only, where no keyring is set up; Windows keeps its protected file.
                    .WithLinuxUnprotectedFile()
                    .Build();
            // The persistent cache must be registered before the first token call, or the silent
            // attempt would see only an empty in-memory cache and every run would prompt.
            var cacheHelper = await MsalCacheHelper.CreateAsync(cacheOptions);
            cacheHelper.RegisterCache(_clientApp.UserTokenCache);

            try
            {
                // This will trigger a silent sign in
                var accounts = await this._clientApp.GetAccountsAsync(this._settings.SignInPolicy);
                await this._clientApp.AcquireTokenSilent(this._settings.ApiScopes, accounts.FirstOrDefault())
                    .ExecuteAsync();
                return;
            }


            catch (MsalUiRequiredException ex)
            {
                // A MsalUiRequiredException occurred; interactive sign-in will be required at least the first time and when your app cache is empty
                Debug.WriteLine($"MsalUiRequiredException: {ex}");
                await this.SignIn();
                Debug.WriteLine("Lets Sign In");

            }
            catch (Exception ex)
            {
                // Any other failure is only logged, and the method returns without a token.
                Debug.WriteLine($"Exception on AcquireTokenSilent: {ex}");
            }
            return;
    }

        /// <summary>
        /// AAD B2C will handle the sign-in
        /// </summary>
        /// <returns></returns>
        private async Task SignIn()
        {
            try
            {
                // Unlike the silent path, accounts are not filtered by policy here.
                var accounts = await this._clientApp.GetAccountsAsync();
                var fc = accounts.FirstOrDefault();
                if (fc == null)
                {
                    // With no cached account, the broker is asked to use the account signed in to
                    // Windows.
                    fc = PublicClientApplication.OperatingSystemAccount;
                }
                // Cancels the interactive prompt after 120000 ms, which is two minutes.
                var timeout = new CancellationTokenSource(120000);
                CancellationToken cancellationToken = timeout.Token;
                await this._clientApp.AcquireTokenInteractive(this._settings.ApiScopes)
                    .WithAccount(fc)
                    .ExecuteAsync(cancellationToken);
                return;

            }
            catch (MsalException ex)
            {
                // Errors are caught here, so the caller cannot tell a failed sign-in from a
                // successful one.
                Debug.WriteLine($"MsalException: {ex}");
            }
            catch (Exception ex) 
            {
                Debug.WriteLine($"Exception: {ex}");

            }
        }
    }



}

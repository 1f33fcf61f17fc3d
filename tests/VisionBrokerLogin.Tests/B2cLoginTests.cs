using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Azure.Data.Tables;
using Azure.Data.Tables.Sas;
using Xunit;

namespace VisionBrokerLogin.Tests
{
    public class B2cLoginTests
    {
        // Azurite's well-known development account and key.
        const string Account = "devstoreaccount1";
        const string Key = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";

        [Fact]
        public async Task SignInReadsTheRowAndReachesTheInteractiveStep()
        {
            // Port 0 lets the OS pick a free loopback port. The listener is stopped at once so
            // Azurite can bind that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string root = AppContext.BaseDirectory;
            // Walks up from the build output to the first folder that holds stubs/azurite, where
            // the Azurite install is.
            while (!Directory.Exists(Path.Combine(root, "stubs", "azurite")))
                root = Path.GetDirectoryName(root);
            var azurite = Process.Start(new ProcessStartInfo("node",
                $"node_modules/azurite/dist/src/table/main.js --tableHost 127.0.0.1 --tablePort {port} --inMemoryPersistence")
            { WorkingDirectory = Path.Combine(root, "stubs", "azurite"), RedirectStandardOutput = true, UseShellExecute = false });
            try
            {
                // Blocks until Azurite reports it has started, so the table calls below cannot
                // reach a port nobody is listening on yet.
                while (!azurite.StandardOutput.ReadLine().Contains("successfully started")) { }
                var table = new TableClient(new Uri($"http://127.0.0.1:{port}/{Account}"), "B2c", new TableSharedKeyCredential(Account, Key));
                table.Create();
                table.AddEntity(new TableEntity("vision", "1")
                {
                    ["TenantID"] = "tenant.example", ["AppID"] = "11111111-2222-3333-4444-555555555555", ["SignInPolicy"] = "B2C_1_signin",
                    ["Redirect"] = "signin.invalid", ["Scopes"] = "https://tenant.example/api/read"
                });
                // Trace output is captured so the asserts can see which steps of sign-in were
                // reached.
                var log = new StringWriter();
                Trace.Listeners.Add(new TextWriterTraceListener(log));
                // Sign-in gets only a read-only SAS URI, valid for an hour, so the row has to be
                // read without the shared key.
                string sasUri = table.GenerateSasUri(TableSasPermissions.Read, DateTimeOffset.UtcNow.AddHours(1)).ToString();

                await new B2cLogin().TryToSignIn(new List<string> { "vision", sasUri });

                // The silent attempt finds no account, and the interactive one ends in SignIn's own catch.
                Assert.Contains("MsalUiRequiredException", log.ToString());
                Assert.Contains("Lets Sign In", log.ToString());
            }
            finally
            {
                // Killed in finally so a failed assert does not leave node running in the
                // background.
                azurite.Kill();
            }
        }
    }
}

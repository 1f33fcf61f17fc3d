// Stand-in for the licence server (YPS registration, licence sessions) and the fall-back licence service: it refuses every registration, claim and lookup.
using ConnectedClientLib;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace LicenceServer
{
    /// <summary>
    /// Listens on 127.0.0.1 (a free port) over TLS with a self-signed certificate made at start with openssl.
    /// Every request is refused with 403 and a response signed the way ResponseVerifier checks it; only the
    /// fall-back service's IsServiceUp answers 302 (up).
    /// </summary>
    public class LicenceServerStandIn : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);

        public X509Certificate2 Certificate { get; } = MakeCertificate();

        /// <summary>
        /// The value for EmsSettings.EmsServerHost.
        /// </summary>
        public string Host => "127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port;

        /// <summary>
        /// The value for FailOverWebServiceClient.GarbelioAzureServerHost.
        /// </summary>
        public string FailOverAddress => $"https://{Host}/api/V1/";

        public LicenceServerStandIn()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// For the caller's ServicePointManager.ServerCertificateValidationCallback: true for this stand-in's certificate.
        /// </summary>
        public bool IsOwnCertificate(X509Certificate certificate)
            => certificate != null && certificate.GetCertHashString() == Certificate.Thumbprint;

        public void Dispose() => _listener.Stop();

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(client));
            }
        }

        private void Answer(TcpClient client)
        {
            using (client)
            using (var ssl = new SslStream(client.GetStream()))
            {
                ssl.AuthenticateAsServer(Certificate, false, SslProtocols.Tls12, false);
                var reader = new StreamReader(ssl, Encoding.UTF8);
                var requestLine = reader.ReadLine().Split(' ');
                var length = 0;
                for (var line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        length = int.Parse(line.Substring(15).Trim());
                reader.Read(new char[length], 0, length);

                var method = requestLine[0];
                var path = requestLine[1].Split('?')[0];
                var response = path.StartsWith("/api/V1/IsServiceUp/")
                    ? "HTTP/1.1 302 Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"
                    : Refusal(method, path.Split('/').Last());
                var bytes = Encoding.UTF8.GetBytes(response);
                ssl.Write(bytes, 0, bytes.Length);
            }
        }

        private static string Refusal(string method, string webServiceName)
        {
            const string body = "<error><description>refused: this licence server grants no licence</description></error>";
            var date = DateTimeOffset.Now.ToUnixTimeMilliseconds().ToString();
            var sha256 = Crypto.SHA256HexHashString(body);
            var signature = Crypto.GetSignature(method, body.Length.ToString(), "application/xml",
                "x-sfnt-sha256:" + sha256, "x-sfnt-date:" + date, "/" + webServiceName + "1.0");
            return "HTTP/1.1 403 Forbidden\r\nContent-Type: application/xml\r\n" +
                   $"Content-Length: {body.Length}\r\nConnection: close\r\n" +
                   $"contentsha256header: {sha256}\r\nauthorization: {signature}\r\ndateheader: {date}\r\n" +
                   $"contenttypeheader: application/xml\r\ncontentlengthheader: {body.Length}\r\n" +
                   $"webservicename: {webServiceName}\r\n\r\n" + body;
        }

        private static X509Certificate2 MakeCertificate()
        {
            var dir = Path.Combine(Path.GetTempPath(), "licence-server-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                OpenSsl(dir, "req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 2 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1");
                OpenSsl(dir, "pkcs12 -export -legacy -out cert.pfx -inkey key.pem -in cert.pem -passout pass:");
                return new X509Certificate2(Path.Combine(dir, "cert.pfx"), "");
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        private static void OpenSsl(string dir, string arguments)
        {
            var info = new ProcessStartInfo("openssl", arguments) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true };
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException($"openssl {arguments}: {error}");
            }
        }
    }
}

/*
 * Static wrapper around a WCF admin service client whose state is shared by the whole process.
 * Most wrappers follow one pattern: call the matching operation on Service, and on
 * CommunicationException call ReConnect and try exactly once more outside any try block, so a
 * second failure reaches the caller. Connected reports whether the channel is open and calls
 * ReConnect first if the channel has faulted. GetIdentity builds an X509 endpoint identity from an
 * embedded certificate collection. Service must be assigned before any wrapper is called, because
 * the wrappers dereference it directly.
 */
using ASPAdminClient.ASPAdminService;
using ASPCloudServices;
using System;
using System.Linq;
using System.ServiceModel;
using ASPEntModel.Pocos;

namespace SiteProgressSoap
{
    partial class Portal
    {
        /// <summary>
        /// The one client that every wrapper uses; Connected treats null as not connected.
        /// </summary>
        public static ASPAdminServiceClient Service = null;

        /// <summary>
        /// Static, so the process holds one set of credentials and one company id at a time.
        /// </summary>
        public static string Username = null;
        public static string Password = null;
        public static int CompanyID = 0;

        /// <summary>
        /// -1 and false are only the starting values until something assigns them.
        /// </summary>
        public static int UserID = -1;
        public static bool IsAdmin = false;

        public static bool Connected()
        {
            if (Service == null)
            {
                return false;
            }
            // A faulted WCF channel cannot be used again, so ReConnect runs before the state
            // check. The result therefore reflects the state after that attempt.
            if (Service.State == CommunicationState.Faulted)
            {
                ReConnect();
            }
            // Any state other than Opened, such as Created, Closed or still Faulted, returns
            // false.
            return Service.State == CommunicationState.Opened;
        }

        public static ProjectDTO[] ListProjects(int status)
        {
            try
            {
                return Service.ListProjects(status);
            }
            catch (CommunicationException)
            {
                // Only CommunicationException leads here; a TimeoutException is not a
                // CommunicationException, so it propagates without a retry.
                ReConnect();
                // The retry is outside the try, so if it fails again the exception goes straight
                // to the caller.
                return Service.ListProjects(status);                
            }
        }

        public static UserDTO[] ListUsers()
        {
            try
            {
                return Service.ListUsers();
            }
            catch (CommunicationException)
            {
                ReConnect();
                return Service.ListUsers();
            }
        }

        public static void DeleteUser(UserDTO user)
        {
            try
            {
                // If the first call fails, the same user object is sent again after ReConnect.
                Service.DeleteUser(user);
            }
            catch (CommunicationException)
            {
                ReConnect();
                Service.DeleteUser(user);
            }
        }

        public static int AddUser(UserDTO user)
        {
            try
            {
                // Returns the int from whichever attempt succeeds.
                return Service.AddUser(user);
            }
            catch (CommunicationException)
            {
                ReConnect();
                return Service.AddUser(user);
            }
        }

        public static void ModifyUser(UserDTO user)
        {
            try
            {
                Service.ModifyUser(user);
            }
            catch (CommunicationException)
            {
                ReConnect();
                Service.ModifyUser(user);
            }
        }

        public static int GetActiveProjectCount()
        {
            try
            {
                return Service.GetActiveProjectCount();
            }
            catch (CommunicationException)
            {
                ReConnect();
                return Service.GetActiveProjectCount();
            }
        }

        public static int GetAvailableProjectCount()
        {
            try
            {
                return Service.GetAvailableProjectCount();
            }
            catch (CommunicationException)
            {
                ReConnect();
                return Service.GetAvailableProjectCount();
            }
        }

        /// <summary>
        /// The nullable result is passed through unchanged; null comes only from the service.
        /// </summary>
        public static DateTime? GetExpiryDate()
        {
            try
            {
                return Service.GetExpiryDate();
            }
            catch (CommunicationException)
            {
                ReConnect();
                return Service.GetExpiryDate();
            }
        }

        public static ExternalLogEntry[] RetrieveLogEntries(int MinimumErrorLevel)
        {
            try
            {
                return Service.RetrieveLogEntries(MinimumErrorLevel);
            }
            catch (CommunicationException)
            {
                ReConnect();
                return Service.RetrieveLogEntries(MinimumErrorLevel);
            }
        }

        /// <summary>
        /// Returns the XmlElement exactly as the service gives it, with no parsing here.
        /// </summary>
        public static System.Xml.XmlElement ImportSubmittedProject(int project_id)
        {
            try
            {
                return Service.ImportSubmittedProject(project_id);
            }
            catch (CommunicationException)
            {
                ReConnect();
                return Service.ImportSubmittedProject(project_id);
            }
        }

        public static void OverrideProjectStatus(int project_id, int NewStatus)
        {
            try
            {
                Service.OverrideProjectStatus(project_id, NewStatus);
            }
            catch (CommunicationException)
            {
                ReConnect();
                Service.OverrideProjectStatus(project_id, NewStatus);
            }
        }

        public static void UploadProject(System.Xml.XmlElement XMLDocFile, int user_id)
        {
            try
            {
                // The same XmlElement and user id are sent again on the retry.
                Service.UploadProject(XMLDocFile,user_id);
            }
            catch (CommunicationException)
            {
                ReConnect();
                Service.UploadProject(XMLDocFile,user_id);
            }
        }

        /// <summary>
        /// Returns the raw bytes for the given string key as received.
        /// </summary>
        public static byte[] DownloadAttachment(string FileGuid)
        {
            try
            {
                return Service.DownloadAttachment(FileGuid);
            }
            catch (CommunicationException)
            {
                ReConnect();
                return Service.DownloadAttachment(FileGuid);
            }
        }

        /// <summary>
        /// Private helper that produces the identity the client checks the service against.
        /// </summary>
        static System.ServiceModel.EndpointIdentity GetIdentity()
        {
            // We create an X509CertificateCollection based on the certificate used to sign the token.  
            var store = new System.Security.Cryptography.X509Certificates.X509Certificate2Collection();
            // Decodes the Base64 text and parses it into certificates in their stored order. A
            // malformed string makes FromBase64String throw FormatException, and this helper does
            // not catch it.
            store.Import(Convert.FromBase64String("AwAAAAEAAAAUAAAAnMNHDruaE1IeWdfS6Tpfe6Smf8QgAAAAAQAAABMDAAAwggMPMIIB+6ADAgECAhC+symlM+XDqUDnH906wwzvMAkGBSsOAwIdBQAwHDEaMBgGA1UEAxMRQXN0YURldmVsb3BtZW50U0UwHhcNMTQwMTA5MTc0NjA3WhcNMzkxMjMxMjM1OTU5WjAgMR4wHAYDVQQDExVBU1BDbG91ZC5jbG91ZGFwcC5uZXQwggEiMA0GCSqGSIb3DQEBAQUAA4IBDwAwggEKAoIBAQCrB3H3LQu+7XlTNGYVQ+bWV1/8WcI4DLkoNVGrz5oHOYNqSGtotEMArpMOmiP9b3lT1dGQ2tAS/2u0zUGGC2OHUtMGMnks4Su+1TW8YlcovyNUG8ijepKK+pkxtRVnuG9wAt2Wfy2DnBr7uLRZp40t/Z3ScQqm/oHXrDQKelBgdtWqsLyY0GYLuEurKl8mGP70bPB9Hx7aeoCGCOgnNhbzXXrmez/jztvj3gQk/eg93V6XOX+jEhdbCNKURVzbT+Um5XkECpr/INa9wL4Umik+ZRp01EX9jIa4w5Dqa/eWhB2a3WcvSo5eK/IxrPya3F/3U7tQ7gUtSjqFUoJPne0JAgMBAAGjUTBPME0GA1UdAQRGMESAEF6ONgANlc2i/U+9zTQcFy+hHjAcMRowGAYDVQQDExFBc3RhRGV2ZWxvcG1lbnRTRYIQwzxAQkQl+4NOMv0iWuVCaDAJBgUrDgMCHQUAA4IBAQA6M0nhPhi7HdsdOVPRBHNslQf6BcxebK+VfyM2TgCk53bcQHM+TIDzy6CcgsoqieQTZ/kD3vfsy/f29vQxONy3F8fLF6ZWFxFOVeEn7/qWVZM2FZ7NBKqXfOHW2IajvD74/Ourmx5m/IFsRBWJSqswTkv6IkXy7wd0qkSBMhlowtBx48GFRRQzE7WgtyCdm8rtZ8TdwliMv4ciBaSlU7Jhh4d0c/vhgO5FiWNHc9u+jtaMWYgdDeNfgqffSNYFjOU5wuKC0JPjnI96eP2M8X1tj1zbHWZBQ76sm0UQ/q9eCLEciaoWp9Uqk/wLK2zxZSIZ0YVzsz/hPsEFlVUfUfM7"));

            // The first cert in the returned collection is our service cert. 
            var primaryCert = store[0];

            // We remove the primary cert from the collection - everything else in the 
            // collection is then the remainder of the chain. 
            store.RemoveAt(0);

            // We construct the identity from both the primary cert and other certs in the chain
            return EndpointIdentity.CreateX509CertificateIdentity(primaryCert, store);
        }

    }
}
